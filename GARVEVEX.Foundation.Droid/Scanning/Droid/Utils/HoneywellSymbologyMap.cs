/*
 * Translates between Honeywell decoder settings and the shared Symbology values. The base
 * SymbologyMap receives string keys: mostly decoder enable-property names, plus short lowercase
 * names for postal types. A separate dictionary maps the one-character code ID reported with a
 * scan back to a Symbology. GetLengthProps names the minimum and maximum length properties for
 * symbologies that have them, and HasNativeLengthFilter is true exactly when such a pair exists.
 * HoneywellLengthProps carries only those two property names, not the length values.
 */
using System.Collections.Generic;
using GARVEVEX.Foundation.Scanning.Models;
using GARVEVEX.Foundation.Scanning.Utils;

namespace GARVEVEX.Foundation.Scanning.Droid.Utils
{
	class HoneywellSymbologyMap : SymbologyMap<string>
	{
		/// <summary>
		/// Keyed by single-character code IDs compared case-sensitively, so "A" and "a" are
		/// different entries; it is initialized at declaration, so it exists before the constructor
		/// fills it.
		/// </summary>
		readonly Dictionary<string, Symbology> codeIdMap = new Dictionary<string, Symbology>();

		/// <summary>
		/// Both tables are filled once here; LoadCodeIdMap uses Dictionary.Add, so a repeated code
		/// ID would throw during construction.
		/// </summary>
		public HoneywellSymbologyMap()
		{
			LoadMap();
			LoadCodeIdMap();
		}

		/// <summary>
		/// Null, empty and unknown code IDs all give Symbology.Undefined; e.g. "j" gives Code128,
		/// "J" gives PostalJapan, and "jj" gives Undefined because only exact one-character keys
		/// are stored.
		/// </summary>
		public Symbology GetFormatForCodeId(string codeId)
		{
			if (!string.IsNullOrEmpty(codeId) && codeIdMap.ContainsKey(codeId))
			{
				return codeIdMap[codeId];
			}
			return Symbology.Undefined;
		}
		/// <summary>
		/// Each call builds and discards a new HoneywellLengthProps; e.g. Code128 gives true, while
		/// Ean13, Upca and the postal types fall to the default case and give false.
		/// </summary>
		public override bool HasNativeLengthFilter(Symbology sym)
		{
			return GetLengthProps(sym) != null;
		}

