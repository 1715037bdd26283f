// Stand-in for the Datalogic SDK (com.datalogic.decode/device): the scanner's barcode manager, symbologies and properties; the host's `scan` command (BarcodeManager.PullTrigger) decodes a barcode to the read listeners.
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;

namespace Com.Datalogic.Decode
{
	public interface IDecodeResult : IJavaObject
	{
		string Text { get; }
		BarcodeID BarcodeID { get; }
	}

	public interface IReadListener : IJavaObject
	{
		void OnRead (IDecodeResult result);
	}

	public class DecodeException : Java.Lang.Exception
	{
		public DecodeException (string message) : base (message)
		{
		}
	}

	/// <summary>A symbology (a Java enum): one instance a name.</summary>
	public sealed class Symbology : Java.Lang.Object
	{
		readonly string name;

		Symbology (string name)
		{
			this.name = name;
		}

		public override string ToString () => name;

		public static readonly Symbology Aztec = new Symbology ("AZTEC"), Codabar = new Symbology ("CODABAR"), Code128 = new Symbology ("CODE128"),
			Code39 = new Symbology ("CODE39"), Code93 = new Symbology ("CODE93"), Datamatrix = new Symbology ("DATAMATRIX"), Discrete25 = new Symbology ("DISCRETE25"),
			Ean13 = new Symbology ("EAN13"), Ean8 = new Symbology ("EAN8"), Gs1128 = new Symbology ("GS1_128"), Gs114 = new Symbology ("GS1_14"),
			Gs1Exp = new Symbology ("GS1_EXP"), Gs1Limit = new Symbology ("GS1_LIMIT"), Interleaved25 = new Symbology ("INTERLEAVED25"), Matrix25 = new Symbology ("MATRIX25"),
			Maxicode = new Symbology ("MAXICODE"), MicroQr = new Symbology ("MICROQR"), Micropdf417 = new Symbology ("MICROPDF417"), Msi = new Symbology ("MSI"),
			Pdf417 = new Symbology ("PDF417"), Postal4state = new Symbology ("POSTAL_4STATE"), PostalAustralian = new Symbology ("POSTAL_AUSTRALIAN"),
			PostalJapan = new Symbology ("POSTAL_JAPAN"), PostalKix = new Symbology ("POSTAL_KIX"), PostalPlanet = new Symbology ("POSTAL_PLANET"),
			PostalPostnet = new Symbology ("POSTAL_POSTNET"), PostalRoyalmail = new Symbology ("POSTAL_ROYALMAIL"), QrCode = new Symbology ("QRCODE"),
			Upca = new Symbology ("UPCA"), Upce = new Symbology ("UPCE"), Code25 = new Symbology ("CODE25");
	}

	/// <summary>The identifier of a decoded barcode's type (a Java enum): one instance a name.</summary>
	public sealed class BarcodeID : Java.Lang.Object
	{
		readonly string name;

		BarcodeID (string name)
		{
			this.name = name;
		}

		public override string ToString () => name;

		public static readonly BarcodeID Aztec = new BarcodeID ("AZTEC"), Codabar = new BarcodeID ("CODABAR"), Code128 = new BarcodeID ("CODE128"),
			Code39 = new BarcodeID ("CODE39"), Code39Fullascii = new BarcodeID ("CODE39_FULLASCII"), Code93 = new BarcodeID ("CODE93"),
			Datamatrix = new BarcodeID ("DATAMATRIX"), Discrete25 = new BarcodeID ("DISCRETE25"), Ean13 = new BarcodeID ("EAN13"), Ean8 = new BarcodeID ("EAN8"),
			Gs1128 = new BarcodeID ("GS1_128"), Gs114 = new BarcodeID ("GS1_14"), Gs1Exp = new BarcodeID ("GS1_EXP"), Gs1Limit = new BarcodeID ("GS1_LIMIT"),
			Interleaved25 = new BarcodeID ("INTERLEAVED25"), Matrix25 = new BarcodeID ("MATRIX25"), Maxicode = new BarcodeID ("MAXICODE"),
			MicroQr = new BarcodeID ("MICROQR"), Micropdf417 = new BarcodeID ("MICROPDF417"), Msi = new BarcodeID ("MSI"), Pdf417 = new BarcodeID ("PDF417"),
			Postal4state = new BarcodeID ("POSTAL_4STATE"), PostalAustralian = new BarcodeID ("POSTAL_AUSTRALIAN"), PostalJapan = new BarcodeID ("POSTAL_JAPAN"),
			PostalKix = new BarcodeID ("POSTAL_KIX"), PostalPlanet = new BarcodeID ("POSTAL_PLANET"), PostalPostnet = new BarcodeID ("POSTAL_POSTNET"),
			PostalRoyalmail = new BarcodeID ("POSTAL_ROYALMAIL"), Upca = new BarcodeID ("UPCA"), Upce = new BarcodeID ("UPCE");
	}

