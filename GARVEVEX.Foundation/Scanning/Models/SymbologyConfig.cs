using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Scanning.Utils;

namespace GARVEVEX.Foundation.Scanning.Models
{
    /// <summary>Inclusive range of barcode lengths, in characters.</summary>
    public class LengthSpan
    {
        public LengthSpan(int min, int max)
        {
            Min = min;
            Max = max;
        }

        public int Min { get; }
        public int Max { get; }

        public bool IsValid => Min >= 0 && Max > 0 && Min <= Max;

        public bool Contains(int length) => length >= Min && length <= Max;

        public override string ToString() => $"{Min}-{Max}";
    }

    /// <summary>Which barcode types a scanner reads, and the length range allowed for each.</summary>
    public class SymbologyConfig
    {
        private readonly Dictionary<Symbology, bool> enabled = new Dictionary<Symbology, bool>();
        private readonly Dictionary<Symbology, LengthSpan> lengthFilters = new Dictionary<Symbology, LengthSpan>();

        /// <summary>Every type of the map, none enabled.</summary>
        public SymbologyConfig(SymbologyMap map)
        {
            foreach (var symbology in map.GetAllSymbologies())
                enabled[symbology] = false;
        }

        public SymbologyConfig(SymbologyConfig other)
        {
            enabled = new Dictionary<Symbology, bool>(other.enabled);
            lengthFilters = new Dictionary<Symbology, LengthSpan>(other.lengthFilters);
        }

        public bool IsEnabled(Symbology symbology) => enabled.TryGetValue(symbology, out var on) && on;

        public void SetEnabled(Symbology symbology, bool isEnabled) => enabled[symbology] = isEnabled;

        public void SetEnabled(IEnumerable<Symbology> symbologies)
        {
            foreach (var symbology in symbologies)
                enabled[symbology] = true;
        }

        public void SetAll(bool isEnabled)
        {
            foreach (var symbology in enabled.Keys.ToList())
                enabled[symbology] = isEnabled;
        }

        public List<Symbology> GetEnabledSymbologies() => enabled.Where(e => e.Value).Select(e => e.Key).ToList();

        /// <summary>The length range of the type, or null when any length is read.</summary>
        public LengthSpan GetLengthFilter(Symbology symbology) => lengthFilters.TryGetValue(symbology, out var span) ? span : null;

        /// <summary>Null removes the filter.</summary>
        public void SetLengthFilter(Symbology symbology, LengthSpan span)
        {
            if (span == null)
                lengthFilters.Remove(symbology);
            else
                lengthFilters[symbology] = span;
        }

        public bool HasLengthFilters => lengthFilters.Count > 0;

        internal IEnumerable<KeyValuePair<Symbology, LengthSpan>> LengthFilters => lengthFilters;
    }
}
