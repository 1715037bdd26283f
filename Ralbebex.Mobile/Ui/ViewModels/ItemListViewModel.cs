/*
 * Drives the item list for the selected stop on the route: it picks the localized page title,
 * builds the three-dot toolbar menu, wires swipe buttons to each item row and completes items when
 * they are swiped or actioned. Item rows come from the base LoadItems, and each row then gets a
 * left-to-right swipe block flag and a lazily invoked swipe button builder. Completion sets
 * Route.SelectedItem for each item in turn and waits for ItemStatusUtil's success or failure
 * callback before moving to the next, so items are completed strictly one after another. Leaving
 * the page in load cart mode first asks whether to discard the cart in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralbebex.Mobile.Core.Constants;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.FieldData;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Persistence.FieldData.Utils;
using Ralbebex.Mobile.Routing;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Ui.Views.Xaml;
using Ralbebex.Mobile.UiControls.Enums;
using Ralbebex.Mobile.UiControls.Events;
using Ralbebex.Mobile.UiControls.SwipeElements;
using Ralbebex.Mobile.UiControls.Utilities;
using GARVEVEX.Foundation.Core.Enums;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Dialogs;
using Unity;
using Xamarin.Forms;
// ReSharper disable AssignNullToNotNullAttribute
// ReSharper disable AccessToModifiedClosure
// ReSharper disable PossibleNullReferenceException
// ReSharper disable PossibleMultipleEnumeration
// ReSharper disable RedundantJumpStatement
// ReSharper disable UnusedParameter.Local

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public partial class ItemListViewModel : ItemListBaseViewModel, IDelayedItemOpProcessor
    {
        /// <summary>
        /// Backing field for DisableSwipeGesture; the setter raises a property change so the list
        /// control picks up the new value.
        /// </summary>
        private bool _disableSwipeGesture;

        private RestoreUtil _restoreUtil;

        private BarcodeAuditUtil _scanAuditUtil;

        private List<ItemTierModel> loadCartAvailableItems = new List<ItemTierModel>();

        private Job _depotAddItemJob;

        [Unity.Dependency]
        public IOdometerService OdometerService { get; set; }

        [Unity.Dependency]
        public IFieldDataUiService FieldDataService { get; set; }

        [Unity.Dependency]
        public IPlatformSpecificService PlatformSpecificService { get; set; }
        /// <summary>
        /// Resolved from the container on every read rather than cached.
        /// </summary>
        public FieldDataUtil FDUtil => Container.Resolve<FieldDataUtil>();

        MultiItemReconcileItemMap MultiItemReconcileMap => Container.Resolve<IReconcileService>().MultiItemReconcileMap;

        /// <summary>
        /// Every read of the title also reports a feature-usage event to the app center service for
        /// start, final and ad hoc depot stops that have items, so reading it repeatedly reports
        /// repeatedly.
        /// </summary>
        public override string Title
        {
            get
            {
                string result = "JobDetail_Items";

                var stop = Route?.SelectedStop;

                var appCenter = Resolver.Resolve<IAppCenterReporterService>();

                if (stop?.HasItems == true)
                {
                    if (stop.IsStartDepot)
                    {
                        appCenter.TrackFeature(AppFeatures.ArriveStartDepot);
                    }
                    else if (stop.IsFinalDepot)
                    {
                        appCenter.TrackFeature(AppFeatures.DepartFinalDepot);
                    }
                    else if (stop.IsAdHocDepot)
                    {
                        appCenter.TrackFeature(AppFeatures.FT_RECONCILE_ADHOC);
                    }
                }

                // Only 2020 mode overrides the default key; for example, an ad hoc depot stop with
                // ReconcileType.Departure yields AdHocDepotDashboard_DepartReconcileLabel, while a
                // final depot with FinalDepotReconciliationRequired off keeps JobDetail_Items.
                if (Config.Is2020Mode && stop != null)
                {
                    if (stop.IsStartDepot)
                    {
                        result = "JobDetail_DepartReconcile";
                    }
                    else if (stop.IsFinalDepot && Config.FinalDepotReconciliationRequired)
                    {
                        result = "JobDetail_ArrivalReconcile";
                    }
                    else if (stop.IsAdHocDepot)
                    {
                        if (stop.ReconcileType == ReconcileType.Departure)
                        {
                            result = "AdHocDepotDashboard_DepartReconcileLabel";
                        }
                        else if (stop.ReconcileType == ReconcileType.Arrival)
                        {
                            result = "AdHocDepotDashboard_ArriveReconcileLabel";
                        }
                    }

                }
                return Localization.GetString(result);
            }
        }

        public bool ShowMeasures => Route.SelectedItem.HasMeasures;

        public override bool ShowTimerForPage => TimeSpentAtStopUtil.ShowTimeForStop(Config, Route?.SelectedStop);

        /// <summary>
        ///     Gets the current time for page.
        /// </summary>
        /// <value>
        ///     The current time for page.
        /// </value>
        public override string CurrentTimeForPage => TimeSpentAtStopUtil.FormatStopTime(Route?.SelectedStop);

        /// <summary>
        ///     Gets the update time for page.
        /// </summary>
        /// <value>
        ///     The update time for page.
        /// </value>
        public override bool UpdateTimeForPage => TimeSpentAtStopUtil.UpdateTimeForStop(Route?.SelectedStop);

        /// <summary>
        /// True only off iOS, in 2020 mode, with a positive image limit, at an arrived customer
        /// stop that has items and at least one job holding a non-empty item; a stop with no jobs
        /// gives false because All over an empty list is true.
        /// </summary>
        public bool PhotosVisible => !ExtDevice.iOS && Config.Is2020Mode && Config.MaxImagesPerStop > 0 && Route.SelectedStop.Status == RoutingStatus.ARRIVE &&
            !Route.SelectedStop.IsStartOrFinalDepot && Route.SelectedStop.HasItems &&
            !Route.SelectedStop.Jobs.All(j => j.Items.All(i => i.IsEmpty));

        private string PreviouslySwipedId { get; set; }

        public ItemTierModel ItemToScroll { get; set; }

        /// <summary>
        /// True as soon as any visible item is checked; a null list gives false.
        /// </summary>
        public bool CheckBoxItemIsVisible => Items != null && Items.Any(o => o.IsSelected);

        public override bool DisableSwipeGesture
        {
            get
            {
                return _disableSwipeGesture;
            }
            set
            {
                _disableSwipeGesture = value;
                OnPropertyChanged(nameof(DisableSwipeGesture));
            }
        }

        /// <summary>
        /// A new ItemStatusUtil is built on every access, so it carries no state between calls.
        /// </summary>
        protected ItemStatusUtil ItemStatusUtil => new ItemStatusUtil(Container);

        /// <summary>
        /// Created on first use and then reused for the life of this view model.
        /// </summary>
        protected RestoreUtil RestoreUtil => _restoreUtil ?? (_restoreUtil = new RestoreUtil(Container));

        public virtual bool AllowServiceItems
        {
            get
            {
                if (Route?.SelectedStop != null)
                {
                    // A null selected job counts as not cancelled, so only the stop status or load
                    // cart mode decides in that case.
                    return ((Route.SelectedStop.Status == RoutingStatus.ARRIVE || IsLoadCart) && Route?.SelectedJob?.Status != RoutingStatus.Cancelled);
                }
                return false;
            }
        }

        public virtual bool AllowPartialItemCheck => true;

        /// <summary>
        /// Row height depends on which of the five optional item cell lines are configured.
        /// </summary>
        public override int GetListRowHeight()
        {
            return LayoutHelper.GetListRowHeightForOptionalRows(Config.ItemCellLine1, Config.ItemCellLine2, Config.ItemCellLine3, Config.ItemCellLine4, Config.ItemCellLine5);
        }

        /// <summary>
        /// Built once with the id of the stop selected at first access and kept after that.
        /// </summary>
        protected BarcodeAuditUtil BarcodeAuditUtil => _scanAuditUtil ?? (_scanAuditUtil = new BarcodeAuditUtil(Route.SelectedStop.Id));

        /// <summary>
        /// Options are added in a fixed order, so the menu reads item forms, job forms, enter
        /// barcode, photos, select all, stop summary, then print receipt, each only when its
        /// condition holds.
        /// </summary>
        public PopupListDialog CreateToolBarDialog()
        {
            var dialog = new PopupListDialog { Title = "ItemOptions_Title" };

            var items = Items.CheckedEntries;

            // Item form options need exactly one checked row; with none or several they are left
            // out.
            if (items.Count == 1)
            {
                if (items[0] is ItemTierModel itemTier)
                {
                    AddOptionalItemFormMenu(dialog, itemTier.Item);
                }
            }

            // Job form options appear only when completion works at stop level.
            if (Config.RouteCompleteOperation == CompleteOperation.Stop)
            {

                var selectedJob = Route?.SelectedJob;

                AddOptionalJobFormMenu(dialog, selectedJob);
            }

            if (EnterBarcodeOptionIsVisible && items.Count == 1)
            {
                dialog.AddOption("ItemList_EnterBarcode", EnterBarcode);
            }

            if (PhotosVisible)
            {
                // The photo list is gathered when the option is tapped, from the unfiltered items,
                // so rows hidden by a filter are still included.
                dialog.AddOption("Photos_PageTitle",
                    () =>
                    {
                        // get a list of the non-empty items
                        var nonEmptyItems =
                            UnfilteredItems.Select(i => (i as ItemTierModel)?.Item)
                                .Where(i => !i.IsEmpty)
                                .ToList();

                        PhotosView.Launch(Container, nonEmptyItems);
                    });
            }

            if (Items?.Any() == true)
            {
                // The caption and the toggle direction are fixed when the menu is built: if every
                // visible row is selected the option deselects all, otherwise it selects all.
                var allItemsSelected = Items.All(i => i.IsSelected);
                dialog.AddOption(allItemsSelected ? "Common_DeselectAll" : "Common_SelectAll",
                    () => SelectAllItems(!allItemsSelected));
            }

            if (Route.SelectedStop.IsCustomerStop)
            {
                dialog.AddOption("StopSummary_Title", () => StopSummaryView.Launch(false));
            }

            if (HasVueStopReceipts)
            {
                dialog.AddOption("ThreeDotMenu_PrintReceipt", () => ShowReceipt(true));
            }

            return dialog;
        }

        private bool HasVueStopReceipts
        {
            get
            {
                var formatReceiptService = Resolver.Resolve<IFormatReceiptService>();
                // Both receipt flags must be set on the resolved service; a missing service hides
                // the option.
                return formatReceiptService != null &&
                       formatReceiptService.HasVueReceipts &&
                       formatReceiptService.HasStopReceipts;
            }
        }

        private void ShowReceipt(bool duringStop = false)
        {
            // The receipt page's close callback pops it off the navigation stack, and the push is
            // posted to the main thread because it changes the UI.
            var receiptPage = ReceiptWebView.CreateReceiptView(Container, Route.SelectedStop,
                ReceiptFormatType.Print, async () =>
                {
                    await Navigation.PopAsync();
                }, false, duringStop);

            Device.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PushAsync(receiptPage);
            });
        }

        #region Optional
        /// <summary>
        ///     Adds the optional forms options for the item
        /// </summary>
        /// <param name="dialog"></param>
        /// <param name="item"></param>
        private void AddOptionalItemFormMenu(PopupListDialog dialog, Item item)
        {
            AddOptionalFormMenu(dialog, item);
        }

        private void AddOptionalJobFormMenu(PopupListDialog dialog, Job job)
        {
            AddOptionalFormMenu(dialog, job);
        }

        private void AddOptionalFormMenu(PopupListDialog dialog, EntityBase entityObj)
        {
            // Nothing is added unless the item or job has at least one optional form name.
            if ((entityObj is Item item && FDUtil.ItemOptionalFormNames(item).Any())
                || (entityObj is Job job && FDUtil.JobOptionalFormNames(job).Any()))
            {
                // Finished and draft forms are only looked up in delivery mode, so outside it only
                // the plain caption is shown.
                var hasFinished = Config.IsDeliveryMode &&
                                  FDFormInstanceUtil.HasFinishedForms(entityObj, FDFormInstanceType.Optional);
                if (hasFinished)
                {
                    // The finished-forms entry opens the review dialog with finishedOnly set to
                    // true.
                    dialog.AddOption(entityObj is Item ? "Common_OptionForms_Finished" : "Common_OptionJobForms_Finished", () => { ShowDialog(entityObj, true); },
                        false);
                }

                var hasDrafts = Config.IsDeliveryMode &&
                                  FDFormInstanceUtil.HasDrafts(entityObj, FDFormInstanceType.Optional);
                // The caption picks item or job wording, and the Tagged variant when drafts exist;
                // hasDrafts is also passed to AddOption.
                string caption =
                    entityObj is Item
                        ? (hasDrafts ? "Common_OptionForms_Tagged" : "Common_OptionForms")
                        : (hasDrafts ? "Common_OptionJobForms_Tagged" : "Common_OptionJobForms");
                dialog.AddOption(caption, () => { ShowDialog(entityObj); }, hasDrafts);
            }
        }

        private Task ShowDialog(EntityBase entityObj, bool finishedOnly = false)
        {
            // Callers invoke this from menu lambdas and do not await the returned task.
            return new ReviewFormsDialog(entityObj, FDFormInstanceType.Optional, finishedOnly).ShowAsyncOnUI();
        }
        #endregion  

        protected override void SetActionButtonCollection(ItemTierModel itm)
        {
            // Only a builder delegate is stored, so the buttons are computed when the row asks for
            // them and reflect the item's status at that time.
            itm.SwipeButtonListBuilder = BuildSwipeButtonList;
        }

        public override IEnumerable<SwipeTierModelBase> LoadItems()
        {
            var items = base.LoadItems();
            items.Cast<ItemTierModel>().ForEach(itModel =>
            {
                // A row may be swiped left to right only when the stop allows servicing items and
                // the item permits manual completion; SwipeToActionItem checks the same pair again
                // before acting.
                itModel.BlockLeftToRightSwipeGesture = !AllowServiceItems || !ItemStatusUtil.ItemManualCompleteEnabled(itModel.Item);
                SetActionButtonCollection(itModel);
            });
            // Highlighting is applied after every row has been configured.
            SetHighlight(RouteLevel.Item);

            return items;
        }


        private ActionButtonCollection BuildSwipeButtonList(SwipeListTierBase tmb)
        {
            var item = ((ItemTierModel)tmb).Item;
            var stop = item.ParentStop;

            var buttonActions = GetAvailableStatusesForItem(item);

            var ret = new ActionButtonCollection(buttonActions);

            // AlwaysAllowSwipe is set only for pending items when swipe undo is on, and it is true
            // only while the stop is in the ARRIVE status.
            if (item.Status == RoutingStatus.PENDING && IsSwipeUndoEnabled)
            {
                ret.AlwaysAllowSwipe = stop.Status == RoutingStatus.ARRIVE;
            }

            return ret;
        }

        public void LeftToRightSwipeAction(string tierId, Action callback)
        {
            var selectedItm = Items.GetById(tierId);

            if (selectedItm is ItemTierModel itModel)
            {
                // Items on a depot stop skip the BreakOrServicePallet call; other items go ahead
                // only when it returns false.
                if (itModel.Item.ParentStop?.IsDepot == true || BreakOrServicePallet(itModel) == false)
                {
                    // Busy is set before posting to the main thread and cleared in finally, so a
                    // failing completion still releases the busy state.
                    SetBusy(true);
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            await CompleteOrShowBarcodeMessage(new List<ItemTierModel> { itModel }, callback);
                        }
                        finally
                        {
                            SetBusy(false);
                        }
                    });
                }
            }
        }

        private async Task CompleteItem(string tierId, bool checkAllItems = false)
        {
            // checkAllItems searches the unfiltered list so that a row hidden by the current
            // filter can still be completed.
            var list = checkAllItems ? UnfilteredItems : Items;
            if (list == null)
            {
                return;
            }

            // An unknown tier id is logged and ignored rather than thrown.
            if (!(list.GetById(tierId) is ItemTierModel itModel))
            {
                Logger.Error($"Item Tier ID {tierId} not found in list");
                return;
            }

            await CompleteItems(new List<ItemTierModel> { itModel });
        }

        private async Task CompleteItems(List<ItemTierModel> itemsToComplete)
        {
            // A null or empty list does nothing.
            if (itemsToComplete?.Any() != true)
            {
                return;
            }

            await PerformCompleteItems(itemsToComplete);
        }

        private async Task PerformCompleteItems(IEnumerable<ItemTierModel> itemsToComplete)
        {
            foreach (var itModel in itemsToComplete)
            {
                // Route.SelectedItem is set for each item in turn before its status is changed.
                Route.SelectedItem = itModel.Item;

                // An empty item in a job calls AddItem and returns, so any items after it in the
                // list are not processed in this call.
                if (Route.SelectedItem.ParentJob is Job parentJob && itModel.Item.IsEmpty)
                {
                    AddItem(parentJob, "", true);
                    return;
                }

                // The status call reports through callbacks, so this source turns the success or
                // failure callback into something the loop can await.
                var tcs = new TaskCompletionSource<bool?>();

                if (Route.SelectedItem.ParentStop.IsReconcileStop)
                {
                    // On reconcile stops ALLITEMS is used unless the currently selected stop is
                    // not a reconcile stop and the item is scanned and not a pallet surrogate, in
                    // which case LASTITEM is used.
                    var lastItem = ItemStatusUtil.CompleteOption.ALLITEMS;
                    if (!Route.SelectedStop.IsReconcileStop && (itModel.Item.IsScanned) && !(itModel.Item is PalletSurrogate))
                    {
                        lastItem = ItemStatusUtil.CompleteOption.LASTITEM;
                    }
                    await ItemStatusUtil.SetItemStatus(itModel.Item, RoutingStatus.COMPLETE, lastItem,
                        () => tcs.SetResult(true), () => tcs.SetResult(false));
                }
                else
                {
                    // For a pallet surrogate, each child item takes the surrogate's scan flag, is
                    // marked as serviced on pallet when it has pallet info, and is completed
                    // through Routing before the surrogate's own status is set.
                    if (itModel.Item is PalletSurrogate itemSurrogate)
                    {
                        foreach (var item in itemSurrogate.Items)
                        {
                            item.IsScanned = itModel.Item.IsScanned;

                            if (item.PalletInfo != null)
                            {
                                item.PalletInfo.ServicedOnPallet = true;
                            }

                            Routing.SetCompleteForItem(item);
                        }
                    }

                    await ItemStatusUtil.SetItemStatus(itModel.Item, RoutingStatus.COMPLETE, ItemStatusUtil.CompleteOption.ALLITEMS,
                        () => tcs.SetResult(true), () => tcs.SetResult(false));
                }

                // The loop moves on only after one of the two callbacks fires; the true or false
                // result is not inspected, so a failure does not stop the remaining items.
                await tcs.Task;
            }
        }

        private void SwipeUndoEnabled(string tierId)
        {

            // When swipe undo is off this method does nothing, not even recording the swiped id.
            if (IsSwipeUndoEnabled)
            {
                var item = Items.GetById(tierId) as ItemTierModel;

                // Swiping an item that is no longer pending calls RemovePreviousSwipe before the
                // new swipe is recorded.
                if (item.Item.Status != RoutingStatus.PENDING)
                {
                    RemovePreviousSwipe();
                }

                if (item.CanChangeStatus)
                {
                    item.IsSwipeUndoVisible = true;
                }

                // The id is stored so the next swipe can find the one before it.
                PreviouslySwipedId = tierId;
            }
        }

        public void SwipeToActionItem(string tierId, ClickEventArgs.SwipeDirection direction, Action callback)
        {
            switch (direction)
            {
                case ClickEventArgs.SwipeDirection.LeftToRight:
                    {
                        var itemModel = Items.GetById(tierId) as ItemTierModel;
                        // The conditions are checked again at swipe time because they can change
                        // after the rows were loaded.
                        if (AllowServiceItems && ItemStatusUtil.ItemManualCompleteEnabled(itemModel.Item))
                        {
                            LeftToRightSwipeAction(tierId, callback);
                        }

                        break;
                    }

                // A right-to-left swipe only selects the row; it changes no status.
                case ClickEventArgs.SwipeDirection.RightToLeft:
                    SetSelectedItemByTierId(tierId);
                    break;
            }
        }

        private ItemTierModel SetSelectedItemByTierId(string tierId)
        {
            if (Items != null)
            {
                // Checked rows are cleared first, and the notifications that follow refresh the
                // status icon, the list checks and the mass select buttons.
                Items.ClearCheckedItems();

                OnPropertyChanged(nameof(StatusIconIsVisible));
                // this forces an update to the UI
                OnListEntryCheckUpdate();

                // Refreshes the mass select buttons on screen
                ItemPropertiesChanged();

                var itemTierModel = Items.GetById(tierId) as ItemTierModel;
                if (itemTierModel != null)
                {
                    // Setting null first makes the next assignment a change from null, even when
                    // the same item was already selected.
                    Route.SelectedItem = null;
                    Route.SelectedItem = itemTierModel.Item;
                    return itemTierModel;
                }

                // Reached only when the id is not in the visible list; the method then returns
                // null.
                Logger.Error($"Item Tier ID {tierId} not found in list");
            }

            return null;
        }

        public override void ActionButtonClick(string tierId, int actionType)
        {
            ProcessActionButtonClick(tierId, actionType);
        }

        #region Back Button Handlers

        /// <summary>
        /// In load cart mode, except on the pallet content screen, the discard prompt is shown and
        /// true is returned; in every other case false is returned and nothing is shown.
        /// </summary>
        internal virtual bool OnLeavingPage()
        {
            // new load cart mode cancel prompt
            if (IsLoadCart && !(this is PalletContentViewModel))
            {
                //Prompt Load cart cancel dialog message box
                var messageBox = new YesNoDialog
                {
                    Message = "LoadCart_DiscardProgressPrompt",
                    OnYes = () =>
                    {
                        // Discarding the cart and returning to the stop list happen only when the
                        // user answers yes; answering no leaves the user on this page.
                        Resolver.Resolve<LoadCartUtil>().DiscardLoadingCart();
                        Navigation.ReturnToPage<StopListPage>(false);
                    }
                };

                // Launch dialog.
                messageBox.Show();

                return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Processes the action for all items.
        /// </summary>
        /// <param name="lastClicked">The tierId that initiated the process.</param>
        /// <param name="actionType">The action type.</param>
        public void ProcessActionForAll(string lastClicked, int actionType)
        {
            // Passing true as the third argument is the only difference from the single-row
            // ActionButtonClick path.
            ProcessActionButtonClick(lastClicked, actionType, true);
        }
    }
}
