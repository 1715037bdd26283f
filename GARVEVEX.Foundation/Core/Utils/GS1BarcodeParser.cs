using System.Collections.Generic;
using System.Linq;

namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// A GS1 barcode split into its application identifiers (AI) and values.
    /// </summary>
    public class GS1BarcodeResult
    {
        public List<KeyValuePair<string, string>> Elements { get; } = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// The Global Trade Item Number (AI 01), if present.
        /// </summary>
        public string GTIN => Elements.FirstOrDefault(e => e.Key == "01").Value;

        /// <summary>
        /// The data without symbology identifier and separators: AIs and values one after another.
        /// </summary>
        public string PlainValue => string.Concat(Elements.Select(e => e.Key + e.Value));

        public string HumanReadable => string.Concat(Elements.Select(e => $"({e.Key}){e.Value}"));
    }

    /// <summary>
    /// Reads GS1 barcodes: they start with a GS1 symbology identifier (]C1, ]d2, ]e0, ]Q3) or
    /// hold the group separator (FNC1, 0x1D) between variable-length values.
    /// </summary>
    public static class GS1BarcodeParser
    {
        private const char GroupSeparator = '\u001D';
        private static readonly string[] SymbologyIdentifiers = { "]C1", "]d2", "]e0", "]Q3" };

        /// <summary>
        /// Predefined lengths (AI digits included) by the AI's first two digits.
        /// </summary>
        private static readonly Dictionary<string, int> FixedLengths = new Dictionary<string, int>
        {
            ["00"] = 20, ["01"] = 16, ["02"] = 16, ["03"] = 16, ["04"] = 18,
            ["11"] = 8, ["12"] = 8, ["13"] = 8, ["14"] = 8, ["15"] = 8, ["16"] = 8, ["17"] = 8, ["18"] = 8, ["19"] = 8,
            ["20"] = 4, ["31"] = 10, ["32"] = 10, ["33"] = 10, ["34"] = 10, ["35"] = 10, ["36"] = 10, ["41"] = 16
        };

        /// <summary>
        /// The parsed barcode, or null when it is not GS1 or cannot be read; isGS1 tells whether it
        /// is marked as GS1.
        /// </summary>
        public static GS1BarcodeResult ParseBarcode(string barcode, out bool isGS1)
        {
            var data = StripIdentifier(barcode, out isGS1);
            if (!isGS1)
                return null;

            var result = new GS1BarcodeResult();
            var pos = 0;
            while (pos < data.Length)
            {
                if (data[pos] == GroupSeparator)
                {
                    pos++;
                    continue;
                }

                var aiLength = AiLength(data, pos);
                if (aiLength == 0 || pos + aiLength > data.Length)
                    return null;

                var ai = data.Substring(pos, aiLength);
                int end;
                if (FixedLengths.TryGetValue(ai.Substring(0, 2), out var length))
                    end = pos + length;
                else
                {
                    end = data.IndexOf(GroupSeparator, pos);
                    if (end < 0)
                        end = data.Length;
                }

                if (end > data.Length)
                    return null;

                result.Elements.Add(new KeyValuePair<string, string>(ai, data.Substring(pos + aiLength, end - pos - aiLength)));
                pos = end;
            }

            return result.Elements.Count > 0 ? result : null;
        }

        /// <summary>
        /// True when the barcode's GTIN is the item's, ignoring leading zeros (GTIN-8/12/13 in 14
        /// digits).
        /// </summary>
        public static bool MatchGTIN(GS1BarcodeResult result, string gtin)
        {
            return result?.GTIN != null && !string.IsNullOrEmpty(gtin) && result.GTIN.TrimStart('0') == gtin.Trim().TrimStart('0');
        }

        /// <summary>
        /// A GS1 barcode in its readable form, which XML can hold (the separator cannot); other
        /// barcodes as they are.
        /// </summary>
        public static string MakeGS1BarcodeSerializable(string barcode)
        {
            return ParseBarcode(barcode, out _)?.HumanReadable ?? barcode;
        }

        public static string GetHumanReadableGS1Barcode(string barcode)
        {
            return MakeGS1BarcodeSerializable(barcode);
        }

        private static string StripIdentifier(string barcode, out bool isGS1)
        {
            isGS1 = false;
            if (string.IsNullOrEmpty(barcode))
                return barcode;

            var identifier = SymbologyIdentifiers.FirstOrDefault(barcode.StartsWith);
            isGS1 = identifier != null || barcode.IndexOf(GroupSeparator) >= 0;
            return identifier == null ? barcode : barcode.Substring(identifier.Length);
        }

        /// <summary>
        /// 2, 3 or 4 digits by the first two; 0 when they are not digits.
        /// </summary>
        private static int AiLength(string data, int pos)
        {
            if (pos + 2 > data.Length || !char.IsDigit(data[pos]) || !char.IsDigit(data[pos + 1]))
                return 0;

            switch (data.Substring(pos, 2))
            {
                case "23": case "24": case "25": case "40": case "41": case "42":
                    return 3;
                case "31": case "32": case "33": case "34": case "35": case "36": case "39":
                case "70": case "71": case "72": case "80": case "81": case "82":
                    return 4;
                default:
                    return 2;
            }
        }
    }
}
