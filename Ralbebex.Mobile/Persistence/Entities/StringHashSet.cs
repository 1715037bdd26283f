/*
 * A set of strings that converts to and from one comma-separated list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralbebex.Mobile.Persistence.Entities
{
    public class StringHashSet : HashSet<string>
    {
        public StringHashSet()
        {
            
        }

        public StringHashSet(string csl)
        {
            if (!string.IsNullOrEmpty(csl))
            {
                // Duplicates collapse and spaces are kept, so "a,a, b" yields "a" and " b".
                UnionWith(csl.Split(','));
            }
        }

        public string ToCsl()
        {
            return Count > 0 ? string.Join(",", this.ToArray()) : "";
        }
    }
}
