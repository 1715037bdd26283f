using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Xamarin.Forms;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.ViewModels;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Ui.Helpers
{
    /// <summary>
    /// Keeps two lists: the unfiltered items filled by Loader or Add/AddRange, and the filtered
    /// view rebuilt lazily from them whenever FilteredItems is read after Reset.
    /// </summary>
    public class TierModelCollectionManager
    {
        public string OwnerInfo { get; set; } = "";
        private readonly object itemLock = new object(); // Used only when adding/removing or when you need to iterate _items

        public delegate void TierModelBaseLoader(TierModelCollectionManager tmcMgr);

        public delegate bool TierModelBaseFilter(SwipeTierModelBase tmb);

        public delegate void TierModelBasePostFilterRestrictions(TierModelBaseCollection filteredItems);

        //Used when we need to see the unfiltered list
        protected TierModelBaseCollection _unfilteredItems;

        /// <summary>
        /// List of filtered items.
        /// </summary>
        protected TierModelBaseCollection _items;

        /// <summary>
        /// A loader that will be called to load the original list of items that will be filtered.
        /// </summary>
        public TierModelBaseLoader Loader { get; set; }

        /// <summary>
        /// A filter for removing items from the list
        /// </summary>
        public TierModelBaseFilter Filter { get; set; }

        /// <summary>
        /// Filter after Loader is done and before FindCounts is done
        /// </summary>
        public TierModelBasePostFilterRestrictions PostFilterAction {get;set;}

        /// <summary>
        /// The text that's used to reduce the list of results (e.g. the text entered by the user)
        /// </summary>
        private string _filterText;
        public string FilterText
        {
            get => _filterText;
            set
            {
                _filterText = value;
                // Upper-casing once here lets CheckFilter compare against a cached value; a null
                // FilterText stays null and then matches every item.
                _filterTextUpperCase = value == null ? value : value.ToUpper();
                // Setting the text only marks the filtered list dirty and raises
                // OnFilteredListUpdate; the rebuild waits for the next FilteredItems read.
                Reset();
            }
        }

        /// <summary>
        /// Used to cache the FilterText to UpperCase (which happens in the loop)
        /// This is faster than checking the ToUpper on each iteration of every item
        /// in the list of items.
        /// </summary>
        private string _filterTextUpperCase;

        /// <summary>
        /// The uppercompare version of the FilterText
        /// </summary>
        public string FilterTextUpperCase => _filterTextUpperCase;

        /// <summary>
        /// A callback that is set when FilterText is set.  If this callback is
        /// set the owning class won't have to constantly do null checks (e.g.
        /// as it would of if we stuck with C# event.)  It also allows us to have
        /// code-completion when accessing these members, which we would not of
        /// had if we had used extensions. 
        /// </summary>
        public Action OnFilteredListUpdate { get; set; }

        protected ILoggerService Logger { get; set; }

        /// <summary>
        /// Starts true so the first read of FilteredItems builds the list.
        /// </summary>
        protected bool rebuild = true;

        protected object filterLock = new object();

        /// <summary>
        /// Constructor for the TierModelCollectionManager class.
        /// </summary>
        public TierModelCollectionManager(ILoggerService logger)
        {
            Logger = logger;
            _unfilteredItems = new TierModelBaseCollection(logger);
            _items = new TierModelBaseCollection(logger);
        }

        /// <summary>
        /// Adds an item to the collection.
        /// </summary>
        /// <param name="tmb"></param>
        public void Add(SwipeTierModelBase tmb)
        {
            Action add = () => { _unfilteredItems.Add(tmb); };

            // On one platform the add runs inline; on the other it is queued to the main thread,
            // so the item may not be in the list yet when this returns.
            ExtDevice.OnPlatform(add, () => { Device.BeginInvokeOnMainThread(add); });
        }

        /// <summary>
        /// Adds a range of items to the collection.
        /// </summary>
        /// <param name="tmbList"></param>
        /// <param name="reset"></param>
        public void AddRange(System.Collections.Generic.IEnumerable<SwipeTierModelBase> tmbList, bool reset = false)
        {
            TaskCompletionSource<Object> tcs = new TaskCompletionSource<Object>();

            Action add = () =>
            {
                Logger.Warning($"AddRange action {OwnerInfo}"); //NOSONAR - no need to translate
                if (reset)
                {
                    _unfilteredItems.Clear();
                }
                _unfilteredItems.AddRange(tmbList);
                tcs.SetResult(null);
            };

            ExtDevice.OnPlatform(add, () =>
            {
                // Managed thread 1 is treated as the main thread; running inline there avoids
                // posting to the main thread and then blocking it in Wait below, which would never
                // complete.
                if (System.Environment.CurrentManagedThreadId == 1)
                {
                    add();
                }
                else
                {
                    Device.BeginInvokeOnMainThread(add);
                }

            });
            // Blocks the caller until the add has run, so callers see the new items on return.
            tcs.Task.Wait();
        }

        /// <summary>
        /// Returns if the collection contains the <paramref name="tierId"/> specified.
        /// </summary>
        /// <param name="tierId">The id of the collection to search.</param>
        /// <returns>True indicates we found the key.  False otherwise.</returns>
        public bool Contains(string tierId)
        {
            return GetById(tierId) != null;
        }

        /// <summary>
        /// Allows us to get an item from the dictionary using the key.
        /// </summary>
        /// <param name="tierId">The key we want to set.</param>
        /// <returns>The value that corresponds to this key.</returns>
        public SwipeTierModelBase GetById(string tierId)
        {
            return _unfilteredItems.GetById(tierId);
        }

        /// <summary>
        /// Resets the collection to the unfiltered list.
        /// It also ensures the list is rebuilt the next time it is accessed.
        /// </summary>
        /// <param name="reloadUnfilteredItems"></param>
        public void Reset(bool reloadUnfilteredItems = false)
        {
            lock (filterLock)
            {
                this.rebuild = true;
                if (reloadUnfilteredItems)
                {
                    _unfilteredItems.Clear();
                    // Loader must be set before a reload is requested; it is called with this
                    // manager and is expected to refill the unfiltered list.
                    Loader(this);
                }
                OnFilteredListUpdate?.Invoke();
            }
        }

        /// <summary>
        /// Represents the complete collection of TierModel's.
        /// </summary>
        public TierModelBaseCollection UnfilteredItems
        {
            get
            {
                return _unfilteredItems;
            }
        }

        /// <summary>
        /// A list of the current items after being filtered by *FilterText)
        /// </summary>
        public TierModelBaseCollection FilteredItems
        {
            get
            {
                lock (filterLock)
                {
                    if (rebuild)
                    {
                        // Cleared before building so a throw in BuildFilteredItems does not retry
                        // on every read.
                        rebuild = false;
                        BuildFilteredItems();
                    }
                    return _items;
                }
            } 
        }

        /// <summary>
        /// A quick way to select an item/list of items using LINQ.
        /// e.g. FilteredItemsCount.Select(tmb => tmb as ItemTierModel).Select(itModel => 
        /// itModel.Item.ItemKey.Equals("Foo"))
        /// </summary>
        /// <param name="itemMatcher"></param>
        /// <returns></returns>
        public delegate bool ItemMatcherDelegate(ItemTierModel itModel);
        public List<Item> SelectUnfilteredItems(ItemMatcherDelegate itemMatcher)
        {
            var itemsList = new List<Item>();
            
            foreach (var tMBase in UnfilteredItems)
            {
                // Assumes every unfiltered entry is an ItemTierModel; any other type reaches
                // itemMatcher as null, and a match then dereferences null.
                var itemModel = tMBase as ItemTierModel;

                if(itemMatcher(itemModel))
                {
                    itemsList.Add(itemModel.Item);
                }
            }

            return itemsList;
        }


        private void BuildFilteredItems()
        {
            lock (itemLock)
            {
                _items.Clear(); //Ensures we don't stack. (from a previous filter)

                var config = Resolver.Resolve<IConfiguration>();

                // Only the stop list with a configured stops-ahead count takes this path, chosen
                // by comparing OwnerInfo to the view model's class name.
                if (config.NumberOfStopsAhead != 0 &&
                    OwnerInfo == nameof(StopListViewModel))
                {
                    //Need to fill the search results first to make sure 
                    //the first X stops ahead don't filter out all results
                    //but keep in mind that they are part of search results
                    //(though not displayed) to make Find All logic happy
                    _items.AddRange(_unfilteredItems.Where(i => CheckFilter(i, false)));
                    // PostFilterAction sees the list filtered by the owner's Filter only, before
                    // the find text is applied.
                    PostFilterAction?.Invoke(_items);
                    // The find text is applied last, after PostFilterAction has trimmed the list.
                    _items.Remove(_items.Where(i => !CheckFilter(i, true)).ToList());
                    return;
                }

                _items.AddRange(_unfilteredItems.Where(i => CheckFilter(i))); //Build the list based on the filter
            }
        }

        /// <summary>
        /// Re-checks filter against all _items to remove those that no longer meet filter criteria
        /// This function is expected to be fast since it simply checks the list of unfiltered items.
        /// </summary>
        public void ReapplyFilter()
        {
            var itemsToRemove = new List<SwipeTierModelBase>();

            lock (itemLock)
            {
                // Iterates _items under itemLock, as BuildFilteredItems fills it; the removals are
                // collected first so the list is not changed while it is enumerated.
                foreach (var item in _items)
                {
                    if (!CheckFilter(item))
                    {
                        itemsToRemove.Add(item);
                    }
                }

                _items.Remove(itemsToRemove);
                PostFilterAction?.Invoke(_items);
            }
        }

        /// <summary>
        /// Used heavily by both FindCounts and BuildFilteredItems, hopefully
        /// this will speed things up and make it so we aren't using LINQ as
        /// much.
        /// </summary>
        /// <param name="tmb">the item that we want to check.</param>
        /// <param name="matchFindCriteria"></param>
        /// <returns>true indicates the itemsPassed the filter</returns>
        public bool CheckFilter(SwipeTierModelBase tmb, bool matchFindCriteria = true)
        {
            // A null Filter lets every item through.
            if ((Filter == null || Filter(tmb))) //Optionally the owner of the list might have their own filter: i.e. Show Today's Orders
            {
                if (matchFindCriteria)
                {
                    if (string.IsNullOrEmpty(FilterTextUpperCase) ||
                        tmb.MatchesFindCriteria(FilterTextUpperCase)) //if equal the user didn't filter the list much
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            return false;
        }
    }
}
