/*
 * Lets the user pick a reason for closing or adjusting a set of items, applies it, and then moves
 * to the right page. Reasons chooses the reason list from CloseItems, the selected or common
 * purpose, and the stop type. AcceptReason narrows Items by the purpose filter. For close-like
 * categories it runs ItemAdjustUtil on a worker task; for Adjust it applies AdjustedValue. It then
 * queues GoToNextPage on the main thread. The purpose filter has an order of calls:
 * InitializePurposeFilter creates ItemFilterHelper, and UpdateMaps reads it to fill
 * PurposeCountMap, which PurposeCount needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.UnityExt;

using Unity;

using Xamarin.Forms;

using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.ViewModels;
using Ralbebex.Mobile.Routing.Model.Actions;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Ui.Filters;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Ui.Views.Xaml;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class AdjustItemReasonViewModel : ReasonSelectViewModel
    {
        /// <summary>
        /// Most members index Items[0] and take its stop and purpose as representative of the whole
        /// set, so they need a non-empty list.
        /// </summary>
        public List<Item> Items;

        /// <summary>
        /// Backing field for the ItemFilterLabelBuilder property, created on first read.
        /// </summary>
        private ItemFilterLabelBuilder _labelBuilder;

        /// <summary>
        /// True selects the close, reconcile or job-close reason lists; false selects adjust
        /// reasons keyed by the first item's purpose.
        /// </summary>
        public bool CloseItems { get; set; }
        /// <summary>
        /// When the purpose filter is hidden, this switches close mode to job-close reasons. After
        /// acceptance it also completes a depot or reconcile stop that has nothing pending.
        /// </summary>
        public bool CompleteStop { get; set; }
        public override bool DispositionEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Set by AcceptReason when the selected purpose covers only part of the pending items.
        /// GoToNextPage then stays put, and AcceptReason returns false.
        /// </summary>
        public bool StayOnPage { get; set; }

        /// <summary>
        /// Optional callback, invoked first thing in GoToNextPage before any navigation.
        /// </summary>
        public Action RefreshPage { get; set; }

        /// <summary>
        /// Needs at least two items, since with one item there is nothing to split by purpose.
        /// </summary>
        public bool ShowPurposeFilter
        {
            get { return Config.CloseByPurposeEnabled && CloseItems && Items.Count > 1; }
        }

        public override List<SyncResponseReason> Reasons
        {
            get
            {
                var reasonUtil = new ReasonUtil(Config);

                if (CloseItems)
                {
                    string commonPurposeId = null;
                    // An explicit purpose wins only while the filter is shown and is not the
                    // all-purposes option; otherwise the purpose common to all Items is used, so a
                    // stale selection is ignored once the filter is hidden.
                    if (SelectedPurposeId != null && ShowPurposeFilter && !SelectedPurposeId.Equals(ItemFilter.ALL_PURPOSES))
                    {
                        commonPurposeId = SelectedPurposeId;
                    }
                    else
                    {
                        commonPurposeId = ItemUtil.GetCommonPurposeId(Items);
                    }

                    // Depot stops ignore CompleteStop and the purpose rules: a final depot gets
                    // reconcile reasons, and any other depot gets arrival-reconcile reasons.
                    if (Items[0].ParentStop.IsDepot)
                    {
                        if (Items[0].ParentStop.StopType == StopTypes.FINALDEPOT)
                            return reasonUtil.GetItemReconcileReasons(commonPurposeId);
                        return reasonUtil.GetItemArrivalReconcileReasons(commonPurposeId);
                    }

                    // Example: CompleteStop true with a single item makes ShowPurposeFilter false,
                    // so job-close reasons are returned even when the item has a specific purpose.
                    if (commonPurposeId == PurposeMap.EmptyJobPurposeId || (CompleteStop && !ShowPurposeFilter))
                        return reasonUtil.GetJobCloseReasons();
                    return reasonUtil.GetItemCloseReasons(commonPurposeId);
                }

                // Adjust mode uses only the first item's purpose.
                return reasonUtil.GetItemAdjustReasons(Items[0].PurposeId);
            }
        }

        /// <summary>
        /// Returns whether the caller may leave the page; an empty or null Items returns true
        /// without touching anything.
        /// </summary>
        public async override Task<bool> AcceptReason(SyncResponseReason reason, SyncResponseDisposition disp)
        {
            if (Items == null || !Items.Any())
                return true;

            StayOnPage = false;
            List<Item> filteredItems = null;
            if (ShowPurposeFilter)
            {
                // Only pending items are filtered. Example: with 5 pending items of which 3 match
                // the purpose, 3 are closed and StayOnPage becomes true, so the other 2 can be
                // handled in another pass. Without the filter, every item in Items is passed on,
                // pending or not.
                var pendingItems = Items.FindAll(i => i.Status.IsPending());
                if (SelectedPurposeId.Equals(ItemFilter.ALL_PURPOSES))
                    filteredItems = pendingItems;
                else
                {
                    filteredItems = pendingItems.FindAll(i => i.PurposeId.Equals(SelectedPurposeId));
                    StayOnPage = filteredItems.Count < pendingItems.Count;
                }
            }
            else
                filteredItems = Items;

            // shouldn't ever happen
            if (filteredItems == null || !filteredItems.Any())
                return !StayOnPage;

            // BuildUp injects the container's dependencies into the utility that carries the
            // reason, note and disposition.
            var itemAdjustUtil = Container.BuildUp(new ItemAdjustUtil(reason, ReasonNote, disp));

            // Category ids that fail to parse become Unknown and match no case. The note is still
            // cleared and navigation still runs.
            switch (EnumUtil.Parse(reason.ReasonCategoryId, ReasonCategory.Unknown))
            {
                case ReasonCategory.Close:
                case ReasonCategory.Reconcile:
                case ReasonCategory.JobClose:
                case ReasonCategory.ArrivalReconcile:
                    // The busy indicator is shown only if the current page is an MlxViewBase.
                    // CloseItems runs through Task.Run so the UI thread can draw the indicator
                    // meanwhile.
                    var navPage = Navigation.GetCurrentPage();
                    var mlxViewModel = (navPage as MlxViewBase)?.MlxViewModel;
                    mlxViewModel?.SetBusy(true);
                    await Task.Run(() => itemAdjustUtil.CloseItems(filteredItems, false));
                    mlxViewModel?.SetBusy(false);
                    break;
                case ReasonCategory.Adjust:
                    // Adjust applies AdjustedValue to the first filtered item only.
                    itemAdjustUtil.AdjustItem(filteredItems[0], AdjustedValue);
                    break;
            }

            ReasonNote = string.Empty;

            // delay may no longer be necessary, however, remove with caution
            Device.BeginInvokeOnMainThread(async () => {
                // The next page is decided from the first filtered item's stop, after this method
                // has already returned its result.
                await GoToNextPage(filteredItems[0].ParentStop);
            });

            return !StayOnPage;
        }

        protected async Task GoToNextPage(Stop stop)
        {
            // Copying the delegate first means a reassignment between the null check and the call
            // cannot change which callback runs.
            var refreshPage = RefreshPage;
            if (refreshPage != null) refreshPage();

            // If items or pallets are still pending, the page returns to the item page unless
            // StayOnPage is set. If nothing is pending at a stop that is neither a depot nor a
            // reconcile stop, no navigation happens.
            if (stop.HasPendingItems || stop.HasPendingPallets)
            {
                if (!StayOnPage)
                {
                    GoBackToItemPage();
                }
            }
            else if (stop.IsDepot || stop.IsReconcileStop)
            {
                if (CompleteStop)
                {
                    // The stop is completed first, and the callback then decides where to go. In
                    // 2020 mode, a final-depot reconcile stop whose trip has every stop completed
                    // tries to end the trip; every other case returns to the stop list.
                    var stopUtil = Resolver.Resolve<StopUtil>();
                    await stopUtil.SetComplete(stop, () =>
                    {
                        if (Config.Is2020Mode && stop.IsFinalDepot && stop.IsReconcileStop && stop.ParentTrip.HasAllStopsCompleted)
                            stopUtil.TryEndTrip(stop, 1);
                        else
                            Navigation.ReturnToPage<StopListPage>();
                    });
                }
                else
                {
                    GoBackToItemPage();
                }
            }
        }

        protected void GoBackToItemPage()
        {          
            // Order matters: an ItemListReviewPage anywhere in the stack is preferred, then
            // ItemCountView, and ItemListPage is the fallback.
            if(Navigation.NavigationStack.Any(p => p is ItemListReviewPage))
            {
                Navigation.ReturnToPage<ItemListReviewPage>(true);
            }
            else if (Navigation.NavigationStack.Any(p => p is ItemCountView))
            {
                Navigation.ReturnToPage<ItemCountView>(true);
            }
            else
            {
                Navigation.ReturnToPage<ItemListPage>(true);
            }                        
        }

        public int AdjustedValue { get; set; }

        public AdjustItemFilterHelper ItemFilterHelper { get; set; }

        public ItemFilterLabelBuilder ItemFilterLabelBuilder
        {
            get
            {
                // Built once per view model, with container dependencies injected through BuildUp.
                if (_labelBuilder == null)
                    _labelBuilder = Container.BuildUp(new ItemFilterLabelBuilder());

                return _labelBuilder;
            }
        }

        public string PurposeLabel
        {
            get
            {
                return GetPurposeLabel(SelectedPurposeId);
            }
        }

        public string PurposeCount
        {
            get
            {
                return GetPurposeOptionCount(SelectedPurposeId);
            }
        }

        /// <summary>
        /// Null until UpdateMaps runs, and PurposeCount reads it through GetPurposeOptionCount.
        /// </summary>
        protected CriteriaMap<string> PurposeCountMap { get; set; }


        /// <summary>
        /// Holds either a purpose id or ItemFilter.ALL_PURPOSES; Reasons and AcceptReason both read
        /// it.
        /// </summary>
        public string SelectedPurposeId { get; set; }

        public List<string> PurposeOptions
        {
            get
            {
                // Recomputed from Items on every read.
                return ItemUtil.GetPurposeIdsForPendingItems(Items);
            }
        }
        
        public string GetPurposeLabel(string purposeId)
        {
            return ItemFilterLabelBuilder.GetPurposeLabel(purposeId, true);
        }

        public string GetPurposeOptionCount(string opt)
        {
            return PurposeCountMap.GetSumAsStr(opt);
        }

        /// <summary>
        /// Counts must be rebuilt before the label and count bindings are notified, and UpdateMaps
        /// needs ItemFilterHelper to be set.
        /// </summary>
        public virtual void OnPropertiesChanged()
        {
            UpdateMaps();
            OnPropertyChanged("PurposeLabel");
            OnPropertyChanged("PurposeCount");
        }

        /// <summary>
        /// Does nothing unless the filter is shown. It preselects the first pending purpose so the
        /// page opens on a purpose that has items.
        /// </summary>
        public void InitializePurposeFilter()
        {
            if (ShowPurposeFilter && Items.Any())
            {
                // The filter owner comes from the first item: its pallet or its stop.
                var filter = ItemFilterManager.GetFilter(GetItemOwner(Items[0]), true);

                // note: we cannot rely on the common approach within the filtering system to 
                //       preselect the "first" purpose in the list as that one could have a 
                //       selected count of 0, which will not work for this scenario
                ItemFilterHelper = new AdjustItemFilterHelper(filter.Owner);
                ItemFilterHelper.LoadData(Items);
                var purposeIds = ItemUtil.GetPurposeIdsForPendingItems(Items);
                if (purposeIds != null && purposeIds.Any())
                {
                    // there does not appear to be a need to sort the items, as they
                    // are already returned from above in a logical order, which is
                    // what the Standard page relies on
                    SelectedPurposeId = purposeIds[0];
                    OnPropertiesChanged();
                }
            }
        }

        /// <summary>
        /// Example: an item with a PalletId whose pallet the trip reports as broken resolves to its
        /// stop. An intact pallet resolves to the pallet object.
        /// </summary>
        protected object GetItemOwner(Item item)
        {
            var pltId = item.PalletId;
            if (pltId != null)
            {
                var trip = item.ParentStop?.ParentTrip;
                if (trip != null && !trip.PalletIsBroken(pltId))
                    return trip.GetPallet(pltId);
            }
            return item.ParentStop;
        }

        protected void UpdateMaps()
        {
            // Counts pending items per purpose across all items.
            PurposeCountMap = ItemFilterHelper.GetPurposeCountMap(RoutingStatus.PENDING, ItemFilter.ALL_ITEMS);
        }
    }
}
