using System.Collections.Generic;

namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// Counts per key.
    /// </summary>
    public class CountMap<T> : Dictionary<T, int>
    {
        public void Increment(T key)
        {
            this[key] = GetCount(key) + 1;
        }

        public int GetCount(T key)
        {
            return TryGetValue(key, out var count) ? count : 0;
        }
    }
}
