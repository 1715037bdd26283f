using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Scanning.Utils;
using Symbology = Evsanix.DataCapture.Barcode.Data.Symbology;

namespace GARVEVEX.Foundation.Scanning.Evsanix.Utils
{
    /// <summary>
    /// Maps the camera SDK's symbologies to the shared list, both ways. The SDK counts the length
    /// of linear codes in symbols, so only those have a native length filter.
    /// </summary>
    internal class EvsanixSymbologyMap : SymbologyMap<Symbology>
    {
        private static readonly HashSet<Models.Symbology> Linear = new HashSet<Models.Symbology>
        {
            Models.Symbology.Codabar, Models.Symbology.Code128, Models.Symbology.Code39, Models.Symbology.Code93,
            Models.Symbology.Interleaved25, Models.Symbology.Msi
        };

        public EvsanixSymbologyMap()
        {
            AddToMap(Symbology.Aztec, Models.Symbology.Aztec);
            AddToMap(Symbology.Codabar, Models.Symbology.Codabar);
            AddToMap(Symbology.Code128, Models.Symbology.Code128);
            AddToMap(Symbology.Code39, Models.Symbology.Code39);
            AddToMap(Symbology.Code93, Models.Symbology.Code93);
            AddToMap(Symbology.DataMatrix, Models.Symbology.Datamatrix);
            AddToMap(Symbology.Ean13Upca, Models.Symbology.Ean13);
            AddToMap(Symbology.Ean13Upca, Models.Symbology.Upca);
            AddToMap(Symbology.Ean8, Models.Symbology.Ean8);
            AddToMap(Symbology.Gs1Databar, Models.Symbology.RssFourteen);
            AddToMap(Symbology.Gs1DatabarExpanded, Models.Symbology.RssExpanded);
            AddToMap(Symbology.Gs1DatabarLimited, Models.Symbology.RssLimited);
            AddToMap(Symbology.InterleavedTwoOfFive, Models.Symbology.Interleaved25);
            AddToMap(Symbology.MicroQr, Models.Symbology.MicroQr);
            AddToMap(Symbology.MsiPlessey, Models.Symbology.Msi);
            AddToMap(Symbology.Pdf417, Models.Symbology.Pdf417);
            AddToMap(Symbology.Qr, Models.Symbology.QrCode);
            AddToMap(Symbology.Upce, Models.Symbology.Upce0);
        }

        public IEnumerable<Models.Symbology> GetSymbologies(IEnumerable<Symbology> codes) => codes.Select(GetSymbology).Distinct();

        public IEnumerable<Symbology> GetCodes(IEnumerable<Models.Symbology> symbologies) =>
            symbologies.Select(GetCode).Where(code => code != null).Distinct();

        public List<Symbology> GetCodes() => GetCodes(GetAllSymbologies()).ToList();

        public override bool HasNativeLengthFilter(Models.Symbology symbology) => Linear.Contains(symbology);
    }
}
