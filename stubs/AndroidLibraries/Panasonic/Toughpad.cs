// Stand-in for the Panasonic Toughpad SDK (com.panasonic.toughpad.android.api): the API connection and the device's barcode reader; the host's `scan` command (ToughpadApi.PullTrigger) reads a barcode to the listeners of the enabled reader.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Com.Panasonic.Toughpad.Android.Api.Barcode;

namespace Com.Panasonic.Toughpad.Android.Api
{
	public interface IToughpadApiListener : IJavaObject
	{
		void OnApiConnected (int version);
		void OnApiDisconnected ();
	}

	public static class ToughpadApi
	{
		/// <summary>Connects to the device's API service; the listener hears of it on the main thread.</summary>
		public static void Initialize (Context context, IToughpadApiListener listener) => ActivityThread.Post (() => listener.OnApiConnected (1));

		/// <summary>The scan trigger: the enabled reader reads a Code 128 barcode with this text.</summary>
		public static void PullTrigger (string data) => BarcodeReaderManager.Reader.Read (new BarcodeData (data, "Code128"));
	}
}

namespace Com.Panasonic.Toughpad.Android.Api.Barcode
{
	public interface IBarcodeListener : IJavaObject
	{
		void OnRead (IBarcodeReader reader, BarcodeData data);
	}

	public interface IBarcodeReader : IJavaObject
	{
		bool IsEnabled { get; }
		void Enable (long timeout);
		void Disable ();
		void AddBarcodeListener (IBarcodeListener listener);
		void RemoveBarcodeListener (IBarcodeListener listener);
	}

	public class BarcodeData : Java.Lang.Object
	{
		public BarcodeData (string textData, string symbology)
		{
			TextData = textData;
			Symbology = symbology;
		}

		public string TextData { get; }
		public string Symbology { get; }
	}

	public static class BarcodeReaderManager
	{
		internal static readonly Reader Reader = new Reader ();

		public static IList<IBarcodeReader> BarcodeReaders => new List<IBarcodeReader> { Reader };
	}

	class Reader : Java.Lang.Object, IBarcodeReader
	{
		readonly List<IBarcodeListener> listeners = new List<IBarcodeListener> ();

		public bool IsEnabled { get; private set; }
		public void Enable (long timeout) => IsEnabled = true;
		public void Disable () => IsEnabled = false;

		public void AddBarcodeListener (IBarcodeListener listener)
		{
			lock (listeners)
				if (!listeners.Contains (listener))
					listeners.Add (listener);
		}

		public void RemoveBarcodeListener (IBarcodeListener listener)
		{
			lock (listeners)
				listeners.Remove (listener);
		}

		internal void Read (BarcodeData data)
		{
			if (!IsEnabled)
				return;
			List<IBarcodeListener> current;
			lock (listeners)
				current = listeners.ToList ();
			foreach (var listener in current)
				listener.OnRead (this, data);
		}
	}
}
