// Stand-in for the camera barcode SDK binding (Evsanix.DataCapture.Barcode.Data): types the generated bindings name and no part holds; no SDK behind them.
using System;
using Android.Runtime;

namespace Evsanix.DataCapture.Barcode.Data
{
	public sealed class CompositeFlagInternal : Java.Lang.Enum
	{
		readonly string name;

		CompositeFlagInternal (string name) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			this.name = name;
		}

		public static CompositeFlagInternal None { get; } = new CompositeFlagInternal ("None");
		public static CompositeFlagInternal Unknown { get; } = new CompositeFlagInternal ("Unknown");
		public static CompositeFlagInternal Linked { get; } = new CompositeFlagInternal ("Linked");
		public static CompositeFlagInternal Gs1TypeA { get; } = new CompositeFlagInternal ("Gs1TypeA");
		public static CompositeFlagInternal Gs1TypeB { get; } = new CompositeFlagInternal ("Gs1TypeB");
		public static CompositeFlagInternal Gs1TypeC { get; } = new CompositeFlagInternal ("Gs1TypeC");

		public override string ToString () => name;
	}

	public sealed class ChecksumInternal : Java.Lang.Enum
	{
		readonly string name;

		ChecksumInternal (string name) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			this.name = name;
		}

		public static ChecksumInternal Mod10 { get; } = new ChecksumInternal ("Mod10");
		public static ChecksumInternal Mod11 { get; } = new ChecksumInternal ("Mod11");
		public static ChecksumInternal Mod47 { get; } = new ChecksumInternal ("Mod47");
		public static ChecksumInternal Mod103 { get; } = new ChecksumInternal ("Mod103");
		public static ChecksumInternal Mod10AndMod10 { get; } = new ChecksumInternal ("Mod10AndMod10");
		public static ChecksumInternal Mod10AndMod11 { get; } = new ChecksumInternal ("Mod10AndMod11");
		public static ChecksumInternal Mod43 { get; } = new ChecksumInternal ("Mod43");
		public static ChecksumInternal Mod16 { get; } = new ChecksumInternal ("Mod16");

		public override string ToString () => name;
	}

	public enum CompositeFlag
	{
		None,
		Unknown,
		Linked,
		Gs1TypeA,
		Gs1TypeB,
		Gs1TypeC,
	}

	[Flags]
	public enum Checksum
	{
		None = 0,
		Mod10 = 1,
		Mod11 = 2,
		Mod47 = 4,
		Mod103 = 8,
		Mod10AndMod10 = 16,
		Mod10AndMod11 = 32,
		Mod43 = 64,
		Mod16 = 128,
	}

	public sealed class LocalizedOnlyBarcode : Java.Lang.Object
	{
	}

	public sealed class Symbology : Java.Lang.Enum
	{
		readonly string name;

		Symbology (string name) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			this.name = name;
		}

		public static Symbology Aztec { get; } = new Symbology ("Aztec");
		public static Symbology Codabar { get; } = new Symbology ("Codabar");
		public static Symbology Code128 { get; } = new Symbology ("Code128");
		public static Symbology Code39 { get; } = new Symbology ("Code39");
		public static Symbology Code93 { get; } = new Symbology ("Code93");
		public static Symbology DataMatrix { get; } = new Symbology ("DataMatrix");
		public static Symbology Ean13Upca { get; } = new Symbology ("Ean13Upca");
		public static Symbology Ean8 { get; } = new Symbology ("Ean8");
		public static Symbology Gs1Databar { get; } = new Symbology ("Gs1Databar");
		public static Symbology Gs1DatabarExpanded { get; } = new Symbology ("Gs1DatabarExpanded");
		public static Symbology Gs1DatabarLimited { get; } = new Symbology ("Gs1DatabarLimited");
		public static Symbology InterleavedTwoOfFive { get; } = new Symbology ("InterleavedTwoOfFive");
		public static Symbology MicroQr { get; } = new Symbology ("MicroQr");
		public static Symbology MsiPlessey { get; } = new Symbology ("MsiPlessey");
		public static Symbology Pdf417 { get; } = new Symbology ("Pdf417");
		public static Symbology Qr { get; } = new Symbology ("Qr");
		public static Symbology Upce { get; } = new Symbology ("Upce");

		public override string ToString () => name;
	}
}
