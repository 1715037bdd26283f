/*
 * Translates between Datalogic decoder identifiers and the shared Models.Symbology values, in both
 * directions. The base SymbologyMap is filled with Datalogic Symbology entries through AddToMap. A
 * private dictionary maps the BarcodeID reported with a decoded barcode back to a shared
 * symbology. Both tables are filled once, in the constructor. GetLengthsProp picks the
 * SymbologyLengths block of a ScannerProperties object for a symbology, and HasNativeLengthFilter
 * reuses that switch to learn which symbologies have such a block.
 */
using System.Collections.Generic;
using GARVEVEX.Foundation.Scanning.Utils;
using Com.Datalogic.Decode;
using Com.Datalogic.Decode.Configuration;

namespace GARVEVEX.Foundation.Scanning.Droid.Utils
{
	class DatalogicSymbologyMap : SymbologyMap<Symbology>
	{
		/// <summary>
		/// Reverse lookup from the BarcodeID of a decoded result; several IDs may share one
		/// symbology, so it is not a one-to-one inverse.
		/// </summary>
		readonly Dictionary<BarcodeID, Models.Symbology> barcodeIDMap;
		/// <summary>
		/// The dictionary must exist before LoadBarcodeIdMap runs, since that method adds to it;
		/// Dictionary.Add throws on a repeated key, so a duplicated BarcodeID line would fail
		/// construction.
		/// </summary>
		public DatalogicSymbologyMap()
		{
			barcodeIDMap = new Dictionary<BarcodeID, Models.Symbology>();
			LoadMap();
			LoadBarcodeIdMap();
		}

		/// <summary>
		/// Unlisted IDs yield Models.Symbology.Undefined instead of throwing, so callers must
		/// handle Undefined.
		/// </summary>
		public Models.Symbology GetSymbologyForBarcodeID(BarcodeID code) {
			if (barcodeIDMap.ContainsKey(code))
			{
				return barcodeIDMap[code];
			}
			return Models.Symbology.Undefined;
		}

		/// <summary>
		/// A few names differ across the two enums, e.g. Gs114 becomes RssFourteen, Discrete25
		/// becomes Code25 and Upce becomes Upce0.
		/// </summary>
		private void LoadMap()
		{
			AddToMap(Symbology.Aztec, Models.Symbology.Aztec);
			AddToMap(Symbology.Codabar, Models.Symbology.Codabar);
			AddToMap(Symbology.Code128, Models.Symbology.Code128);
			AddToMap(Symbology.Code39, Models.Symbology.Code39);
			AddToMap(Symbology.Code93, Models.Symbology.Code93);
			AddToMap(Symbology.Datamatrix, Models.Symbology.Datamatrix);
			AddToMap(Symbology.Ean13, Models.Symbology.Ean13);
			AddToMap(Symbology.Ean8, Models.Symbology.Ean8);
			AddToMap(Symbology.Gs1128, Models.Symbology.Gs1128);
			AddToMap(Symbology.Gs114, Models.Symbology.RssFourteen);
			AddToMap(Symbology.Gs1Exp, Models.Symbology.RssExpanded);
			AddToMap(Symbology.Gs1Limit, Models.Symbology.RssLimited);
			AddToMap(Symbology.Maxicode, Models.Symbology.Maxicode);
			AddToMap(Symbology.Micropdf417, Models.Symbology.Micropdf417);
			AddToMap(Symbology.MicroQr, Models.Symbology.QrCode);
			AddToMap(Symbology.Msi, Models.Symbology.Msi);
			AddToMap(Symbology.Pdf417, Models.Symbology.Pdf417);
			AddToMap(Symbology.PostalAustralian, Models.Symbology.PostalAustralian);
			AddToMap(Symbology.PostalJapan, Models.Symbology.PostalJapan);
			AddToMap(Symbology.PostalKix, Models.Symbology.PostalKix);
			AddToMap(Symbology.PostalRoyalmail, Models.Symbology.PostalRoyalMail);
			AddToMap(Symbology.PostalPlanet, Models.Symbology.PostalPlanet);
			AddToMap(Symbology.PostalPostnet, Models.Symbology.PostalNet);
			AddToMap(Symbology.Postal4state, Models.Symbology.PostalOcr);
			AddToMap(Symbology.Upca, Models.Symbology.Upca);
			AddToMap(Symbology.Upce, Models.Symbology.Upce0);
			AddToMap(Symbology.Discrete25, Models.Symbology.Code25);
			AddToMap(Symbology.Interleaved25, Models.Symbology.Interleaved25);
			AddToMap(Symbology.Matrix25, Models.Symbology.Matrix25);
		}

