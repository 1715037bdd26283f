using GARVEVEX.Foundation.Scanning.Models;
using GARVEVEX.Foundation.Scanning.Utils;

namespace GARVEVEX.Foundation.Scanning.Droid.Utils
{
	/// <summary>
	/// Maps the symbology names that the Panasonic reader reports with each barcode to the shared
	/// list; a name not listed gives Undefined.
	/// </summary>
	class PanasonicSymbologyMap : SymbologyMap<string>
	{
		public PanasonicSymbologyMap()
		{
			AddToMap("Aztec", Symbology.Aztec);
			AddToMap("Codabar", Symbology.Codabar);
			AddToMap("Code11", Symbology.Code11);
			AddToMap("Code128", Symbology.Code128);
			AddToMap("Code39", Symbology.Code39);
			AddToMap("Code93", Symbology.Code93);
			AddToMap("DataMatrix", Symbology.Datamatrix);
			AddToMap("EAN13", Symbology.Ean13);
			AddToMap("EAN8", Symbology.Ean8);
			AddToMap("GS1-128", Symbology.Gs1128);
			AddToMap("GS1 DataBar", Symbology.RssFourteen);
			AddToMap("GS1 DataBar Expanded", Symbology.RssExpanded);
			AddToMap("GS1 DataBar Limited", Symbology.RssLimited);
			AddToMap("Interleaved2of5", Symbology.Interleaved25);
			AddToMap("Matrix2of5", Symbology.Matrix25);
			AddToMap("MaxiCode", Symbology.Maxicode);
			AddToMap("MicroPDF417", Symbology.Micropdf417);
			AddToMap("MicroQR", Symbology.MicroQr);
			AddToMap("MSI", Symbology.Msi);
			AddToMap("PDF417", Symbology.Pdf417);
			AddToMap("QRCode", Symbology.QrCode);
			AddToMap("UPCA", Symbology.Upca);
			AddToMap("UPCE", Symbology.Upce0);
		}
	}
}
