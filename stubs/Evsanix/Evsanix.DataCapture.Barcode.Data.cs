// Stand-in for the camera barcode SDK binding (Evsanix.DataCapture.Barcode.Data): types the generated bindings name and no part holds; no SDK behind them.
using System;

namespace Evsanix.DataCapture.Barcode.Data
{
	public sealed class CompositeFlagInternal : Java.Lang.Enum
	{
		CompositeFlagInternal (string name, int ordinal) : base (name, ordinal)
		{
		}

		public static CompositeFlagInternal None { get; } = new CompositeFlagInternal ("None", 0);
		public static CompositeFlagInternal Unknown { get; } = new CompositeFlagInternal ("Unknown", 1);
		public static CompositeFlagInternal Linked { get; } = new CompositeFlagInternal ("Linked", 2);
		public static CompositeFlagInternal Gs1TypeA { get; } = new CompositeFlagInternal ("Gs1TypeA", 3);
		public static CompositeFlagInternal Gs1TypeB { get; } = new CompositeFlagInternal ("Gs1TypeB", 4);
		public static CompositeFlagInternal Gs1TypeC { get; } = new CompositeFlagInternal ("Gs1TypeC", 5);
	}

	public sealed class ChecksumInternal : Java.Lang.Enum
	{
		ChecksumInternal (string name, int ordinal) : base (name, ordinal)
		{
		}

		public static ChecksumInternal Mod10 { get; } = new ChecksumInternal ("Mod10", 0);
		public static ChecksumInternal Mod11 { get; } = new ChecksumInternal ("Mod11", 1);
		public static ChecksumInternal Mod47 { get; } = new ChecksumInternal ("Mod47", 2);
		public static ChecksumInternal Mod103 { get; } = new ChecksumInternal ("Mod103", 3);
		public static ChecksumInternal Mod10AndMod10 { get; } = new ChecksumInternal ("Mod10AndMod10", 4);
		public static ChecksumInternal Mod10AndMod11 { get; } = new ChecksumInternal ("Mod10AndMod11", 5);
		public static ChecksumInternal Mod43 { get; } = new ChecksumInternal ("Mod43", 6);
		public static ChecksumInternal Mod16 { get; } = new ChecksumInternal ("Mod16", 7);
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
		Symbology (string name, int ordinal) : base (name, ordinal)
		{
		}

		public static Symbology Aztec { get; } = new Symbology ("Aztec", 0);
		public static Symbology Codabar { get; } = new Symbology ("Codabar", 1);
		public static Symbology Code128 { get; } = new Symbology ("Code128", 2);
		public static Symbology Code39 { get; } = new Symbology ("Code39", 3);
		public static Symbology Code93 { get; } = new Symbology ("Code93", 4);
		public static Symbology DataMatrix { get; } = new Symbology ("DataMatrix", 5);
		public static Symbology Ean13Upca { get; } = new Symbology ("Ean13Upca", 6);
		public static Symbology Ean8 { get; } = new Symbology ("Ean8", 7);
		public static Symbology Gs1Databar { get; } = new Symbology ("Gs1Databar", 8);
		public static Symbology Gs1DatabarExpanded { get; } = new Symbology ("Gs1DatabarExpanded", 9);
		public static Symbology Gs1DatabarLimited { get; } = new Symbology ("Gs1DatabarLimited", 10);
		public static Symbology InterleavedTwoOfFive { get; } = new Symbology ("InterleavedTwoOfFive", 11);
		public static Symbology MicroQr { get; } = new Symbology ("MicroQr", 12);
		public static Symbology MsiPlessey { get; } = new Symbology ("MsiPlessey", 13);
		public static Symbology Pdf417 { get; } = new Symbology ("Pdf417", 14);
		public static Symbology Qr { get; } = new Symbology ("Qr", 15);
		public static Symbology Upce { get; } = new Symbology ("Upce", 16);
	}
}
