/*
 * Handles what happens on the item list page when items are scanned, selected, reopened or closed,
 * and when the route changes. A scan of an item that is already finished goes to
 * ProcessFinishedItem, which adds a piece, offers adjust or restore, or restores the item. A scan
 * that changes status goes through ProcessScannedItem into ItemStatusUtil, whose callbacks lead to
 * OnScanSuccess and RefreshList. The visibility properties read shared state: Items (filtered),
 * UnfilteredItems, Route.SelectedStop and Config flags. ItemPropertiesChanged re-raises them after
 * selection changes, and OnDoneClicked leads to CloseStop and then OnStopCloseFinished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Services;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Dvir;
using Ralbebex.Mobile.FieldData;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Routing;
using Ralbebex.Mobile.Routing.Events;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.UiControls.SwipeElements;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Util;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Ui.Views.Xaml;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Ui.Controls;
using GARVEVEX.Foundation.Ui.Dialogs;
using M = Ralbebex.Mobile.Routing.Model.Models;
using Xamarin.Forms;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.UiControls;
using Unity;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public partial class ItemListViewModel : ItemListBaseViewModel, IDelayedItemOpProcessor
    {
        #region Delayed Item Operation Helpers

        /// <summary>
        /// Handles a scan or manual entry that matched an item already in a finished status. The
        /// bad beep always plays first. On a reconcile stop the count may be raised by one; in 2020
        /// mode an adjustable item gets an adjust or restore prompt; in all other cases the item is
        /// restored if restore is enabled. Passing manualEntry shows the warnings even when
        /// EnableScanWarnings is off.
        /// </summary>
        private async Task ProcessFinishedItem(Item item, string scanValue, bool manualEntry)
        {
            // can not accept already statused item by scan
            BadBeep();
            if (Route.SelectedStop.IsReconcileStop)
            {
                // A piece is added only when the parent stop allows reconcile adds and quantities
                // are not fixed at one; otherwise only a warning is shown.
                if (AllowReconcileAddItem(item.ParentStop) && !Config.ItemQuantityAlwaysOne)
                {
                    // The message shows the scan value and the current count. If ActualPcs is 3,
                    // the prompt shows 3, and choosing Yes stores 4 and rebuilds the list.
                    var dialog = new YesNoDialog
                    {
                        Message = "ItemList_ItemAlreadyReconciledAddItem",
                        MessageData = new[] { scanValue, item.ActualPcs.ToString() },
                        OnOk = () =>
                        {
                            item.ActualPcs++;
                            OnPropertyChanged("ActualPcs");
                            // Stores the new count before ResetItems rebuilds the entries.
                            Container.Resolve<IDatabaseService>().Update(item);
                            ResetItems();
                        }
                    };
                    dialog.Show();
                    Logger.Information("Item already reconciled, scan value: {scanValue}, Item quantity adjusted by 1", scanValue);
                }
                else if (Config.EnableScanWarnings || manualEntry)
                {
                    Alert("ItemList_ItemAlreadyReconciled", messageData: scanValue);
                    Logger.Information("Item already reconciled, scan value: {scanValue}", scanValue);
                }
            }
            else if (Config.Is2020Mode && AllowItemToBeAdjusted(item))
            {
                // With restore disabled the user can only adjust; with restore enabled the popup
                // lets them choose between restore and adjust.
                if (!Config.EnableItemRestore)
                {
                    PromptAdjustOnly(item, false);
                }
                else
                {
                    AdjustorRestoreItemPopup(item, scanValue);
                }
            }
            else
            {
                if (!Config.EnableItemRestore)
                {
                    if (Config.EnableScanWarnings || manualEntry)
                    {
                        // Pallet surrogates get their own message, with the item key passed as the
                        // last argument.
                        if (item is PalletSurrogate)
                        {
                            Alert(
                                "Restore_PalletRestoreDisabled",
                                null, null, null, true, true,
                                item.ItemKey
                            );
                        }
                        else
                        {
                            Alert(
                                "Restore_ItemRestoreDisabled",
                                messageData: null
                            );
                        }
                    }
                    // This line is logged whether or not an alert was shown.
                    Logger.Information("Cannot restore item, item restore is disabled, scan value: {scanValue}", scanValue);
                }
                else
                {
                    // Collects every unfiltered item whose tier model matches the scan value, so
                    // items that share a barcode are restored together.
                    List<Item> items = UnfilteredItems.Cast<ItemTierModel>().Where(itm => itm.Match(scanValue)).Select(itm => itm.Item).ToList();
                    // With two or more matches all of them go to RestoreItems; with zero or one
                    // match only the scanned item is restored, by its id.
                    if (items.Count() > 1)
                    {
                        RestoreItems(items, true, scanValue);
                    }
                    else
                    {
                        await RestoreItem(item.Id, scanValue);
                    }
                }
            }
        }

        /// <summary>
        /// Offers restore or adjust for one finished item. The message shows the item name, or the
        /// ItemKey through StringOrDefault. Both Adjust and Cancel wrap the item in a new
        /// T2020ItemTierModel, and Cancel reports the update as not done (false).
        /// </summary>
        private void AdjustorRestoreItemPopup(Item item, string scanValue = null)
        {
            var dialog = new OptionDialog
            {
                Message = "OptionDialog_AdjustRestoreMessage",
                MessageData = item.ItemName.StringOrDefault(item.ItemKey),
                Button1Text = "OptionDialog_RestoreItemButton",
                Button2Text = "OptionDialog_AdjustItemButton",
                OnButton1 = async () =>
                {
                    await RestoreItem(item.Id, scanValue);
                },
                OnButton2 = () =>
                {
                    AdjustItem(new T2020ItemTierModel(item));
                },
                OnCancel = () =>
                {
                    OnItemUpdateDone(new T2020ItemTierModel(item), false);
                }
            };

            dialog.Show();
        }

        /// <summary>
        /// When doStatusChange is false, the scan only gets success feedback. Otherwise
        /// ItemStatusUtil sets the new status and calls one of two callbacks: statusChanged runs
        /// OnScanSuccess, and statusUnChanged undoes the IsScanned flag set for COMPLETE.
        /// </summary>
        private async Task ProcessScannedItem(ItemTierModel itemTM, RoutingStatus status, ItemStatusUtil.CompleteOption completeOption, bool doStatusChange, bool manualEntry, bool waitTillComplete = false)
        {
            if (doStatusChange)
            {
                if (status == RoutingStatus.COMPLETE)
                {
                    // The flag is set before the status change so that it can be undone through
                    // statusUnChanged if the change does not happen.
                    itemTM.Item.IsScanned = true;
                }

                TaskCompletionSource<bool?> complete = null;
                Action statusChanged;
                Action statusUnChanged;
                // Each callback completes the TaskCompletionSource in a finally block, so the
                // awaiting caller is released even if OnScanSuccess throws. updateUI is passed as
                // false here, so the caller refreshes the list itself; the purpose form is not
                // shown again.
                if (waitTillComplete)
                {
                    complete = new TaskCompletionSource<bool?>();
                    statusChanged = () =>
                    {
                        try
                        {
                            OnScanSuccess(itemTM, !waitTillComplete, false); // ignore result, don't reset list twice, purpose form has already been shown
                        }
                        finally
                        {
                            complete.SetResult(true);
                        }
                    };
                    statusUnChanged = () =>
                    {
                        try
                        {
                            itemTM.Item.IsScanned = false;
                        }
                        finally
                        {
                            complete.SetResult(true);
                        }
                    };
                }
                else
                {
                    // Without waiting, updateUI is true and OnScanSuccess refreshes the list.
                    statusChanged = () => OnScanSuccess(itemTM, !waitTillComplete, false);
                    statusUnChanged = () => itemTM.Item.IsScanned = false;
                }

                // The block lambda discards what BeginJobIfRequired returns, so awaiting Task.Run
                // does not wait for the status change itself. That is why the completion source
                // exists for waitTillComplete.
                await Task.Run(() =>
                {
                    BeginJobIfRequired(itemTM.Item.ParentJob, async () =>
                        await ItemStatusUtil.SetItemStatus(itemTM.Item, status, completeOption, statusChanged, statusUnChanged)
                    );
                });

                if (waitTillComplete)
                {
                    // This completes only when one of the two callbacks runs.
                    await complete.Task;
                }
            }
            else
            {
                OnScanSuccess(itemTM);
            }
        }

        /// <summary>
        /// Plays the good beep. When aggressive tones are on and every relevant item has a final
        /// status, it plays a second beep on the main thread. In 2020 mode it shows the item's
        /// On_Complete field data first and refreshes in that callback; otherwise it refreshes at
        /// once, and only if updateUI is set.
        /// </summary>
        private void OnScanSuccess(ItemTierModel itemTM, bool updateUI = true, bool showPurposeForm = true)
        {
            PlatformSpecificService.GoodBeep();
                        
            // On a reconcile stop only ReconcilePickup jobs count. For example, with one delivery
            // job and one ReconcilePickup job, only the pickup job's items must be final for the
            // second beep to play.
            if (Config.EnableAggressiveTones && (Route.SelectedStop.IsReconcileStop ? Route.SelectedStop.Jobs.Where(j => j.JobType == Ralbebex.Mobile.Routing.Model.Enums.StopTypes.ReconcilePickup) : Route.SelectedStop.Jobs).SelectMany(j => j.Items).All(i => i.HasFinalStatus))
            {
                Device.BeginInvokeOnMainThread(() => PlatformSpecificService.GoodBeep());
            }

            var item = itemTM.Item;
            if (Config.Is2020Mode)
            {
                var purpose = PurposeMap.GetById(item.PurposeId);
                FDUtil.ShowItemFD(item, "On_Complete", () =>
                {
                    if (updateUI)
                    {
                        RefreshList();
                    }
                }, showPurposeForm: showPurposeForm);
            }
            else
            {
                if (updateUI)
                {
                    RefreshList();
                }
            }
        }

        /// <summary>
        /// After a swipe, removes the entry if its item no longer passes ItemFilter. Does nothing
        /// when Items is null or the id is not found.
        /// </summary>
        private void CheckFilter(string tierId)
        {
            if (Items != null)
            {
                var swipedItem = Items.GetById(tierId) as ItemTierModel;

                if (swipedItem != null && !ItemFilter.Filter(swipedItem.Item))
                {
                    RemoveListItem(swipedItem);
                }
            }
        }

        /// <summary>
        /// Clears the stored id after removing the entry, so a second call does nothing.
        /// </summary>
        private void RemovePreviousSwipe()
        {
            if (!string.IsNullOrEmpty(PreviouslySwipedId))
            {
                RemoveListItem(PreviouslySwipedId);
                PreviouslySwipedId = null;
            }
        }

        /// <summary>
        /// Null or empty input returns without a dialog. One item gets the singular title and a
        /// prompt formatted with its name; more than one gets the generic wording.
        /// </summary>
        private void VerifyReopenItems(List<Item> items)
        {
            if (items == null || items.Count() == 0)
            {
                return;
            }

            var singleItem = items.Count == 1;

            var dialog = new YesNoDialog
            {
                Title = singleItem ? "ItemReopen_Title_Single" : "ItemReopen_Title",
                Message = singleItem ? Localization.Format("ItemReopen_Prompt_Single", items[0].ItemName) : "ItemReopen_Prompt",
                OnOk = () =>
                {
                    ReopenItems(items);
                },
            };

            dialog.Show();
        }

        /// <summary>
        /// Tracks the feature, then reopens the items while the busy text shows progress as
        /// finished out of count. After that it clears the busy state and leaves the page.
        /// </summary>
        private async void ReopenItems(List<Item> items)
        {
            Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_REOPEN_ITEMS);

            await ItemStatusUtil.ReopenItems(items, (finished, count) =>
                SetBusy(true, Localization.Format("ItemList_ReopeningItems", finished, count))
            );

            SetBusy(false);
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Returns the first checked entry, or null when nothing is checked or the entry is not an
        /// ItemTierModel.
        /// </summary>
        public ItemTierModel SelectedItem
        {
            get
            {
                var selected = Items.CheckedEntries;
                if (selected != null && selected.Count > 0)
                {
                    return selected[0] as ItemTierModel;
                }

                return null;
            }
        }

        /// <summary>
        /// Counts as a left-column click, so pallet surrogates can be toggled this way.
        /// </summary>
        public override void OnTierSelected(string tierId, bool selected)
        {
            OnItemSelected(tierId, true, selected);
        }

        #endregion

        #region Page Function

        /// <summary>
        /// A null selected toggles the entry; a given value sets it. A pallet surrogate changes
        /// state only from a left-column click. Route.SelectedItem is set in every case where the
        /// entry is found. Returns null when Items is null or the id is unknown.
        /// </summary>
        public ItemTierModel OnItemSelected(string tierId, bool isLeftColumnClick, bool? selected = null)
        {
            var selectedItem = Items?.GetById(tierId) as ItemTierModel;
            if (selectedItem != null)
            {
                /* Don't allow shells to be unselected, will messing up picks and deliveries */
                if (isLeftColumnClick || !(selectedItem.Item is PalletSurrogate))
                {
                    selectedItem.IsSelected = selected.GetValueOrDefault(!selectedItem.IsSelected);
                }
                Route.SelectedItem = selectedItem.Item;
                ItemPropertiesChanged();
                OnPropertyChanged(nameof(StatusIconIsVisible));
                OnPropertyChanged(nameof(DrillDownVisible));

                OnListEntryCheckUpdate();
                return selectedItem;
            }
            return null;
        }

        /// <summary>
        /// Visible only when something is checked and at least one status available for the checked
        /// items is not a message status.
        /// </summary>
        public override bool StatusIconIsVisible
        {
            get
            {
                bool isVisible = false;
                if (Items?.CheckedEntries?.Any() == true)
                {
                    var items = GetCheckedItems();
                    var statuses = GetAvailableStatusesForItems(items);
                    isVisible = statuses.Any(s => !s.IsMessage());
                }
                return isVisible;
            }
        }

        /// <summary>
        /// A load cart shows its title. Otherwise the parent label is shown, and in the dual app
        /// the route and center info is added after " - ".
        /// </summary>
        public string LeftInfo
        {
            get
            {
                if (IsLoadCart)
                {
                    return Localization.GetString("LoadCart_Title");
                }

                var parentLabel = ItemUtil.GetItemListParentLabel(Route, Formatter, Localization);

                if (!PlatformSpecificService.IsDualApp())
                {
                    return parentLabel;
                }

                return parentLabel + " - " + GetRouteAndCenterInfo();
            }
        }

        /// <summary>
        /// Hidden items are left out of both counts. For example, with 5 items, 1 of them hidden,
        /// and 2 visible ones finished, the text is formatted with 2 and 4.
        /// </summary>
        public string RightInfo
        {
            get
            {
                var finishedCount = 0;
                var totalCount = 0;

                UnfilteredItems.ForEach(u =>
                {
                    var item = (u as ItemTierModel).Item;
                    if (!item.IsHidden)
                    {
                        if (item.HasFinishedStatus) finishedCount++;
                        totalCount++;
                    }
                });

                return Localization.Format("Common_ItemCountInfo", finishedCount, totalCount);
            }
        }

        /// <summary>
        /// The base rule needs add-item enabled or an empty job, plus CanStatus, no checked items
        /// and no load cart. In 2020 mode it is narrowed further: a start-depot reconcile never
        /// shows it; a final-depot reconcile replaces the base rule with its own flag and
        /// CanReceive; other reconcile stop types keep the base rule; non-reconcile stops also need
        /// jobs and, when a signer is required, authorization.
        /// </summary>
        public bool AddItemVisible
        {
            get
            {

                var stop = Route.SelectedStop;
                var addItemVisible = (Config.EnableAddItem || stop.Jobs.Any(j => j.IsEmpty)) && CanStatus && !HasCheckedItems && !IsLoadCart;
                if (Config.Is2020Mode && Route.SelectedStop != null)
                {
                    if (stop.IsReconcileStop)
                    {
                        switch (stop.StopType)
                        {
                            case StopTypes.STARTDEPOT:
                                addItemVisible = false;
                                break;
                            case StopTypes.FINALDEPOT:
                                addItemVisible = Config.EnableFinalDepotReconciliationAddItem && !HasCheckedItems && CanReceive;
                                break;
                        }
                    }
                    else
                    {
                        addItemVisible &= stop.HasJobs && (stop.AuthSignerRequired ? stop.AuthorizedToAddItems : true);
                    }
                }

                return addItemVisible;

            }
        }

        /// <summary>
        /// Needs scanning on, an item-level scan key and CanStatus. Outside 2020 mode, StopUtil
        /// also decides for the selected stop.
        /// </summary>
        public bool ScanEnabledForStop
        {
            get
            {
                var scanAvailable = Config.ScanEnabled && Config.ScanKey.IsItemLevel && CanStatus;

                if (scanAvailable && !Config.Is2020Mode)
                {
                    scanAvailable = Container.Resolve<StopUtil>().IsScanAvailable(Route.SelectedStop);
                }

                return scanAvailable;
            }
        }

        public override bool ScanIsVisible
        {
            get
            {
                return ScanEnabledForStop && !HasCheckedItems && !IsEmbeddedScanLayoutVisible;
            }
        }

        /// <summary>
        /// Offered only outside 2020 mode, and only when scanning is required.
        /// </summary>
        public bool EnterBarcodeOptionIsVisible
        {
            get
            {
                return ScanEnabledForStop && Config.ScanRequired && !Config.Is2020Mode;
            }
        }

        /// <summary>
        /// True only when at least one entry is selected and every selected item is pending, its
        /// stop is in transit and complete is enabled for it.
        /// </summary>
        public bool CompleteCheckedIsVisible
        {
            get
            {
                var checkedItemUMs = Items.Cast<ItemTierModel>().Where(i => i.IsSelected);
                return checkedItemUMs.Any() && checkedItemUMs.All(i => CheckedItemIsVisible(i));
            }
        }

        /// <summary>
        /// True only in 2020 mode with item count enabled on a customer stop; a null route or stop
        /// gives false.
        /// </summary>
        public bool ItemCountVisible
        {
            get
            {
                return Config.Is2020Mode ? Config.EnableItemCount && (Route?.SelectedStop?.IsCustomerStop ?? false) : false;
            }
        }

        private bool CheckedItemIsVisible(ItemTierModel itemTM)
        {
            return (itemTM.Item.Status == RoutingStatus.PENDING && itemTM.Item.ParentStop.Status == RoutingStatus.InTransit) && itemTM.ItemCompleteEnabled;
        }

        public bool CanStatus
        {
            get
            {
                return AllowServiceItems;
            }
        }

        /// <summary>
        /// The base manager is set up first; then the reconcile service prepares the selected stop
        /// for display.
        /// </summary>
        public override void InitManager(bool loadItems = true)
        {
            base.InitManager(loadItems);
            Container.Resolve<IReconcileService>().PrepareForStopDisplay(Route.SelectedStop);
        }

        /// <summary>
        /// Outside 2020 mode, when scanning is required and this is not a load cart, Done is hidden
        /// while any items are pending, unless the threshold allows it. With a threshold of 50, 60
        /// items show Done and 30 do not. A threshold of 0 turns this exception off.
        /// </summary>
        public virtual bool DoneIsVisible
        {
            get
            {
                var doneVisible = CanStatus;
                if (doneVisible && !Config.Is2020Mode && Config.ScanRequired && !IsLoadCart)
                {
                    doneVisible = !HasPendingItems;
                    if (!doneVisible && Config.ScanThresholdItemCount > 0)
                    {
                        doneVisible = UnfilteredItems.Count >= Config.ScanThresholdItemCount;
                    }
                }
                return doneVisible;
            }
        }

        /// <summary>
        /// Setting the value raises a change notification. CloseStop turns it off while the stop
        /// completes, and a cancel turns it back on.
        /// </summary>
        public bool DoneIsEnabled
        {
            get
            {
                return _doneIsEnabled;
            }
            set
            {
                _doneIsEnabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// False when every entry is selected or Items is null. Otherwise it is shown unless the
        /// checkbox is checked while the find layout is visible.
        /// </summary>
        public bool FindVisible
        {
            get
            {
                return (!CheckBoxItemChecked || (CheckBoxItemChecked && !IsFindLayoutVisible)) && !(Items?.All(o => o.IsSelected) ?? true);
            }
        }

        /// <summary>
        /// When the item count view is on top, its counts are updated instead of raising
        /// notifications. In both cases the embedded scan layout closes once no item is pending.
        /// </summary>
        private void ItemPropertiesChanged()
        {
            if (Navigation.GetCurrentPage() is ItemCountView view)
                view.UpdateItemCounts();
            else
            {
                OnPropertyChanged(nameof(AddItemVisible));
                OnPropertyChanged(nameof(CheckBoxItemIsVisible));
                OnPropertyChanged(nameof(FindVisible));
                OnPropertyChanged(nameof(StatusIconIsVisible));
                OnPropertyChanged(nameof(DrillDownVisible));
                OnPropertyChanged(nameof(ScanIsVisible));
                OnPropertyChanged(nameof(DoneIsVisible));
                OnPropertyChanged(nameof(RightInfo));
            }

            if (!UnfilteredItems.Any(i => (i as ItemTierModel)?.Status.IsPending() == true))
            {
                IsEmbeddedScanLayoutVisible = false;
            }
        }

        #endregion

        #region Event Subscribers

        /// <summary>
        /// Acts only for the current page, outside 2020 mode, and only when the update applies on
        /// the depot. The update is started on a background task and not awaited.
        /// </summary>
        [SubscribesToAttribute("RouteUpdatePending", typeof(EventHandler<RouteUpdatePendingEventArgs>))]
        public void OnRouteUpdatePendingEvent(object sender, RouteUpdatePendingEventArgs e)
        {
            if (IsCurrentPage && e.ApplyUpdateOnDepot && !Config.Is2020Mode)
            {
                Task.Run(() => Container.BuildUp(new RouteUpdateUtil()).StartInvokingRouteUpdates(this, e.ApplyUpdateOnDepot));
            }
        }

        /// <summary>
        /// If the stop or job selection was lost, or the stop is a final depot, it returns to the
        /// stop list; on iOS this happens after a 500 ms delay on a background task. Otherwise the
        /// items are rebuilt and the list and counts are notified.
        /// </summary>
        [SubscribesToAttribute("RouteUpdated")]
        public void OnRouteUpdate(object sender, EventArgs e)
        {
            if(IsCurrentPage)
            {
                Logger.Information(GetType().FullName + "Route updated - subscribed RouteUpdatedEvent");
                if (Route.SelectedStop == null ||
                    Route.SelectedJob == null ||
                    Route.SelectedStop.StopType == StopTypes.FINALDEPOT)
                {
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        Task.Factory.StartNew(() =>
                        {
                            Task.Delay(500).Wait();
                            Navigation.ReturnToPage<StopListPage>(false);
                        });
                    }
                    else
                    {
                        Navigation.ReturnToPage<StopListPage>(false);
                    }
                }
                else
                {
                    ResetItems(true);
                    OnFilteredListUpdate();
                    OnPropertyChanged(nameof(RightInfo));
                }
            }
        }

        #endregion

        #region Page Action

        /// <summary>
        /// AddItemVisible is re-checked only when nothing is checked, for example after an item is
        /// restored from a swipe.
        /// </summary>
        public void RefreshList()
        {
            OnPropertyChanged(nameof(Items));
            OnPropertyChanged(nameof(RightInfo));

            // in case of restore from swipe
            if (SelectedItem == null)
            {
                OnPropertyChanged(nameof(AddItemVisible));
            }
        }

        /// <summary>
        /// A load cart is suspended and returns to the stop list without beginning the job.
        /// Otherwise, inside BeginJobIfRequired: with a signer required and nothing finished, the
        /// user confirms, the signee is saved and the page is popped. If items remain open, they
        /// are closed with CloseStop as the continuation. In delivery mode with jobs left, the job
        /// list is shown. In all other cases the stop is closed.
        /// </summary>
        public virtual async void OnDoneClicked()
        {
            if (IsLoadCart)
            {
                Resolver.Resolve<LoadCartUtil>().SuspendLoadingCart();
                Navigation.ReturnToPage<StopListPage>(false);
                return;
            }

            await BeginJobIfRequired(Route.SelectedJob, () =>
            {
                var itemCloseUtil = new StopCloseItemUtil(Container, TierModelCollectionManager);
                var stopUtil = Container.Resolve<StopUtil>();

                var stop = Route.SelectedStop;

                if (stop.AuthSignerRequired && !stop.HasFinishedItems)
                {
                    DialogBase dialog = new YesNoDialog() {
                        Message = "ItemList_AuthSignerNoItemsDone",
                        OnOk = () =>
                        {
                            Routing.SaveSignee(stop, true);
                            Navigation.PopAsyncOnMainThread();
                        }
                    };
                    dialog.Show();
                    return;
                }
                else if (itemCloseUtil.HasItemsToClose)
                {
                    itemCloseUtil.CloseUnfinishedItems(stop, CloseStop, OnStopCloseFinished);
                }
                else if (stopUtil.CheckShowJobList(stop) && !stop.AllJobsCompleted && Config.IsDeliveryMode)
                {
                    Navigation.ReturnToPage<JobListPage>(false);
                }
                else
                {
                    CloseStop();
                }
            });
        }

        /// <summary>
        /// In delivery mode with a selected job on a non-reconcile stop, it shows the job's
        /// On_Complete forms while jobs remain, or completes the stop once all jobs are done.
        /// Otherwise it completes every job in the background unless some items must stay open,
        /// then finishes the stop.
        /// </summary>
        protected virtual async void CloseStop()
        {
            if (Config.IsDeliveryMode && Route.SelectedJob != null && !Route.SelectedStop.IsReconcileStop)
            {
                if (!Route.SelectedStop.AllJobsCompleted)
                {
                    var job = Route.SelectedJob;
                    Logger.Information("Selected job completed?" + job.HasFinalStatus.ToString());
                    await FieldDataService.ShowFieldDataForms("On_Complete", RouteLevel.Job, job.JobType, job, job.Id, () =>
                    {
                        RefreshList();
                    }, null, job.JobName);
                }
                else
                {
                    await Container.Resolve<StopUtil>().SetComplete(Route.SelectedStop, OnStopCloseFinished);
                }
            }
            else
            {
                if (!Route.SelectedStop.HasKeepOpenItems)
                {
                    SetBusy(true, "StopDetail_CompletingStop");

                    await Task.Run(() =>
                    {
                        Route.SelectedStop.Jobs.ForEach(Routing.SetCompleteForJob);
                        return Route.SelectedStop.Jobs;
                    });

                    SetBusy(false);
                }

                var stopUtil = Container.Resolve<StopUtil>();
                if (Route.SelectedStop.IsDepot || Config.IsDeliveryMode)
                {
                    // Done is disabled and KeepBusy set before completion so Done cannot run
                    // twice; onCancel restores both.
                    DoneIsEnabled = false;
                    KeepBusy = true;
                    await stopUtil.SetComplete(Route.SelectedStop,
                        uiAction: OnStopCloseFinished,
                        onCancel: () =>
                        {
                            DoneIsEnabled = true;
                            KeepBusy = false;
                        });
                }
                else
                {
                    OnStopCloseFinished();
                }
            }
        }

        #endregion
    }
}