		/// <summary>
		/// The symbology set here differs from the one in GetLengthProps: Composite has length
		/// properties but no key here, and Ean13 has a key here but no length properties.
		/// </summary>
		private void LoadMap()
		{
			AddToMap("DEC_AZTEC_ENABLED", Symbology.Aztec);
			AddToMap("DEC_HK25_ENABLED", Symbology.ChinaPost);
			AddToMap("DEC_CODABAR_ENABLED", Symbology.Codabar);
			AddToMap("DEC_CODABLOCK_A_ENABLED", Symbology.CodeBlockA);
			AddToMap("DEC_CODABLOCK_F_ENABLED", Symbology.CodeBlockF);
			AddToMap("DEC_CODE11_ENABLED", Symbology.Code11);
			AddToMap("DEC_CODE128_ENABLED", Symbology.Code128);
			AddToMap("DEC_CODE39_ENABLED", Symbology.Code39);
			AddToMap("DEC_CODE93_ENABLED", Symbology.Code93);
			AddToMap("DEC_IATA25_ENABLED", Symbology.Code25);
			AddToMap("DEC_DATAMATRIX_ENABLED", Symbology.Datamatrix);
			AddToMap("DEC_EAN13_ENABLED", Symbology.Ean13);
			AddToMap("DEC_EAN8_ENABLED", Symbology.Ean8);
			AddToMap("DEC_GS1_128_ENABLED", Symbology.Gs1128);
			AddToMap("DEC_HANXIN_ENABLED", Symbology.HanXin);
			AddToMap("DEC_KOREA_POST_ENABLED", Symbology.KoreaPost);
			AddToMap("DEC_I25_ENABLED", Symbology.Interleaved25);
			AddToMap("DEC_S25_ENABLED", Symbology.Straight25);
			AddToMap("DEC_M25_ENABLED", Symbology.Matrix25);
			AddToMap("DEC_MAXICODE_ENABLED", Symbology.Maxicode);
			AddToMap("DEC_MICROPDF_ENABLED", Symbology.Micropdf417);
			AddToMap("DEC_MSI_ENABLED", Symbology.Msi);
			AddToMap("DEC_PDF417_ENABLED", Symbology.Pdf417);
			AddToMap("DEC_QR_ENABLED", Symbology.QrCode);
			AddToMap("DEC_RSS_14_ENABLED", Symbology.RssFourteen);
			AddToMap("DEC_RSS_EXPANDED_ENABLED", Symbology.RssExpanded);
			AddToMap("DEC_RSS_LIMITED_ENABLED", Symbology.RssLimited);
			AddToMap("DEC_TELEPEN_ENABLED", Symbology.Telepen);
			AddToMap("DEC_TLC39_ENABLED", Symbology.Tlc39);
			AddToMap("DEC_UPCA_ENABLE", Symbology.Upca);
			AddToMap("DEC_UPCE0_ENABLED", Symbology.Upce0);
			AddToMap("DEC_UPCE1_ENABLED", Symbology.Upce1);
			// From here on the keys are short lowercase names rather than DEC_ property names.
			AddToMap("infomail", Symbology.Infomail);
			AddToMap("australia", Symbology.PostalAustralian);
			AddToMap("bpo", Symbology.PostalRoyalMail);
			AddToMap("canada", Symbology.PostalCanada);
			AddToMap("dutch", Symbology.PostalKix);
			AddToMap("japan", Symbology.PostalJapan);
			AddToMap("planet", Symbology.PostalPlanet);
			AddToMap("postnet", Symbology.PostalNet);
			AddToMap("usps", Symbology.PostalOcr);
		}
		/// <summary>
		/// Several shared values have more than one key, e.g. "N" and "P" both map to PostalNet, so
		/// the reverse direction is not unique.
		/// </summary>
		private void LoadCodeIdMap()
		{
			codeIdMap.Add("A", Symbology.PostalAustralian);
			codeIdMap.Add("B", Symbology.PostalRoyalMail);
			codeIdMap.Add("C", Symbology.PostalCanada);
			codeIdMap.Add("D", Symbology.Ean8);
			codeIdMap.Add("E", Symbology.Upce0);
			codeIdMap.Add("H", Symbology.HanXin);
			codeIdMap.Add("J", Symbology.PostalJapan);
			codeIdMap.Add("K", Symbology.PostalKix);
			codeIdMap.Add("L", Symbology.PostalPlanet);
			codeIdMap.Add("M", Symbology.PostalOcr);
			codeIdMap.Add("N", Symbology.PostalNet);
			codeIdMap.Add("P", Symbology.PostalNet);
			codeIdMap.Add("Q", Symbology.ChinaPost);
			codeIdMap.Add("R", Symbology.Micropdf417);
			codeIdMap.Add("T", Symbology.Tlc39);
			codeIdMap.Add("V", Symbology.CodeBlockA);
			codeIdMap.Add("a", Symbology.Codabar);
			codeIdMap.Add("b", Symbology.Code39);
			codeIdMap.Add("c", Symbology.Upca);
			codeIdMap.Add("d", Symbology.Ean13);
			codeIdMap.Add("e", Symbology.Interleaved25);
			codeIdMap.Add("f", Symbology.Code25);
			codeIdMap.Add("g", Symbology.Msi);
			codeIdMap.Add("h", Symbology.Code11);
			codeIdMap.Add("i", Symbology.Code93);
			codeIdMap.Add("j", Symbology.Code128);
			codeIdMap.Add("l", Symbology.Code49);
			codeIdMap.Add("m", Symbology.Matrix25);
			codeIdMap.Add("q", Symbology.CodeBlockF);
			codeIdMap.Add("r", Symbology.Pdf417);
			codeIdMap.Add("s", Symbology.QrCode);
			codeIdMap.Add("t", Symbology.Telepen);
			codeIdMap.Add("w", Symbology.Datamatrix);
			codeIdMap.Add("x", Symbology.Maxicode);
			codeIdMap.Add("y", Symbology.RssFourteen);
			codeIdMap.Add("z", Symbology.Aztec);
			// Keys include punctuation characters such as "{", "|", "}", "<", "," and "?", which
			// are matched literally like the letters.
			codeIdMap.Add("{", Symbology.RssLimited);
			codeIdMap.Add("|", Symbology.Gs1128);
			codeIdMap.Add("}", Symbology.RssExpanded);
			codeIdMap.Add("<", Symbology.Code32);
			codeIdMap.Add(",", Symbology.Infomail);
			codeIdMap.Add("?", Symbology.KoreaPost);
		}



