using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Scanning.Models;

namespace GARVEVEX.Foundation.Scanning.Utils
{
    /// <summary>The barcode types a scanner knows.</summary>
    public abstract class SymbologyMap
    {
        public abstract List<Symbology> GetAllSymbologies();

        /// <summary>True when the scanner itself can limit the length of this type.</summary>
        public virtual bool HasNativeLengthFilter(Symbology symbology) => false;
    }

    /// <summary>
    /// Maps a scanner's own codes of the barcode types to Symbology, both ways. A code added twice
    /// keeps its first type; a type added twice keeps its first code.
    /// </summary>
    public abstract class SymbologyMap<TCode> : SymbologyMap
    {
        private readonly Dictionary<TCode, Symbology> symbologies = new Dictionary<TCode, Symbology>();
        private readonly Dictionary<Symbology, TCode> codes = new Dictionary<Symbology, TCode>();

        protected void AddToMap(TCode code, Symbology symbology)
        {
            if (!symbologies.ContainsKey(code))
                symbologies.Add(code, symbology);
            if (!codes.ContainsKey(symbology))
                codes.Add(symbology, code);
        }

        public TCode GetCode(Symbology symbology) => codes.TryGetValue(symbology, out var code) ? code : default;

        /// <summary>Undefined for a code that is not mapped.</summary>
        public Symbology GetSymbology(TCode code) => code != null && symbologies.TryGetValue(code, out var symbology) ? symbology : Symbology.Undefined;

        public override List<Symbology> GetAllSymbologies() => codes.Keys.ToList();
    }

    /// <summary>The lengths each barcode type can have.</summary>
    public static class LengthLimits
    {
        private static readonly Dictionary<Symbology, LengthSpan> Limits = new Dictionary<Symbology, LengthSpan>
        {
            { Symbology.Ean8, new LengthSpan(8, 8) },
            { Symbology.Ean13, new LengthSpan(13, 13) },
            { Symbology.Upca, new LengthSpan(12, 12) },
            { Symbology.Upce0, new LengthSpan(8, 8) },
            { Symbology.Upce1, new LengthSpan(8, 8) },
            { Symbology.Aztec, new LengthSpan(1, 3832) },
            { Symbology.Datamatrix, new LengthSpan(1, 3116) },
            { Symbology.HanXin, new LengthSpan(1, 7827) },
            { Symbology.Maxicode, new LengthSpan(1, 138) },
            { Symbology.MicroQr, new LengthSpan(1, 35) },
            { Symbology.Micropdf417, new LengthSpan(1, 366) },
            { Symbology.Pdf417, new LengthSpan(1, 2710) },
            { Symbology.QrCode, new LengthSpan(1, 7089) },
        };

        private static readonly LengthSpan LinearLimits = new LengthSpan(1, 80);

        public static LengthSpan GetLimits(Symbology symbology) => Limits.TryGetValue(symbology, out var span) ? span : LinearLimits;

        public static void WarnIfOutsideLimits(ILoggerService logger, Symbology symbology, LengthSpan span)
        {
            var limits = GetLimits(symbology);
            if (span.Min < limits.Min || span.Max > limits.Max)
                logger?.Warning($"Length filter {span} of {symbology} is outside its limits {limits}");
        }
    }
}