		private void LoadBarcodeIdMap()
		{
			barcodeIDMap.Add(BarcodeID.Aztec, Models.Symbology.Aztec);
			barcodeIDMap.Add(BarcodeID.Codabar, Models.Symbology.Codabar);
			barcodeIDMap.Add(BarcodeID.Code128, Models.Symbology.Code128);
			barcodeIDMap.Add(BarcodeID.Code39, Models.Symbology.Code39);
			// Full-ASCII Code 39 has its own BarcodeID but folds into the same Code39 value as
			// plain Code 39.
			barcodeIDMap.Add(BarcodeID.Code39Fullascii, Models.Symbology.Code39);
			barcodeIDMap.Add(BarcodeID.Code93, Models.Symbology.Code93);
			barcodeIDMap.Add(BarcodeID.Datamatrix, Models.Symbology.Datamatrix);
			barcodeIDMap.Add(BarcodeID.Ean13, Models.Symbology.Ean13);
			barcodeIDMap.Add(BarcodeID.Ean8, Models.Symbology.Ean8);
			barcodeIDMap.Add(BarcodeID.Gs1128, Models.Symbology.Gs1128);
			barcodeIDMap.Add(BarcodeID.Gs114, Models.Symbology.RssFourteen);
			barcodeIDMap.Add(BarcodeID.Gs1Exp, Models.Symbology.RssExpanded);
			barcodeIDMap.Add(BarcodeID.Gs1Limit, Models.Symbology.RssLimited);
			barcodeIDMap.Add(BarcodeID.Maxicode, Models.Symbology.Maxicode);
			barcodeIDMap.Add(BarcodeID.Micropdf417, Models.Symbology.Micropdf417);
			// MicroQr results are reported as the shared QrCode value, matching the pairing in
			// LoadMap.
			barcodeIDMap.Add(BarcodeID.MicroQr, Models.Symbology.QrCode);
			barcodeIDMap.Add(BarcodeID.Msi, Models.Symbology.Msi);
			barcodeIDMap.Add(BarcodeID.Pdf417, Models.Symbology.Pdf417);
			barcodeIDMap.Add(BarcodeID.PostalAustralian, Models.Symbology.PostalAustralian);
			barcodeIDMap.Add(BarcodeID.PostalJapan, Models.Symbology.PostalJapan);
			barcodeIDMap.Add(BarcodeID.PostalKix, Models.Symbology.PostalKix);
			barcodeIDMap.Add(BarcodeID.PostalRoyalmail, Models.Symbology.PostalRoyalMail);
			barcodeIDMap.Add(BarcodeID.PostalPlanet, Models.Symbology.PostalPlanet);
			barcodeIDMap.Add(BarcodeID.PostalPostnet, Models.Symbology.PostalNet);
			barcodeIDMap.Add(BarcodeID.Postal4state, Models.Symbology.PostalOcr);
			barcodeIDMap.Add(BarcodeID.Upca, Models.Symbology.Upca);
			barcodeIDMap.Add(BarcodeID.Upce, Models.Symbology.Upce0);
			barcodeIDMap.Add(BarcodeID.Discrete25, Models.Symbology.Code25);
			barcodeIDMap.Add(BarcodeID.Interleaved25, Models.Symbology.Interleaved25);
			barcodeIDMap.Add(BarcodeID.Matrix25, Models.Symbology.Matrix25);
		}

		public override bool HasNativeLengthFilter(Models.Symbology sym)
		{
			try
			{
				// With sp null, any symbology that has a case in the switch dereferences sp and
				// throws, while the default case returns null without touching it; e.g. Code128
				// lands in the catch, and Ean13 reaches the return false below.
				GetLengthsProp(sym, null);
				return false;
			}
			catch
			{
				// Reaching the catch means the switch matched, so the symbology has its own length
				// block in ScannerProperties.
				return true;
			}
		}

		/// <summary>
		/// Returns the per-symbology length settings block from sp, or null for symbologies without
		/// one; sp must be non-null whenever sym has a case here.
		/// </summary>
		public SymbologyLengths GetLengthsProp(Models.Symbology sym, ScannerProperties sp)
		{
			switch (sym)
			{
				case Models.Symbology.Aztec:
					return sp.Aztec;
				case Models.Symbology.Codabar:
					return sp.Codabar;
				case Models.Symbology.Code128:
					return sp.Code128;
				case Models.Symbology.Code39:
					return sp.Code39;
				case Models.Symbology.Code93:
					return sp.Code93;
				case Models.Symbology.Datamatrix:
					return sp.Datamatrix;
				// Shared names map back to Datalogic property names, e.g. Code25 to Discrete25 and
				// RssExpanded to Gs1DataBarExpanded, mirroring LoadMap.
				case Models.Symbology.Code25:
					return sp.Discrete25;
				case Models.Symbology.RssExpanded:
					return sp.Gs1DataBarExpanded;
				case Models.Symbology.Interleaved25:
					return sp.Interleaved25;
				case Models.Symbology.Matrix25:
					return sp.Matrix25;
				case Models.Symbology.Maxicode:
					return sp.Maxicode;
				case Models.Symbology.Micropdf417:
					return sp.Micropdf417;
				case Models.Symbology.MicroQr:
					return sp.MicroQr;
				case Models.Symbology.Msi:
					return sp.Msi;
				case Models.Symbology.Pdf417:
					return sp.Pdf417;
				case Models.Symbology.QrCode:
					return sp.QrCode;
				// HasNativeLengthFilter reads null as no native filter; RssFourteen, Ean13 and the
				// postal types, among others, land here.
				default:
					return null;
			}
		}
	}
}
