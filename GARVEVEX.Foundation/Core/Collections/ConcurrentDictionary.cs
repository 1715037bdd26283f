using System.Collections.Generic;
using System.Linq;

namespace GARVEVEX.Foundation.Core.Collections
{
    public class ConcurrentDictionary<TKey, TValue> : System.Collections.Concurrent.ConcurrentDictionary<TKey, TValue>
    {
        /// <summary>
        /// The values as they are now, safe to walk while others change the map.
        /// </summary>
        public List<TValue> GetValues()
        {
            return Values.ToList();
        }
    }
}