		/// <summary>
		/// Returns a fresh name pair for symbologies with native length settings and null
		/// otherwise; the names follow the pattern of the enable keys in LoadMap, e.g.
		/// DEC_I25_ENABLED pairs with DEC_I25_MIN_LENGTH and DEC_I25_MAX_LENGTH.
		/// </summary>
		internal HoneywellLengthProps GetLengthProps(Symbology sym)
		{
			switch (sym)
			{
				case Symbology.Aztec:
					return new HoneywellLengthProps("DEC_AZTEC_MIN_LENGTH", "DEC_AZTEC_MAX_LENGTH");
				case Symbology.ChinaPost:
					return new HoneywellLengthProps("DEC_HK25_MIN_LENGTH", "DEC_HK25_MAX_LENGTH");
				case Symbology.Codabar:
					return new HoneywellLengthProps("DEC_CODABAR_MIN_LENGTH", "DEC_CODABAR_MAX_LENGTH");
				case Symbology.CodeBlockA:
					return new HoneywellLengthProps("DEC_CODABLOCK_A_MIN_LENGTH", "DEC_CODABLOCK_A_MAX_LENGTH");
				case Symbology.CodeBlockF:
					return new HoneywellLengthProps("DEC_CODABLOCK_F_MIN_LENGTH", "DEC_CODABLOCK_F_MAX_LENGTH");
				case Symbology.Code11:
					return new HoneywellLengthProps("DEC_CODE11_MIN_LENGTH", "DEC_CODE11_MAX_LENGTH");
				case Symbology.Code128:
					return new HoneywellLengthProps("DEC_CODE128_MIN_LENGTH", "DEC_CODE128_MAX_LENGTH");
				case Symbology.Code39:
					return new HoneywellLengthProps("DEC_CODE39_MIN_LENGTH", "DEC_CODE39_MAX_LENGTH");
				case Symbology.Code93:
					return new HoneywellLengthProps("DEC_CODE93_MIN_LENGTH", "DEC_CODE93_MAX_LENGTH");
				case Symbology.Composite:
					return new HoneywellLengthProps("DEC_COMPOSITE_MIN_LENGTH", "DEC_COMPOSITE_MAX_LENGTH");
				case Symbology.Datamatrix:
					return new HoneywellLengthProps("DEC_DATAMATRIX_MIN_LENGTH", "DEC_DATAMATRIX_MAX_LENGTH");
				case Symbology.Gs1128:
					return new HoneywellLengthProps("DEC_GS1_128_MIN_LENGTH", "DEC_GS1_128_MAX_LENGTH");
				case Symbology.HanXin:
					return new HoneywellLengthProps("DEC_HANXIN_MIN_LENGTH", "DEC_HANXIN_MAX_LENGTH");
				// Code25 uses the IATA25 property names, matching its DEC_IATA25_ENABLED key in
				// LoadMap.
				case Symbology.Code25:
					return new HoneywellLengthProps("DEC_IATA25_MIN_LENGTH", "DEC_IATA25_MAX_LENGTH");
				case Symbology.Interleaved25:
					return new HoneywellLengthProps("DEC_I25_MIN_LENGTH", "DEC_I25_MAX_LENGTH");
				case Symbology.KoreaPost:
					return new HoneywellLengthProps("DEC_KOREA_POST_MIN_LENGTH", "DEC_KOREA_POST_MAX_LENGTH");
				case Symbology.Matrix25:
					return new HoneywellLengthProps("DEC_M25_MIN_LENGTH", "DEC_M25_MAX_LENGTH");
				case Symbology.Maxicode:
					return new HoneywellLengthProps("DEC_MAXICODE_MIN_LENGTH", "DEC_MAXICODE_MAX_LENGTH");
				case Symbology.Micropdf417:
					return new HoneywellLengthProps("DEC_MICROPDF_MIN_LENGTH", "DEC_MICROPDF_MAX_LENGTH");
				case Symbology.Msi:
					return new HoneywellLengthProps("DEC_MSI_MIN_LENGTH", "DEC_MSI_MAX_LENGTH");
				case Symbology.Pdf417:
					return new HoneywellLengthProps("DEC_PDF417_MIN_LENGTH", "DEC_PDF417_MAX_LENGTH");
				case Symbology.QrCode:
					return new HoneywellLengthProps("DEC_QR_MIN_LENGTH", "DEC_QR_MAX_LENGTH");
				case Symbology.RssExpanded:
					return new HoneywellLengthProps("DEC_RSS_EXPANDED_MIN_LENGTH", "DEC_RSS_EXPANDED_MAX_LENGTH");
				case Symbology.Straight25:
					return new HoneywellLengthProps("DEC_S25_MIN_LENGTH", "DEC_S25_MAX_LENGTH");
				case Symbology.Telepen:
					return new HoneywellLengthProps("DEC_TELEPEN_MIN_LENGTH", "DEC_TELEPEN_MAX_LENGTH");
				// HasNativeLengthFilter tests for this null, so adding a case here turns that
				// symbology's native filter on.
				default:
					return null;
			}
		}
	}

	/// <summary>
	/// Pairs the names of the minimum and maximum length properties for one symbology; the setters
	/// are public, but GetLengthProps builds a new instance per call, so editing one does not
	/// affect later lookups.
	/// </summary>
	class HoneywellLengthProps
	{
		public HoneywellLengthProps(string minProp, string maxProp)
		{
			MinProp = minProp;
			MaxProp = maxProp;
		}
		public string MinProp { get; set; }
		public string MaxProp { get; set; }
	}
}
