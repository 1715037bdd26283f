/*
 * Matches scanned barcodes against the stop's unfiltered item rows and sends each hit to one
 * action: the partial-item split page, a pallet prompt, a customer or GTIN warning, or marking the
 * row scanned and touching it. Operations requested from elsewhere are posted as a single pending
 * DelayedItemOp. ProcessDelayedItemOperation runs that operation later, after first beginning the
 * parent job when the driver setup requires it. When a reset leaves the filtered list empty, the
 * purpose filter may be switched automatically and the driver is told through a dialog. The other
 * members remove items, change the filter so a hidden pending item comes into view, and leave the
 * page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralbebex.Mobile.Ui.Models;
using GARVEVEX.Foundation.Core.Extensions;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Ui.Views.Xaml;
using Ralbebex.Mobile.Core.Constants;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Ui.Util;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Filters;
using Ralbebex.Mobile.UiControls.Enums;
using Ralbebex.Mobile.Ui.Enums;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Core;
using System.Text.RegularExpressions;
using Ralbebex.Mobile.Ui.Interfaces;
using GARVEVEX.Foundation.Geolocation.Models;
using Xamarin.Forms;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.UiControls;
using Ralbebex.Mobile.UiControls.Events;
using GARVEVEX.Foundation.Scanning.Models;
using Unity;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public partial class ItemListViewModel : ItemListBaseViewModel, IDelayedItemOpProcessor
    {
        /// <summary>
        /// Read once when the view model is constructed, from the driver options service resolved
        /// through the static resolver; since the field is readonly, later option changes are not
        /// seen by this instance.
        /// </summary>
        readonly bool CanReceive = Resolver.Resolve<Routing.Interfaces.IDriverOptionsService>().GetDriverOptions().CanReceive;

        protected void RemoveItem(Item item)
        {
            // The item is removed from its job's list here, but item.ParentJob is still read in
            // the steps below, so the item must keep its ParentJob reference.
            item.ParentJob.Items.Remove(item);
            this.Routing.RemoveItems(new List<Item> { item });
            // BuildUp injects the container's dependencies into the freshly created helper before
            // AddEmptyItem runs on the now-reduced parent job.
            this.Container.BuildUp(new T2020EmptyJobUtil()).AddEmptyItem(item.ParentJob);
            // true is passed for reloadUnfiltered, which is also the default, before bindings are
            // told that Items changed.
            this.ResetItems(true);
            this.OnPropertyChanged(nameof(this.Items));
        }

        /// <summary>
        /// Raised with the id of the row the page should scroll to; ProcessDelayedSelect raises it
        /// through OnScrollTargetChanged.
        /// </summary>
        public event EventHandler<ClickEventArgs> ScrollTargetChanged;

        protected virtual void OnScrollTargetChanged(ClickEventArgs ea)
        {
            ScrollTargetChanged?.Invoke(this, ea);
        }

        /// <summary>
        /// Holds at most one pending operation: posting again replaces the previous one, and
        /// ProcessDelayedItemOperation clears it after running.
        /// </summary>
        protected DelayedItemOp DelayedItemOp { get; set; }

        /// <summary>
        /// Only stores the operation; nothing runs until ProcessDelayedItemOperation is called.
        /// </summary>
        public void PostDelayedItemOp(DelayedItemOp delayedItemOp)
        {
            DelayedItemOp = delayedItemOp;
        }

        /// <summary>
        /// Declared async void so it can be passed as the done callback of BeginJobIfRequired;
        /// callers get no task to await, so exceptions are caught and logged here. Operations not
        /// listed in the switch do nothing.
        /// </summary>
        protected async void ProcessItemOperation(DelayedItemOp operation)
        {
            try
            {
                switch (operation.Operation)
                {
                    case ItemOperation.Adjust:
                        CloseOrAdjustItem(operation.Item);
                        break;
                    case ItemOperation.Restore:
                        await this.RestoreItem(operation.Item.Id);
                        break;
                    case ItemOperation.Select:
                        ProcessDelayedSelect(operation.Item);
                        break;
                    case ItemOperation.Service:
                        // Completes the item with the second argument true, then resets the list
                        // so the new status shows.
                        await CompleteItem(operation.Item.Id, true);
                        this.ResetItems();
                        break;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "DelayedItemOp exception");
            }
        }

        /// <summary>
        /// Begins the job only when JobUtil says beginning is required, the job is PENDING, it has
        /// no valid begin time and its stop is not a start or final depot. In every other case,
        /// including a null job, done runs at once. When a begin is needed, done and cancel are
        /// handed to JobStatusUtil.SetJobStatus, which decides when they run.
        /// </summary>
        protected async Task BeginJobIfRequired(Job job, Action done, Action cancel = null)
        {
            if (job != null && JobUtil.BeginRequired() && job.Status == RoutingStatus.PENDING
            && !job.BeginTime.IsValidDateTime() && !job.ParentStop.IsStartOrFinalDepot)
            {
                var util = new JobStatusUtil(this.Container);
                await util.SetJobStatus(job, RoutingStatus.BEGIN, done, cancel);
            }
            else
            {
                done?.Invoke();
            }
        }
        public async Task ProcessDelayedItemOperation()
        {
            if (DelayedItemOp != null)
            {
                // The local copy keeps the callback pointing at this operation even after the
                // field is cleared below.
                var operation = DelayedItemOp;
                // operation.Item must be non-null, since its ParentJob is read without a check.
                await BeginJobIfRequired(operation.Item.ParentJob, () => ProcessItemOperation(operation));
                // Cleared after BeginJobIfRequired returns, whether the operation has run, is
                // still waiting on the status change, or was cancelled.
                DelayedItemOp = null;
            }
        }

        /// <summary>
        /// Null items are ignored. Scrolls to the item's own row, or to the pallet surrogate row
        /// with the same PalletId when one exists in the unfiltered list.
        /// </summary>
        void ProcessDelayedSelect(Item item)
        {
            if (item != null)
            {
                try
                {
                    ClickEventArgs args = new ClickEventArgs { Id = item.Id };
                    // ps could be null
                    var ps = GetPalletSurrogate(item.PalletId);
                    if (ps != null)
                    {
                        // select the pallet surrogate if found
                        args.Id = ps.Id;
                    }
                    OnScrollTargetChanged(args);
                }
                catch (Exception e)
                {
                    Logger.Warning(e, "ProcessDelayedSelect exception");
                }
            }
        }

        /// <summary>
        /// Searches the unfiltered rows in order for the first ItemTierModel whose item is a
        /// PalletSurrogate with an equal PalletId; a null id or no match returns null.
        /// </summary>
        private PalletSurrogate GetPalletSurrogate(string palletId)
        {
            if (palletId != null)
            {
                foreach (var item in UnfilteredItems)
                {
                    var itModel = item as ItemTierModel;
                    if (itModel != null && itModel.Item is PalletSurrogate ps && ps.PalletId == palletId)
                    {
                        return ps;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true and opens the split page only when partial checks are allowed and the item
        /// is partial, so the caller can stop its own handling. The flag given to the page is true
        /// when FindPage finds no ItemCountView.
        /// </summary>
        protected bool ProcessPartialItem(Item item, IDelayedItemOpProcessor processor = null)
        {
            if (AllowPartialItemCheck && item.IsPartialItem)
            {
                var itemCountPageFound = Navigation.FindPage<ItemCountView>() != null;
                var partialSplitPage = SplitItemPage.Resolve(Container, item, !itemCountPageFound, this);
                Navigation.LaunchPageOnMainThread(partialSplitPage);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Decides what a scan of an item sitting on a pallet does, checking in order: stop not yet
        /// arrived, item closed, pallet and item both complete with no adjust rights, adjust-only
        /// from the count view, and finally a two-button choice. Each early branch shows its own
        /// dialog and returns.
        /// </summary>
        protected void ProcessItemOnPallet(ItemTierModel itModel, PalletSurrogate ps, Item item, IItemView page)
        {
            bool isClosed = item.Status == RoutingStatus.Closed;
            // Computed before any dialog is built, so the show-pallet callbacks use the visibility
            // at scan time.
            var palletIsVisible = IsVisibleInList(itModel);
            // Before arrival the only offer is to show the pallet in the list; no close or adjust
            // is offered.
            if (item.ParentStop.Status != RoutingStatus.ARRIVE)
            {
                var noStopDialog = new YesNoDialog
                {
                    OnOk = () =>
                    {
                        page.ShowPalletInList(itModel, palletIsVisible);
                    }
                };
                noStopDialog.FormatMessage("PalletItem_ItemOnPallet", item.ItemKey);
                noStopDialog.Show();
                return;
            }

            // A closed item gets no close or adjust: if its pallet row is visible the driver may
            // jump to it, otherwise only a warning is shown.
            if (isClosed)
            {
                if (palletIsVisible)
                {
                    var dialog = new YesNoDialog
                    {
                        OnOk = () =>
                        {
                            page.ScrollToAndSelectItem(itModel, true);
                        }
                    };
                    dialog.FormatMessage("PalletItem_ItemClosedOnVisiblePallet", item.ItemKey);
                    dialog.Show();
                }
                else
                {
                    var warnDialog = new WarningDialog();
                    warnDialog.FormatMessage("PalletItem_ItemClosed", item.ItemKey);
                    warnDialog.Show();
                }
                return;
            }

            // When pallet and item are both complete and the item cannot be adjusted, only an
            // alert is shown.
            if (ps.Status == RoutingStatus.COMPLETE && item.Status == RoutingStatus.COMPLETE && !AllowItemToBeAdjusted(item))
            {
                Alert("PalletItem_ItemComplete", item.ItemKey, null, null, true, false, null);
                return;
            }

            // When adjusting is allowed, the first button and the message use the adjust texts,
            // otherwise the close texts; CloseOrAdjustItem is the action in both cases.
            var closeOnly = AllowItemToBeAdjusted(item);

            // From the count view, the adjust case skips the option dialog and prompts for the
            // adjustment directly.
            if (closeOnly && page is ItemCountView)
            {
                PromptAdjustOnly(item, true);
                return;
            }

            var optionDialog = new OptionDialog()
            {
                Button1Text = closeOnly ? "PalletItem_AdjustButtonLabel" : "PalletItem_CloseButtonLabel",
                Button2Text = "PalletItem_SelectButtonLabel",
                OnButton1 = () => CloseOrAdjustItem(item),
                OnButton2 = () => page.ShowPalletInList(itModel, palletIsVisible)
            };
            var messageText = closeOnly ? "PalletItem_AdjustItemOrSelectPallet" : "PalletItem_CloseItemOrSelectPallet";
            optionDialog.FormatMessage(messageText, item.ItemKey);
            optionDialog.Show();
        }

        /// <summary>
        /// Only pallet surrogate rows are searched. Stops at the first item on the pallet whose
        /// barcode matches and hands it either to the split page or to ProcessItemOnPallet. The
        /// result is true once any item matches, whichever path handles it.
        /// </summary>
        protected bool FindItemOnPallet(ItemTierModel itModel, string scanValue, IItemView page)
        {
            var result = false;
            if (itModel.Item is PalletSurrogate ps)
            {
                foreach (var item in ps.Items)
                {
                    if (T2020ItemTierModel.MatchBarcode(item, scanValue))
                    {
                        result = true;
                        if (ProcessPartialItem(item))
                        {
                            break;
                        }
                        else
                        {
                            ProcessItemOnPallet(itModel, ps, item, page);
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Checks every unfiltered row with Match. A pending match is taken and ends the loop;
        /// otherwise the first non-pending match is remembered. Pallet rows that did not match are
        /// searched item by item only when no row matched directly. Returns the matched item, the
        /// GTIN-rejected item, or null when the scan failed, nothing matched or a customer prompt
        /// took over.
        /// </summary>
        public async Task<Item> Handle2020BarcodeShared(BarcodeResult result, IItemView page)
        {
            if (result.Success)
            {
                string scanValue = result.Barcode;
                // Only QR-code reads give false here; the flag is passed to ItemScanNotFound on a
                // miss.
                bool isScanned = result.Symbology != Symbology.QrCode;
                // A matched row is handled as a scan of it.
                Task TouchItem(ItemTierModel model) => OnItemScanned(model, scanValue);
                bool found = false;
                ItemTierModel foundItem = null;
                ItemTierModel foundNotPending = null;
                List<ItemTierModel> foundPallets = null;

                foreach (var item in UnfilteredItems)
                {
                    var itModel = item as ItemTierModel;
                    // itModel must be non-null for every matching row, since its Item is read
                    // without a check.
                    if (item.Match(scanValue))
                    {
                        // Customer checks apply only when purpose/customer parsing is enabled and
                        // the selected stop is not a reconcile stop.
                        if (Config.ParsePurposeOrCustomerEnabled && !Route.SelectedStop.IsReconcileStop)
                        {
                            var parserResult = T2020BarcodeParser.ParsePurposeOrCustomer(scanValue, null);
                            // If the barcode cannot be parsed, an already scanned row is touched
                            // directly. An unscanned row needs confirmation when customers are
                            // validated and is otherwise touched. The method then returns null and
                            // skips the common marking step below.
                            if (parserResult == null)
                            {
                                if (itModel.Item.IsScanned)
                                {
                                    await TouchItem(itModel);
                                }
                                else if (Config.ValidateCustomer)
                                {
                                    var formatDialog = new YesNoDialog
                                    {
                                        Message = "ItemSelect_IncorrectBarcodeAndCustomerFormatPrompt",
                                        MessageData = scanValue,
                                        OnOk = () =>
                                        {
                                            TouchItem(itModel);
                                        }
                                    };
                                    formatDialog.Show();
                                }
                                else
                                {
                                    await TouchItem(itModel);
                                }
                                return null;
                            }
                            // A barcode for another customer beeps on unscanned rows. With scan
                            // warnings on, the driver must confirm and the method returns null;
                            // with warnings off, handling goes on to the GTIN and pending checks
                            // after the beep.
                            if (Config.ValidateCustomer && !IsScannedForCurrentCustomer(parserResult.CustomerNumber))
                            {
                                if (!itModel.Item.IsScanned)
                                {
                                    BadBeep();
                                    if (Config.EnableScanWarnings)
                                    {
                                        var customerDialog = new YesNoDialog
                                        {
                                            Message = "ItemSelect_IncorrectCustomerPrompt",
                                            MessageData = scanValue,
                                            OnOk = () =>
                                            {
                                                TouchItem(itModel);
                                            }
                                        };
                                        customerDialog.Show();
                                        return null;
                                    }
                                }
                            }
                        }
                        // When GS1 scans are required and the item has a GTIN, the row must be a
                        // T2020ItemTierModel. Item2 false beeps, warns and returns the item
                        // without marking it. Otherwise Item1 becomes found, the row is kept as
                        // foundItem, and the loop continues to later rows.
                        if (!string.IsNullOrEmpty(itModel.Item.GTIN) && Config.GS1ScanRequired)
                        {
                            var gtinResult = (item as T2020ItemTierModel).MatchGTIN(result.Barcode);
                            if (!gtinResult.Item2)
                            {
                                BadBeep();
                                var gtinDialog = new WarningDialog
                                {
                                    Message = "ItemList_ItemHasGtin",
                                    MessageData = itModel.Item.ItemName
                                };
                                gtinDialog.Show();
                                return itModel.Item;
                            }
                            found = gtinResult.Item1;
                            foundItem = itModel;
                        }
                        else
                        {
                            // A partial item opens the split page and ends the search;
                            // foundNotPending is cleared so a non-pending row remembered earlier
                            // is not marked.
                            if (ProcessPartialItem(itModel.Item))
                            {
                                found = true;
                                foundNotPending = null;
                                break;
                            }
                            if (itModel.Item.Status.IsPending())
                            {
                                foundItem = itModel;
                                break;
                            }
                            // Only the first non-pending match is kept while the loop looks for a
                            // pending one. Example: rows A (complete) then B (pending) both match,
                            // so A is remembered, then B is taken and the loop stops.
                            if (foundNotPending == null)
                            {
                                foundNotPending = itModel;
                            }
                        }
                    }
                    else if (itModel.Item is PalletSurrogate)
                    {
                        // The pallet list is created on first use, so it stays null when no
                        // unmatched pallet rows exist.
                        if (foundPallets == null)
                        {
                            foundPallets = new List<ItemTierModel>();
                        }
                        foundPallets.Add(itModel);
                    }
                }

                // The chosen row is recorded for scrolling and marked scanned with the raw barcode
                // before it is touched.
                if (foundItem != null || foundNotPending != null)
                {
                    found = true;
                    var itemToTouch = foundItem ?? foundNotPending;
                    ItemToScroll = itemToTouch;
                    itemToTouch.Item.IsScanned = true;
                    itemToTouch.Item.ActualScannedValue = result.Barcode;
                    await TouchItem(itemToTouch);
                }
                else if (!found && foundPallets != null)
                {
                    // The first pallet that holds a matching item ends the search.
                    foreach (var itModel in foundPallets)
                    {
                        if (FindItemOnPallet(itModel, scanValue, page))
                        {
                            found = true;
                            break;
                        }
                    }
                }

                // A miss is reported with the QR flag computed above and returns null.
                if (!found)
                {
                    ItemScanNotFound(scanValue, isScanned);
                    return null;
                }

                // The pending match is preferred over the first non-pending one, the same choice
                // made for marking.
                var returnItem = foundItem?.Item;
                if (returnItem == null)
                {
                    returnItem = foundNotPending?.Item;
                }
                return returnItem;
            }
            return null;
        }

        /// <summary>
        /// Applies only to a pending item whose tier id is absent from the filtered Items: it
        /// offers to change the filter and returns true so the caller stops. Null or non-pending
        /// items, and ones already in Items, return false with no dialog.
        /// </summary>
        protected bool PromptForFilterChange(ItemTierModel itModel, IItemView page)
        {
            var result = false;
            if (itModel != null && itModel.Item.Status.IsPending() && Items.GetById(itModel.TierId) == null)
            {
                result = true;
                var dialog = new YesNoDialog
                {
                    Message = "ItemList_FilterDoesNotMatch",
                    OnOk = () => ChangeFilterToViewPendingItem(itModel, page),
                    PlayBadBeep = true
                };
                dialog.Show();
            }
            return result;
        }

        protected void ChangeFilterToViewPendingItem(ItemTierModel itemTM, IItemView page)
        {
            // Order matters: the filter is changed, the list is reset, and only then is the row
            // looked up by tier id and selected.
            ItemFilter.ChangeFilterToViewPendingItem(itemTM.Item);
            OnItemFilterChanged(itemTM);
            MarkItemAsChecked(itemTM.TierId, page);
        }

        protected void OnItemFilterChanged(ItemTierModel itemTM)
        {
            TierModelCollectionManager.Reset();
            // itemTM may be null here, as ResetItems passes null when only the filter changed.
            OnItemUpdateDone(itemTM, true);
            OnPropertyChanged(nameof(ItemFilterSummaryLabel));
        }

        protected void MarkItemAsChecked(string tierId, IItemView page)
        {
            // Runs on the UI thread; if the tier id is not in the filtered Items at that point,
            // nothing is selected.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (Items.GetById(tierId) is ItemTierModel itemTM)
                {
                    itemTM.IsSelected = true;
                    page.ScrollToAndSelectItem(itemTM, true);
                }
            });
        }

        public bool HasPendingItems
        {
            get
            {
                // Checks the unfiltered rows, so items hidden by the current filter still count;
                // rows that are not ItemTierModel are skipped.
                foreach (var item in UnfilteredItems)
                {
                    if (item is ItemTierModel itemTM && itemTM.Status.IsPending())
                        return true;
                }

                return false;
            }
        }

        public bool CanAddItems
        {
            // False only when a stop is selected and it is a pick-up/drop-off stop; with no route
            // or no selected stop, items can be added.
            get { return Route == null || Route.SelectedStop == null || Route.SelectedStop.StopType != StopTypes.PickUpDropOff; }
        }

        public bool KeepBusy { get; set; } = false;

        protected void BadBeep()
        {
            var loop = true;
            PlatformSpecificService.BadBeep(loop);
            // Note: Don't stop bad beep because it cannot be played again.
        }

        protected void SetPurposeFilterBySeq(IEnumerable<SwipeTierModelBase> items, bool triggeredByReset)
        {
        }

        /// <summary>
        /// After the base reset, an empty filtered view starts the automatic purpose check over the
        /// unfiltered rows. If a dialog comes back, OK applies the change and resets again;
        /// otherwise the filter-changed refresh runs straight away.
        /// </summary>
        public override void ResetItems(bool reloadUnfiltered = true)
        {
            base.ResetItems(reloadUnfiltered);
            if (EmptyViewIsVisible)
            {
                var dialog = CheckForPurposeFilterChange(UnfilteredItems.AsEnumerable(), true);
                if (dialog != null)
                {
                    dialog.OnOk = () =>
                    {
                        OnItemFilterChanged(null);
                        // This second reset enters the override again, and
                        // CheckForPurposeFilterChange decides whether another dialog appears.
                        ResetItems();
                    };
                    dialog.Show();
                }
                else
                {
                    OnItemFilterChanged(null);
                }
            }
        }

        /// <summary>
        /// Acts only when AllowAutomaticPurposeFilterChange passes and wentToFilterView is false.
        /// ItemFilter picks a purpose, and a switch to all purposes with all items is not reported.
        /// On a reset with no change, a specific purpose is widened to all purposes when any row is
        /// pending.
        /// </summary>
        protected override ItemFilterChangedDialog CheckForPurposeFilterChange(IEnumerable<SwipeTierModelBase> items, bool triggeredByReset)
        {
            ItemFilterChangedDialog dialog = null;
            var stop = Route?.SelectedStop;
            if (AllowAutomaticPurposeFilterChange(stop) && !wentToFilterView)
            {
                var oldPurposeId = ItemFilter.PurposeId;
                ItemFilter.CheckGuideByPurpose(items, triggeredByReset);
                // wentToFilterView is cleared on every call, here and again before returning, so
                // the skip after the filter view lasts for one check.
                wentToFilterView = false;
                var purposeChanged = oldPurposeId != ItemFilter.PurposeId;
                if (purposeChanged)
                {
                    if (ItemFilter.PurposeId == ItemFilter.ALL_PURPOSES && ItemFilter.ItemOption == ItemFilter.ALL_ITEMS)
                    {
                        purposeChanged = false;
                    }
                }
                else if (triggeredByReset && ItemFilter.PurposeId != ItemFilter.ALL_PURPOSES)
                {
                    if (items.Any(itm => itm.Status.IsPending()))
                    {
                        ItemFilter.PurposeId = ItemFilter.ALL_PURPOSES;
                        purposeChanged = true;
                    }
                }
                if (purposeChanged)
                {
                    if (ItemFilter.ItemOption == ItemFilter.ALL_ITEMS)
                    {
                        dialog = new ItemFilterChangedDialog { OldPurposeId = oldPurposeId, NewPurposeId = ItemFilter.PurposeId };
                    }
                    else
                    {
                        // When a pallet option was active, it is reset to all items and the dialog
                        // carries the old pallet id instead of the old purpose.
                        var palletId = ItemFilter.ItemOption;
                        ItemFilter.ItemOption = ItemFilter.ALL_ITEMS;
                        dialog = new ItemFilterChangedDialog { PalletId = palletId, NewPurposeId = ItemFilter.PurposeId };
                    }
                }
            }
            wentToFilterView = false;
            return dialog;
        }

        private bool _doneIsEnabled = true;

        public ItemListViewModel() : base()
        {
        }

        protected bool AllowAutomaticPurposeFilterChange(Stop stop) { return Config.Is2020Mode && ItemFilter.Status == RoutingStatus.PENDING && stop != null && stop.IsCustomerStop; }

        private void OnGoBackClicked()
        {
            Navigation.ReturnToPage<StopListPage>();
        }

        private IEnumerable<Job> OnSendAllClicked()
        {
            // Marks each pending job on the selected stop complete through
            // Routing.SetCompleteForJob.
            return Route.SelectedStop.Jobs
                .Where(j => j.Status == RoutingStatus.PENDING)
                .ForEach(job =>
                {
                    this.Routing.SetCompleteForJob(job);
                });
        }

        private void OnFinishOrClose()
        {
            // When every stop of the serviced trip is complete and the user is not a merchandiser,
            // the post-trip safety check runs first and the return to the stop list happens in its
            // callback.
            if (Route.ServicedTrip.HasAllStopsCompleted && !Config.IsMerchandiser)
            {
                var routeUtil = new RouteUtil(this.Container);
                routeUtil.CheckForPostTripSafetyCheck(Route, () =>
                {
                    Navigation.ReturnToPage<StopListPage>();
                });
            }
            else
            {
                Navigation.ReturnToPage<StopListPage>();
            }
        }

        private void OnFinish()
        {
            Navigation.ReturnToPage<DashboardView>();
        }

        private void OnStopKeepBusy()
        {
            KeepBusy = false;
        }
    }
}
