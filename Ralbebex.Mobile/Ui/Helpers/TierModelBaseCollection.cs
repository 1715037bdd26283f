/*
 * Keeps a list of swipe tier models together with a dictionary keyed by TierId, so GetById is a
 * direct lookup instead of a scan. Add and AddRange write to both the list and the dictionary, and
 * Clear empties both. Selection works in one of two modes: a single OneCheckedEntry, which when
 * set takes over from the IsSelected flags, or any number of items flagged IsSelected.
 * BuildCollection and FilterOnMainText return a new collection that shares the same logger.
 */
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Collections;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Ui.Models;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class TierModelBaseCollection : CustomObservableCollection<SwipeTierModelBase>
    {
        protected ILoggerService Logger { get; set; }
        /// <summary>
        /// Holds one entry per TierId. When an ID is added twice, both items stay in the list but
        /// the later one replaces the earlier here, so GetById returns the last one added.
        /// </summary>
        protected Dictionary<string, SwipeTierModelBase> Map { get; private set; }
        public SwipeTierModelBase OneCheckedEntry { get; set; }

        public delegate bool TierModelBaseFilter(SwipeTierModelBase tmb);
        public delegate void TierModelBaseProcessor(SwipeTierModelBase tmb);

        public List<SwipeTierModelBase> CheckedEntries
        {
            get
            {
                // A set single entry is returned alone, whatever its IsSelected flag says;
                // otherwise a new list is built of every item whose IsSelected is true.
                return OneCheckedEntry != null ? new List<SwipeTierModelBase> { OneCheckedEntry } : this.Where(i => i.IsSelected).ToList();
            }
        }

        public TierModelBaseCollection(ILoggerService logger)
        {
            Logger = logger;
            Map = new Dictionary<string, SwipeTierModelBase>();
        }

        /// <summary>
        /// A null filter keeps every item, and the processor runs only on kept items. Items go in
        /// through the new collection's own Add, so its Map is built as well.
        /// </summary>
        public TierModelBaseCollection BuildCollection(TierModelBaseFilter filter = null, TierModelBaseProcessor processor = null)
        {
            var tmbColl = new TierModelBaseCollection(Logger);

            this.ForEach(tmb =>
            {
                if (filter == null || filter(tmb))
                {
                    if (processor != null)
                    {
                        processor(tmb);
                    }
                    tmbColl.Add(tmb);
                }
            });

            return tmbColl;
        }

        public new void Add(SwipeTierModelBase tmb)
        {
            base.Add(tmb);
            if (Map.ContainsKey(tmb.TierId))
            {
                Logger.Warning("Duplicate tier ID '{0}' for {1}", tmb.TierId, tmb.GetType().Name);
            }
            Map[tmb.TierId] = tmb;
        }

        public override void AddRange(IEnumerable<SwipeTierModelBase> list, bool sort = false)
        {
            // The Map is filled before the base call, so duplicates inside the incoming list
            // itself are also warned about.
            list.ForEach(tmb =>
            {
                if (Map.ContainsKey(tmb.TierId))
                {
                    Logger.Warning("Duplicate tier ID '{0}' for {1}", tmb.TierId, tmb.GetType().Name);
                }
                Map[tmb.TierId] = tmb;
            });
            base.AddRange(list, sort);
        }

        public new void Clear()
        {
            base.Clear();
            Map.Clear();
        }

        public SwipeTierModelBase GetById(string tierId)
        {
            SwipeTierModelBase tmb = null;
            // Dictionary lookup throws on a null tierId rather than returning null.
            if (Map.TryGetValue(tierId, out tmb))
            {
                return tmb;
            }
            return null;
        }

        public TierModelBaseCollection FilterOnMainText(string filterText)
        {
            // Both sides are trimmed and uppercased, so this is a case-insensitive prefix match: "
            // ab" matches "Abc ". An empty filter matches every item.
            filterText = filterText.Trim().ToUpper();
            return BuildCollection(tmb => tmb.MainText.Trim().ToUpper().StartsWith(filterText));
        }

        public void ClearOneCheckedEntry()
        {
            OneCheckedEntry = null;
        }

        public void SetOneCheckedEntry(int indx)
        {
            SwipeTierModelBase oneTmb = null;
            // The index is clamped: with Count 3, indx 7 becomes 2. A negative index or an empty
            // collection passes null, which clears the flags.
            if (Count > 0)
            {
                if (indx >= Count)
                {
                    indx = Count - 1;
                }
                if (indx >= 0)
                {
                    oneTmb = this.ElementAt(indx);
                }
            }
            SetOneCheckedEntry(oneTmb);
        }

        public void SetOneCheckedEntry(string tierId)
        {
            SetOneCheckedEntry(GetById(tierId));
        }

        public void SetOneCheckedEntry(SwipeTierModelBase tmb)
        {
            if (tmb != null)
            {
                if (OneCheckedEntry != tmb)
                {
                    // On the first switch to single mode, all multi-select flags are cleared; when
                    // one single entry replaces another, only the old entry's flag is reset.
                    if (OneCheckedEntry == null)
                    {
                        ClearCheckedItems();
                    }
                    else
                    {
                        OneCheckedEntry.IsSelected = false;
                    }
                    OneCheckedEntry = tmb;
                }
            }
            else
            {
                // A null argument clears IsSelected flags but leaves OneCheckedEntry as it was.
                ClearCheckedItems();
            }
        }

        public void ClearCheckedItems()
        {
            foreach (var itm in this)
            {
                if (itm.IsSelected)
                {
                    itm.IsSelected = false;
                    // The change is raised by hand so bound views update their selection state.
                    itm.OnPropertyChanged("IsSelected");
                }
            }
        }

        public void AddCollectionChangedEventHandler(System.Collections.Specialized.NotifyCollectionChangedEventHandler handler)
        {
            this.CollectionChanged += handler;
        }

        public void RemoveCollectionChangedEventHandler(System.Collections.Specialized.NotifyCollectionChangedEventHandler handler)
        {
            this.CollectionChanged -= handler;
        }
    }
}
