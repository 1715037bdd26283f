// Stand-in for the Honeywell AIDC SDK (com.honeywell.aidc): the AIDC manager and its barcode reader; the host's `scan` command (AidcManager.PullTrigger) decodes a barcode to the listeners of each claimed reader.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;

namespace Com.Honeywell.Aidc
{
	public class ScannerUnavailableException : Java.Lang.Exception
	{
		public ScannerUnavailableException (string message) : base (message)
		{
		}
	}

	public class UnsupportedPropertyException : Java.Lang.Exception
	{
		public UnsupportedPropertyException (string message) : base (message)
		{
		}
	}

	public class AidcManager : Java.Lang.Object
	{
		static readonly List<BarcodeReader> readers = new List<BarcodeReader> ();

		AidcManager ()
		{
		}

		/// <summary>Connects to the scanner service; the callback runs on the main thread once connected.</summary>
		public static void Create (Context context, ICreatedCallback callback) => ActivityThread.Post (() => callback.OnCreated (new AidcManager ()));

		public BarcodeReader CreateBarcodeReader ()
		{
			var reader = new BarcodeReader ();
			lock (readers)
				readers.Add (reader);
			return reader;
		}

		/// <summary>The scan trigger: a Code 128 barcode (code id "j") with this text is decoded by each claimed reader.</summary>
		public static void PullTrigger (string data)
		{
			List<BarcodeReader> current;
			lock (readers)
				current = readers.ToList ();
			foreach (var reader in current)
				reader.Decode (data, "j");
		}

		public interface ICreatedCallback : IJavaObject
		{
			void OnCreated (AidcManager manager);
		}
	}

	public class BarcodeReader : Java.Lang.Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object> ();
		readonly List<IBarcodeListener> listeners = new List<IBarcodeListener> ();
		bool claimed;

		internal BarcodeReader ()
		{
		}

		public void Claim () => claimed = true;
		public void Release () => claimed = false;

		public void AddBarcodeListener (IBarcodeListener listener)
		{
			lock (listeners)
				listeners.Add (listener);
		}

		public void SetProperty (string name, bool value) => properties [Check (name)] = value;
		public void SetProperty (string name, int value) => properties [Check (name)] = value;

		/// <summary>A decoder property never set reads as its default (off, 0).</summary>
		public bool GetBooleanProperty (string name) => properties.TryGetValue (Check (name), out var value) && value is bool b && b;
		public int GetIntProperty (string name) => properties.TryGetValue (Check (name), out var value) && value is int i ? i : 0;

		static string Check (string name) => name.StartsWith ("DEC_", StringComparison.Ordinal) ? name : throw new UnsupportedPropertyException (name);

		internal void Decode (string data, string codeId)
		{
			if (!claimed)
				return;
			List<IBarcodeListener> current;
			lock (listeners)
				current = listeners.ToList ();
			var e = new BarcodeReadEvent (data, codeId);
			foreach (var listener in current)
				listener.OnBarcodeEvent (e);
		}

		public interface IBarcodeListener : IJavaObject
		{
			void OnBarcodeEvent (BarcodeReadEvent e);
			void OnFailureEvent (BarcodeFailureEvent e);
		}
	}

	public class BarcodeReadEvent : Java.Lang.Object
	{
		public BarcodeReadEvent (string barcodeData, string codeId)
		{
			BarcodeData = barcodeData;
			CodeId = codeId;
		}

		public string BarcodeData { get; }
		public string CodeId { get; }
	}

	public class BarcodeFailureEvent : Java.Lang.Object
	{
	}
}
