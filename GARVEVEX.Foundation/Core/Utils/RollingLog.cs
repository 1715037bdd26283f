using System.Collections.Generic;

namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// The last entries added (at most MaxEntries), oldest first.
    /// </summary>
    public class RollingLog
    {
        private const int MaxEntries = 50;
        private readonly List<string> _entries = new List<string>();

        public List<string> Entries
        {
            get
            {
                lock (_entries)
                    return new List<string>(_entries);
            }
        }

        public void Add(string entry)
        {
            lock (_entries)
            {
                _entries.Add(entry);
                if (_entries.Count > MaxEntries)
                    _entries.RemoveAt(0);
            }
        }
    }
}
