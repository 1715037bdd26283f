/*
 * Keeps Entry controls with a relative position and hands them out one at a time, lowest position
 * first, skipping any that already hold text. A single cursor, nextIndex, records progress through
 * the list between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Interfaces;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.FieldData.Utils
{
    public class ScanEntry
    {
        public Entry Entry { get; set; }

        public int RelativePos { get; set; }
    }

    public class ScanEntryList : List<ScanEntry>
    {
        /// <summary>
        /// -1 means iteration has not started; the next GetNext sorts the list and begins at index
        /// 0.
        /// </summary>
        int nextIndex = -1;

        public void AddEntry(Entry entry, int relativePos)
        {
            if (entry != null)
            {
                this.Add(new ScanEntry() { Entry = entry, RelativePos = relativePos });
            }
        }

        /// <summary>
        /// The cursor is clamped at -1. Example: from 0, adding -3 gives -3, which becomes -1, so
        /// the next GetNext sorts again and restarts from the first entry.
        /// </summary>
        public int ModifyNextIndex(int valueToAdd)
        {
            nextIndex += valueToAdd;
            if (nextIndex < -1)
            {
                nextIndex = -1;
            }
            return nextIndex;
        }
        public Entry GetNext()
        {
            try
            {
                // A lone entry is returned whatever its text and wherever the cursor is.
                if (this.Count == 1)
                {
                    return this[0].Entry;
                }

                if (this.Count > 1)
                {
                    if (nextIndex < 0)
                    {
                        SortByRelativePos();
                    }

                    // Pre-increment leaves the cursor on the returned entry. Once it passes the
                    // end, every call returns null until ModifyNextIndex moves it back.
                    while (++nextIndex < this.Count)
                    {
                        Entry e = this[nextIndex].Entry;
                        if (string.IsNullOrEmpty(e.Text))
                        {
                            return e;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and give null, as when no entry is left.
                Resolver.Resolve<ILoggerService>()?.Error(ex, "ScanEntryList exception");
            }
            return null;
        }
        void SortByRelativePos()
        {
            this.Sort(delegate(ScanEntry a, ScanEntry b)
                {                    
                    return a.RelativePos.CompareTo(b.RelativePos);
                });
        }

    }

}
