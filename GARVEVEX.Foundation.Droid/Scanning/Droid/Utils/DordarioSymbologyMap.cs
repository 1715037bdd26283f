using GARVEVEX.Foundation.Scanning.Models;
using GARVEVEX.Foundation.Scanning.Utils;

namespace GARVEVEX.Foundation.Scanning.Droid.Utils
{
	/// <summary>
	/// Maps the integer symbology codes reported by the Dordario scanner to the shared Symbology list;
	/// entries are registered once, in the constructor.
	/// </summary>
	class DordarioSymbologyMap : SymbologyMap<int>
	{
		public DordarioSymbologyMap()
		{
			LoadMap();
		}

		private void LoadMap()
		{
			// Codes 4 and 5 and codes 15 and 16 are added out of numeric order; the pairing of
			// each code to its type is what matters, not the order of the calls.
			AddToMap(1, Symbology.Aztec);
			AddToMap(2, Symbology.Codabar);
			AddToMap(3, Symbology.CodeBlockF);
			AddToMap(5, Symbology.Code32);
			AddToMap(6, Symbology.Code39);
			AddToMap(7, Symbology.Code93);
			AddToMap(4, Symbology.Code128);
			AddToMap(8, Symbology.Composite);
			AddToMap(9, Symbology.Datamatrix);
			AddToMap(10, Symbology.Ean13);
			AddToMap(11, Symbology.Ean8);
			AddToMap(12, Symbology.Gs1128);
			AddToMap(13, Symbology.RssFourteen);
			AddToMap(14, Symbology.HanXin);
			AddToMap(16, Symbology.Industrial25);
			AddToMap(15, Symbology.Interleaved25);
			AddToMap(17, Symbology.Maxicode);
			AddToMap(18, Symbology.Micropdf417);
			AddToMap(19, Symbology.Msi);
			AddToMap(20, Symbology.Pdf417);
			AddToMap(21, Symbology.QrCode);
			AddToMap(22, Symbology.Upca);
			AddToMap(23, Symbology.Upce0);
		}
	}
}