	public class BarcodeManager : Java.Lang.Object
	{
		static readonly List<BarcodeManager> managers = new List<BarcodeManager> ();
		readonly List<IReadListener> listeners = new List<IReadListener> ();
		readonly HashSet<Symbology> disabled = new HashSet<Symbology> ();

		public BarcodeManager ()
		{
			lock (managers)
				managers.Add (this);
		}

		public int AddReadListener (IReadListener listener)
		{
			lock (listeners)
				listeners.Add (listener);
			return 0;
		}

		public int RemoveReadListener (IReadListener listener)
		{
			lock (listeners)
				listeners.Remove (listener);
			return 0;
		}

		public bool IsSymbologyEnabled (Symbology symbology) => !disabled.Contains (symbology);

		public int EnableSymbology (Symbology symbology, bool enable)
		{
			if (enable)
				disabled.Remove (symbology);
			else
				disabled.Add (symbology);
			return 0;
		}

		/// <summary>The scan trigger: a Code 128 barcode with this text is decoded and handed to each read listener.</summary>
		public static void PullTrigger (string data)
		{
			List<IReadListener> current;
			lock (managers)
				current = managers.Where (m => m.IsSymbologyEnabled (Symbology.Code128)).SelectMany (m => m.listeners.ToList ()).ToList ();
			var result = new DecodeResult (data, BarcodeID.Code128);
			foreach (var listener in current)
				listener.OnRead (result);
		}

		class DecodeResult : Java.Lang.Object, IDecodeResult
		{
			public DecodeResult (string text, BarcodeID id)
			{
				Text = text;
				BarcodeID = id;
			}

			public string Text { get; }
			public BarcodeID BarcodeID { get; }
		}
	}
}

namespace Com.Datalogic.Decode.Configuration
{
	public class Property<T> : Java.Lang.Object
	{
		public T Get () => Value;
		public void Set (T value) => Value = value;
		internal T Value { get; private set; }
	}

	public enum LengthControlMode
	{
		None = 0,
		Range = 1,
		TwoFixed = 2,
	}

	public class SymbologyLengths : Java.Lang.Object
	{
		public Property<LengthControlMode> LengthMode { get; } = new Property<LengthControlMode> ();
		public Property<int> Length1 { get; } = new Property<int> ();
		public Property<int> Length2 { get; } = new Property<int> ();
	}

	public class DecoderNotification : Java.Lang.Object
	{
		public Property<Com.Datalogic.Device.Configuration.ToneNotificationMode> GoodReadAudioMode { get; } = new Property<Com.Datalogic.Device.Configuration.ToneNotificationMode> ();
	}

	/// <summary>The scanner's settings, read with Edit and applied with Store.</summary>
	public class ScannerProperties : Java.Lang.Object
	{
		ScannerProperties ()
		{
		}

		public static ScannerProperties Edit (Com.Datalogic.Decode.BarcodeManager manager) => new ScannerProperties ();

		public int Store (Com.Datalogic.Decode.BarcodeManager manager, bool save) => 0;

		public DecoderNotification Dnotification { get; } = new DecoderNotification ();
		public SymbologyLengths Aztec { get; } = new SymbologyLengths ();
		public SymbologyLengths Codabar { get; } = new SymbologyLengths ();
		public SymbologyLengths Code128 { get; } = new SymbologyLengths ();
		public SymbologyLengths Code39 { get; } = new SymbologyLengths ();
		public SymbologyLengths Code93 { get; } = new SymbologyLengths ();
		public SymbologyLengths Datamatrix { get; } = new SymbologyLengths ();
		public SymbologyLengths Discrete25 { get; } = new SymbologyLengths ();
		public SymbologyLengths Gs1DataBarExpanded { get; } = new SymbologyLengths ();
		public SymbologyLengths Interleaved25 { get; } = new SymbologyLengths ();
		public SymbologyLengths Matrix25 { get; } = new SymbologyLengths ();
		public SymbologyLengths Maxicode { get; } = new SymbologyLengths ();
		public SymbologyLengths Micropdf417 { get; } = new SymbologyLengths ();
		public SymbologyLengths MicroQr { get; } = new SymbologyLengths ();
		public SymbologyLengths Msi { get; } = new SymbologyLengths ();
		public SymbologyLengths Pdf417 { get; } = new SymbologyLengths ();
		public SymbologyLengths QrCode { get; } = new SymbologyLengths ();
	}
}

namespace Com.Datalogic.Device
{
	public static class ErrorManager
	{
		static bool exceptions = true;

		public static bool AreExceptionsEnabled () => exceptions;
		public static void EnableExceptions (bool enable) => exceptions = enable;
		public static Java.Lang.Exception LastError => null;
	}
}

namespace Com.Datalogic.Device.Configuration
{
	public enum ToneNotificationMode
	{
		None = 0,
		Beep = 1,
	}
}
