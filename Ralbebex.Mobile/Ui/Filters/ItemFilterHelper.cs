/*
 * Builds the option lists and per-option counts for the item filter menu by loading items into the
 * three-level counter of FilterMenuHelper, keyed by routing status, pallet id and purpose or
 * purpose category. LoadData clears the counts and passes each eligible item to ProcessItem, which
 * uses pallet ownership to decide which items count. AddItem then checks authorization against the
 * attached ItemFilter, records pallet and purpose ids for the option lists and adds the item's key
 * triple. The count maps and GetNextPurposeBySequence read that loaded state, and
 * AdjustItemFilterHelper loads plain item lists without an ItemFilter or category grouping.
 */
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using System.Collections.Generic;
using System.Linq;

namespace Ralbebex.Mobile.Ui.Filters
{
    public class ItemFilterHelper : FilterMenuHelper<RoutingStatus, string, string>, StatusFilterDataProvider
    {
        public static string NO_PALLET = "0";

        /// <summary>
        /// One instance is reused for every item: SetItem overwrites it, and Add copies its keys
        /// through Instance only when a new triple is stored.
        /// </summary>
        public class ItemCriteriaWrapper : ICriteria
        {
            public ItemCriteriaWrapper SetItem(Item item, bool purposeFilterByCategory)
            {
                this.Item = item;
                // Key2 is computed once here from the category setting passed in; a null category
                // or purpose becomes NO_PURPOSE_ID.
                Key2 = purposeFilterByCategory ? PurposeMap.GetCategoryId(item.PurposeId) : item.PurposeId;
                Key2 = Key2 ?? ItemFilter.NO_PURPOSE_ID;
                return this;
            }
            public Item Item { get; set; }
            public object Key0 => Item.Status;
            /// <summary>
            /// Items without a pallet are grouped under NO_PALLET.
            /// </summary>
            public object Key1 => Item.PalletId ?? NO_PALLET;
            public object Key2 { get; private set; }
            public ICriteria Instance() { return new Criteria { Key0 = Key0, Key1 = Key1, Key2 = Key2 }; }
        }

        private IRoute _route;
        /// <summary>
        /// The route is resolved on first use and then cached.
        /// </summary>
        public IRoute Route => _route ?? (_route = Resolver.Resolve<IRoute>());

        protected HashSet<string> palletIds = new HashSet<string>();
        protected HashSet<string> purposeIds = new HashSet<string>();
        protected ItemCriteriaWrapper wrapper = new ItemCriteriaWrapper();

        public bool HasPallets { get; set; }

        protected string OwnerPalletId { get; set; }

        public bool IsPalletFilter => OwnerPalletId != null;

        /// <summary>
        /// More than one option means there is at least one pallet id besides the ALL_ITEMS entry;
        /// a helper scoped to one pallet never offers this filter.
        /// </summary>
        public bool UseItemFilter => !IsPalletFilter && GetItemOptions().Count > 1;

        protected ItemFilter ItemFilter { get; set; }

        public ItemFilterHelper(ItemFilter itemFilter) : this()
        {
            ItemFilter = itemFilter;
            CheckForPalletOwner(ItemFilter.Owner);
        }

        protected void CheckForPalletOwner(object filterOwner)
        {
            if (filterOwner is Pallet pallet)
            {
                OwnerPalletId = pallet.PalletId;
            }
        }

        /// <summary>
        /// Read from configuration once when each helper is created; AdjustItemFilterHelper
        /// overrides it to false.
        /// </summary>
        public virtual bool PurposeFilterByCategory { get; } = Resolver.Resolve<IConfiguration>().PurposeFilterByCategory;

        /// <summary>
        /// Sets the "all" keys, so a selection equal to one of the ItemFilter markers lifts the
        /// restriction at its level and names that level's total.
        /// </summary>
        public ItemFilterHelper() : base()
        {
            Key0All = ItemFilter.ALL_STATUSES;
            Key1All = ItemFilter.ALL_ITEMS;
            Key2All = ItemFilter.ALL_PURPOSES;
        }

        public void LoadData(TierModelBaseCollection unfilteredItems, bool pendingOnly = false)
        {
            LoadData(unfilteredItems?.AsEnumerable(), pendingOnly);
        }

        public void LoadData(IEnumerable<SwipeTierModelBase> unfilteredItems, bool pendingOnly)
        {
            Clear();

            // Only ItemTierModel entries count and hidden items are skipped; pendingOnly further
            // limits counting to pending statuses. A null collection leaves the counts empty.
            unfilteredItems?.ForEach(tmb =>
            {
                if (tmb is ItemTierModel itemModel && !itemModel.Item.IsHidden)
                {
                    if (!pendingOnly || itemModel.Item.Status.IsPending())
                    {
                        ProcessItem(itemModel.Item);
                    }
                }
            });
        }

        protected void ProcessItem(Item item)
        {
            // When the owner is a pallet, only that pallet's items count. Otherwise an item on a
            // pallet counts only when its pallet is found on the serviced trip and is broken, and
            // an item without a pallet always counts.
            if (OwnerPalletId != null)
            {
                if (OwnerPalletId == item.PalletId)
                {
                    AddItem(item);
                }
            }
            else if (item.PalletId != null)
            {
                var pallet = Route.ServicedTrip.GetPallet(item.PalletId);
                if (pallet?.IsBroken ?? false)
                {
                    AddItem(item);
                }
            }
            else
            {
                AddItem(item);
            }
        }

