using System.Linq;

namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// Counts per text key, stored as a comma separated list "key:count,key:count".
    /// </summary>
    public class StringCountMap : CountMap<string>
    {
        public StringCountMap()
        {
        }

        public StringCountMap(string csl)
        {
            foreach (var entry in (csl ?? string.Empty).Split(',').Where(e => e.Contains(':')))
            {
                var separator = entry.LastIndexOf(':');
                this[entry.Substring(0, separator)] = StringUtil.ToInt(entry.Substring(separator + 1));
            }
        }

        public string ToCsl()
        {
            return string.Join(",", this.Select(kv => kv.Key + ":" + kv.Value));
        }
    }
}