        protected void AddItem(Item item)
        {
            // When no ItemFilter is attached, every item passes authorization.
            if (ItemFilter?.MatchAuthorization(item) ?? true)
            {

                if (!string.IsNullOrEmpty(item.PalletId))
                {
                    palletIds.Add(item.PalletId);
                    HasPallets = true;
                }
                else if (item is PalletSurrogate) // pallet surrogates can have empty ids
                {
                    HasPallets = true;
                }

                if (PurposeFilterByCategory)
                {
                    // Purpose options use the same key form as Key2, so the option ids match the
                    // count map keys.
                    purposeIds.Add(PurposeMap.GetCategoryId(item.PurposeId) ?? ItemFilter.NO_PURPOSE_ID);
                }
                else
                {
                    purposeIds.Add(item.PurposeId ?? ItemFilter.NO_PURPOSE_ID);
                }

                Add(wrapper.SetItem(item, PurposeFilterByCategory));
            }
        }

        /// <summary>
        /// ALL_ITEMS is added last, after the pallet ids in set order.
        /// </summary>
        public List<string> GetItemOptions()
        {
            var items = palletIds.ToList();
            items.Add(ItemFilter.ALL_ITEMS);
            return items;
        }

        public List<string> GetPurposeOptions()
        {
            var items = purposeIds.ToList();
            items.Add(ItemFilter.ALL_PURPOSES);
            return items;
        }

        /// <summary>
        /// Returns "0" for a status with no loaded items.
        /// </summary>
        public string GetStatusOptionCount(RoutingStatus status)
        {
            return GetStatusCountMap().GetSumAsStr(status);
        }

        /// <summary>
        /// A fixed list that does not depend on the loaded items, with ALL_STATUSES first.
        /// </summary>
        public List<RoutingStatus> GetStatusOptions()
        {
            var statuses = new List<RoutingStatus>();
            statuses.Add(ItemFilter.ALL_STATUSES);
            statuses.Add(RoutingStatus.PENDING);
            statuses.Add(RoutingStatus.COMPLETE);
            statuses.Add(RoutingStatus.ManuallyModified);
            return statuses;
        }

        public CriteriaMap<RoutingStatus> GetStatusCountMap()
        {
            return GetLevel0Map();
        }

        public CriteriaMap<string> GetPalletCountMap(RoutingStatus status)
        {
            return GetLevel1Map(status);
        }

        /// <summary>
        /// A status equal to ALL_STATUSES lifts the status restriction; ALL_ITEMS does the same for
        /// the pallet.
        /// </summary>
        public CriteriaMap<string> GetPurposeCountMap(RoutingStatus status, string palletId)
        {
            palletId = palletId ?? ItemFilter.ALL_ITEMS; //show all as "Total" when filtered by status, rather than null.
            return GetLevel2Map(status, palletId);
        }

        /// <summary>
        /// Keeps currentPurposeId when it is among the loaded purposeIds. Otherwise it returns the
        /// loaded purpose with the lowest ServiceSequence, the first in set order winning ties, or
        /// ALL_PURPOSES when none is loaded. Example: with A (sequence 3) and B (sequence 1)
        /// loaded, current C gives B and current A gives A.
        /// </summary>
        public string GetNextPurposeBySequence(string currentPurposeId)
        {
            // Default to showing All purposes for this pallet
            var nextPurposeId = ItemFilter.ALL_PURPOSES;
            if (palletIds != null)
            {
                // Check if current selection is valid for this item filter
                var minSequence = int.MaxValue;
                foreach (var purposeId in purposeIds)
                {
                    if (purposeId == currentPurposeId)
                    {
                        // current selection might be "ALL_PURPOSES" or a valid purpose id.
                        nextPurposeId = currentPurposeId;
                        break;
                    }
                    else
                    {
                        var sequence = GetSequence(purposeId);
                        if (sequence < minSequence)
                        {
                            minSequence = sequence;
                            nextPurposeId = purposeId;
                        }
                    }
                }
            }
            return nextPurposeId;
        }

        public int GetSequence(string purposeId)
        {
            // In category mode the loaded ids are category ids, so the sequence comes from the
            // category rather than the purpose.
            if (PurposeFilterByCategory)
                return PurposeMap.GetCategoryByCatId(purposeId).ServiceSequence;
            return PurposeMap.GetById(purposeId).ServiceSequence;
        }
    }

    public class AdjustItemFilterHelper : ItemFilterHelper
    {
        /// <summary>
        /// Uses the parameterless base constructor, so no ItemFilter is attached and only a Pallet
        /// owner narrows which items are loaded.
        /// </summary>
        public AdjustItemFilterHelper(object filterOwner = null) : base()
        {
            CheckForPalletOwner(filterOwner);
        }

        public void LoadData(List<Item> unfilteredModelItems)
        {
            Clear();

            // Unlike the tier-model overload, this does not skip hidden or non-pending items; only
            // ProcessItem's pallet rules apply.
            unfilteredModelItems?.ForEach(item => ProcessItem(item));
        }

        public override bool PurposeFilterByCategory => false;
    }
}
