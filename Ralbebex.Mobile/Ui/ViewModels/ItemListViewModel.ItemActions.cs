/*
 * Implements the item-level actions of the item list screen: closing or adjusting items, breaking
 * pallets, restoring items, handling entered or unknown barcodes, and adding ad hoc items to a
 * job. Most actions show a dialog first and do their work in its OnOk or OnCancel callback, then
 * call ResetItems and RefreshList so the list reflects the changed route data. Unknown barcodes
 * flow from ItemScanNotFound through ProcessUnknownBarcode, either to a reconcile branch chosen by
 * stop type and reconcile type or to AddItem, which picks a parent job before pushing
 * AddItemsPage. Stop completion branches on delivery mode, depot kind and Is2020Mode to choose
 * between payments, a stop summary, completing the stop, or field data forms. The shared state is
 * the route's selected stop, the Items and UnfilteredItems collections, and ItemFilter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Models;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Ui.Views.Payments;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Routing.Interfaces;
using Unity;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.UiControls;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Filters;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Ui.Views.Xaml;
using Stop = Ralbebex.Mobile.Routing.Model.Models.Stop;
using Item = Ralbebex.Mobile.Routing.Model.Models.Item;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public partial class ItemListViewModel : ItemListBaseViewModel, IDelayedItemOpProcessor
    {
        /// <summary>
        /// Shows the "On_Complete" field data forms at stop level as an async void call, so callers
        /// cannot await it. The callback passed in posts the return to StopListPage onto the main
        /// thread through BeginInvokeOnMainThread.
        /// </summary>
        private async void ShowFieldDataForms(Stop stop)
        {
            await FieldDataService.ShowFieldDataForms("On_Complete", RouteLevel.Stop, stop.StopType, stop, stop.Id, () =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Navigation.ReturnToPage<StopListPage>(false);
                });
            }, null, stop.StopName);
        }

        /// <summary>
        /// Decides what follows a stop close. In delivery mode it goes straight back to the stop
        /// list. Depots are reconciled first, and intermediate, final and ad hoc depots end there.
        /// In Is2020Mode the stop field data runs, and its callback chooses payments, a summary or
        /// completing the stop. Otherwise the generic field data forms are shown.
        /// </summary>
        private async void OnStopCloseFinished()
        {
            // There is no need for a close 'Stop' page when on a delivery route.
            if (Config.IsDeliveryMode)
            {
                // Awaited, so the return below happens only after the page pop has run on the main
                // thread.
                await Device.InvokeOnMainThreadAsync(() =>
                {
                    Navigation.ReturnToPage<StopListPage>(false);
                });
                return;
            }

            var stop = Route.SelectedStop;
            if (stop.IsDepot)
            {
                // Reconciliation runs for any depot before the checks below decide whether
                // navigation continues.
                var reconcileService = GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve<IReconcileService>();            
                reconcileService.DoStopReconciliation(Route.SelectedStop);

                // ad hoc depot pages handle navigation after reconcile
                if (stop.IsAdHocDepot)
                {
                    return;
                }
            }
            // Intermediate and final depots stop here, so only stops that are none of these, such
            // as a start depot or a customer stop, reach the completion logic below.
            if (stop.IsIntermediateDepot || stop.IsFinalDepot)
            {
                return;
            }

            // Resolved before the callback so the closure can complete the stop directly.
            var stopUtil = Container.Resolve<StopUtil>();

            if (Config.Is2020Mode)
            {
                await FDUtil.ShowStopFD(stop, "On_Complete", () =>
                {
                    // For a start depot the whole payment, summary and completion decision is
                    // skipped, so the field data callback does nothing further.
                    if (!stop.IsStartDepot)
                    {
                        // Does not apply to Start Depot
                        if (OkToShowPayments() == true)
                        {
                            // Payments take priority over every other completion path: when
                            // OkToShowPayments is true the payment list opens and the stop is not
                            // completed here.
                            GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_PAYMENTS);
                            Navigation.LaunchPageOnMainThread<PaymentListPage>();
                            return;
                        }
                        // Nothing is finished but some items are held open. If any item has a
                        // positive ActualPcs the summary opens for review; otherwise the stop is
                        // completed at once. For example, items with ActualPcs 0 and 0 complete
                        // the stop, while one item with ActualPcs 3 shows the summary.
                        if (!stop.HasFinishedItems && stop.HasKeepOpenItems)
                        {
                            //show summary
                            if (stop.Items.Any(i => i.ActualPcs > 0))
                            {
                                StopSummaryView.Launch(true);
                                return;
                            }

                            stopUtil.Complete2020Stop(stop);
                        }
                        else if (!stop.HasPendingItems || stop.HasKeepOpenItems)
                        {
                            //this case, There are no pending items. But there are may be scanned and selected items present
                            //In that case, user can revert scanned items also, and at same time can select a option from
                            //markup drop down to qualify remaining items.                            
                            //so checking there are any scanned/seleccted items, then show summary page
                            if (stop.HasCompletedItems || stop.HasScannedItems)
                            {
                                // The reason page is removed first so the summary replaces it
                                // rather than stacking on top of it.
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    Navigation.RemoveCurrentPage<AdjustItemReasonPage>();
                                    StopSummaryView.Launch(true);
                                });
                                return;
                            }
                            // No completed or scanned items remain to review, so the stop is
                            // completed without showing the summary.
                            stopUtil.Complete2020Stop(stop);
                        }
                    }
                });
                // The Is2020Mode path ends here; the field data forms below are used only when
                // that mode is off.
                return;
            }

            // Non-delivery stops outside Is2020Mode close through the generic field data forms,
            // which return to StopListPage when done.
            ShowFieldDataForms(stop);
        }

        /// <summary>
        /// Adjust item just as returns the item adjustment was initiated from"
        /// </summary>
        public void AdjustItem()
        {
            // Uses the first selected entry in Items. If none is selected, FirstOrDefault yields
            // null, and that null is what the overload receives.
            AdjustItem(Items.FirstOrDefault(i => i.IsSelected));
        }

        /// <summary>
        /// Sends a single item either to adjustment, when ItemUtil allows it under the current
        /// Config, or to the same CloseItems flow used for checked items, wrapped in a one-element
        /// list.
        /// </summary>
        public void CloseOrAdjustItem(Item item)
        {
            if (AllowItemToBeAdjusted(item))
            {
                // Wraps the item in a T2020ItemTierModel so it can be passed to AdjustItem like
                // the list's own entries.
                var tmb = new T2020ItemTierModel(item);
                AdjustItem(tmb);
            }
            else
            {
                var items = new List<Item>();
                items.Add(item);
                CloseItems(items);
            }
        }

        public bool AllowItemToBeAdjusted(Item item)
        {
            return ItemUtil.AllowItemToBeAdjusted(item, Config);
        }

        /// <summary>
        /// Partial credit page is editing an item to allow short quantity without changing item qty
        /// </summary>
        /// <param name="tmb"></param>
        public void PartialCreditItem(SwipeTierModelBase tmb)
        {
            // Only item tier models are handled; any other swipe model is ignored without
            // feedback.
            var itemTmb = tmb as ItemTierModel;
            if (itemTmb != null)
            {
                // The page is built by its own Resolve factory from the container and then
                // launched on the main thread.
                PartialCreditPage p = PartialCreditPage.Resolve(Container, itemTmb);

                Navigation.LaunchPageOnMainThread(p);
            }
        }

        public void BreakPallets(List<ItemTierModel> tmbs)
        {
            // Records whether more than one pallet is being broken, so that no BreakPallet call
            // switches the filter to a single pallet. A list of one behaves like a single swipe.
            var breakMultiple = tmbs.Count > 1;
            // Each pallet gets its own confirmation dialog, and nothing is broken until the user
            // confirms that pallet.
            tmbs.ForEach((tmb) => { BreakPallet(tmb, breakMultiple); });
        }

        /// <summary>
        /// Handle breaking a pallet after user swipes on an pallet.
        /// Shows a dialog to verify user wants to break the pallet and
        /// upon acceptance, of non-transactional pallets, attempts to get credentials for hh per winnow needs
        /// </summary>
        /// <param name="tmb">Tmb.</param>
        public void BreakPallet(SwipeTierModelBase tmb, bool breakMultiple = false)
        {
            PalletSurrogate ps;

            // Only an item tier model whose Item is a PalletSurrogate leads to the dialog; other
            // swipes do nothing.
            var itemTmb = tmb as ItemTierModel;
            if (itemTmb != null)
            {
                ps = itemTmb.Item as PalletSurrogate;
                if (ps != null)
                {
                    // The dialog's OnOk calls the PalletSurrogate overload, which does the actual
                    // break.
                    var d = new YesNoDialog()
                    {
                        RawMessage = Localization.Format("ItemList_VerifyBreakPallet", ps.ItemName),
                        OnOk = () => BreakPallet(ps, breakMultiple)
                    };
                    d.Show();
                }
            }
        }

        /// <summary>
        /// Performs the break on the main thread, with a busy indicator around the whole sequence.
        /// It stamps the pallet with the current time and stop id, copies reconcile flags to its
        /// items at a final depot, and saves all pallets of the serviced trip. It then optionally
        /// narrows the filter to this pallet and reloads the list.
        /// </summary>
        public void BreakPallet(PalletSurrogate palletSurrogate, bool breakMultiple = false)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                SetBusy(true, "ItemList_BreakingPallet");
                // BrokenDateTime uses local time through DateTime.Now, and BrokenOnStopId ties the
                // break to the selected stop.
                palletSurrogate.Pallet.BrokenDateTime = DateTime.Now;
                palletSurrogate.Pallet.BrokenOnStopId = Route.SelectedStop.Id;
                CopyPalletPropertiesToItems(palletSurrogate);

                // BuildUp injects container dependencies into a new writer. Every pallet of the
                // serviced trip is saved, not only the broken one.
                var w = Container.BuildUp(new Routing.Helpers.RouteDbWriter());
                w.SavePallets(Route.ServicedTrip.Pallets);

                //no filters if not breaking multiple
                if (!breakMultiple && ItemFilter.GuideByPurposeEnabled)
                {
                    // With guide by purpose on and a single break, the filter moves to the broken
                    // pallet. OnItemFilterChanged(null) applies that change before the reload.
                    ItemFilter.ChangeFilterToViewPallet(palletSurrogate.Pallet.PalletId);
                    OnItemFilterChanged(null);
                }

                // Reloads from the unfiltered source and redraws before the busy state is cleared.
                ResetItems(reloadUnfiltered: true);
                RefreshList();
                SetBusy(false);
            });
        }

        private void CopyPalletPropertiesToItems(PalletSurrogate palletSurrogate)
        {
            // Only at a final depot are the pallet's reconcile flags pushed down to each child
            // item. After the break, the children then carry the pallet's
            // ClosedDuringDepartReconcile and ArriveReconcileComplete values.
            if (Route.SelectedStop.StopType == StopTypes.FINALDEPOT)
            {
                palletSurrogate.Items.ForEach(i =>
                {
                    i.ClosedDuringDepartReconcile = palletSurrogate.ClosedDuringDepartReconcile;
                    i.ArriveReconcileComplete = palletSurrogate.ArriveReconcileComplete;
                });
            }
        }

        public bool HasCheckedItems
        {
            get
            {
                // True when at least one entry in the Items collection is selected; false for an
                // empty list.
                return Items.Any(i => i.IsSelected);
            }
        }

        /// <summary>
        /// Returns the items that have been checked by the list item checkbox.
        /// </summary>
        public List<Item> GetCheckedItems()
        {
            // Cast throws if a checked entry is not an ItemTierModel. Each entry is unwrapped to
            // its Item in CheckedEntries order.
            return Items.CheckedEntries.Cast<ItemTierModel>().Select(i => i.Item).ToList();
        }

        public void CloseCheckedItems()
        {
            CloseItems(GetCheckedItems());
        }

        /// <summary>
        /// This method takes a list of items and if the item is a pallet it is flattened.
        /// The orig pallet is replaced in the returning items with its children items.
        /// </summary>
        /// <param name="items">Items.</param>
        private List<Item> FlattenPallets(List<Item> items)
        {
            // For example, the input [pallet P holding items a and b; item c] gives [a, b, c]. P
            // itself is not kept, and a child that is itself a pallet is added as it is, without
            // being expanded.
            List<Item> flatItems = new List<Item>();
            foreach (var item in items)
            {
                if (item is PalletSurrogate)
                {
                    foreach (var i in (item as PalletSurrogate).Items)
                    {
                        flatItems.Add(i);
                    }
                } else
                {
                    flatItems.Add(item);
                }
            }
            return flatItems;
        }

        /// <summary>
        /// Display partial item list screen or specified item list view screen.
        /// </summary>
        /// <param name="tmbs">Tmbs.</param>
        public void CloseItems(List<Item> itemsToClose)
        {
            // Items that already carry partial credit are dropped first. The three branches cover
            // all, none or only some of the items being partially credited.
            var nonPartialCreditItems = itemsToClose.Where(i => !i.HasPartialCredit).ToList();
            // Every item is partially credited, so nothing is closed and only an alert is shown.
            // An empty input list also lands here, because its filtered count is zero too.
            if(nonPartialCreditItems.Count() == 0)
            {
                var d = (DialogBase)new AlertDialog();
                d.Message = "Item_PartialCredit";
                d.Show();
            }
            else if (nonPartialCreditItems.Count == itemsToClose.Count)
            {
                // 1+ item(s) only
                CloseNonPartialCreditItems(nonPartialCreditItems);
            }
            else
            {
                // Mixed - some items are partially credited and some not.
                // Let the user decide to partially credit all, or clear their decisions
                var d = (DialogBase)new ConfirmationDialog();
                // Confirming closes only the items without partial credit and leaves the partially
                // credited ones untouched. For example, 3 items with 1 partially credited closes
                // the other 2 after OK.
                d.Message = "Item_PartialCreditMultipleItems";
                d.OnOk = () => CloseNonPartialCreditItems(nonPartialCreditItems);
                d.Show();
            }
        }

        protected virtual void AfterClose2020Items(List<Item> itemsToClose)
        {
            // Once the first item's stop has no pending items or pallets left, navigation returns
            // to the count or list page. A null or empty list, or an item without a ParentStop,
            // does nothing.
            var stop = itemsToClose?.FirstOrDefault()?.ParentStop;
            if (stop != null && !stop.HasPendingItems && !stop.HasPendingPallets)
            {
                ReturnToItemCountOrList();
            }
        }

        /// <summary>
        /// To go back to ItemCountView if the page is available, otherwise go back to ItemListPage.
        /// </summary>
        protected void ReturnToItemCountOrList()
        {
            // Prefers ItemCountView when it is anywhere in the navigation stack, and otherwise
            // falls back to ItemListPage.
            if (Navigation.NavigationStack.Any(p => p is ItemCountView))
            {
                Navigation.ReturnToPage<ItemCountView>(true);
            }
            else
            {
                Navigation.ReturnToPage<ItemListPage>(true);
            } 
        }

        //--------------------Restore Items--------------------------------------
        
        public void RestoreItems(List<Item> items, bool specifyItemsCountToRestore = true, string scanValue = null)
        {
            // Empty input returns without a dialog. With specifyItemsCountToRestore the user picks
            // how many items to restore; otherwise a yes/no dialog restores all of them.
            // Cancelling either dialog records a non-empty scanValue as a duplicate barcode.
            if(!items.Any())
                return;

            var item = items.First();
            var title = "Restore_ItemMenuTitle";

            if (specifyItemsCountToRestore)
            {
                var dlg = new InputDialog() { Title = title, RawMessage = RestoreUtil.RestoreItemMessage(item) };
                // The picker ranges from 1 to items.Count, so for 4 items the user can choose 1 to
                // 4.
                dlg.Options.Add(new InputDialog.Option("Restore_SpecifyCount", 0)
                {
                    NumberPickerMinValue = 1,
                    NumberPickerMaxValue = items.Count
                });
                dlg.OnOk = (result) =>
                {
                    // The parsed count is clamped to items.Count, and Take keeps the first items
                    // in list order. Choosing 2 from [a, b, c] restores a and b.
                    var count = int.Parse(result[0]);
                    if (count > items.Count)
                        count = items.Count;

                    var selectedItemsToRestore = items.Take(count).ToList();    

                    RestoreUtil.RestoreItems(selectedItemsToRestore);
                    // The reset and refresh follow the restore so the list shows the restored
                    // items' new state.
                    ResetItems(true);
                    RefreshList();

                };
                dlg.OnCancel = () =>
                {
                    if (!string.IsNullOrEmpty(scanValue))
                        BarcodeAuditUtil.AddDuplicateBarcode(scanValue);
                };
                dlg.Show();
                return;
            }

            var yesNo = new YesNoDialog() { Title = title, RawMessage = RestoreUtil.RestoreItemsMessage(items.Count)};
            yesNo.OnOk = () =>
            {
                // Restores the whole list with false as the second argument, then reloads and
                // redraws the list.
                RestoreUtil.RestoreItems(items, false);
                ResetItems(true);
                RefreshList();
            };
            yesNo.OnCancel = () => 
            {
                if (!string.IsNullOrEmpty(scanValue))
                    BarcodeAuditUtil.AddDuplicateBarcode(scanValue);
            };
            yesNo.Show();
        }

        public async Task RestoreItem(string tierId, string scanValue = null)
        {
            // A null or empty tierId, or an id that does not resolve to an ItemTierModel in
            // UnfilteredItems, returns quietly without a dialog.
            if (string.IsNullOrEmpty(tierId))
                return;

            // The lookup uses UnfilteredItems, so an item hidden by the current filter can still
            // be restored.
            var tmb = UnfilteredItems.GetById(tierId) as ItemTierModel;
            if (tmb == null)
                return;

            var item = tmb.Item;

            var dlg = new YesNoDialog() { Title = "Restore_ItemMenuTitle", RawMessage = RestoreUtil.RestoreItemMessage(item) };
            dlg.OnOk = () =>
            {
                OnRestoreItemYes(item);
            };
            dlg.OnCancel = () =>
            {
                OnRestoreItemNo(item, scanValue);
            };
            await dlg.ShowAsync();
        }

        protected void OnRestoreItemYes(Item item)
        {
            // An item that was added ad hoc is removed rather than restored. Any other item is
            // restored, and a pallet brings its children along in the same call, so a pallet with
            // 2 children restores 3 entries.
            if (item.IsAdded)
            {
                RestoreUtil.RemoveItem(item);
            }
            else
            {
                var items = new List<Item>() { item };
                if (item is PalletSurrogate)
                {
                    items.AddRange((item as PalletSurrogate).Items);
                }
                RestoreUtil.RestoreItems(items, false);
            }
            ResetItems(true);
            RefreshList();
        }

        protected void OnRestoreItemNo(Item item, string scanValue)
        {
            // Unlike the cancel path in RestoreItems, this call passes true as the second argument
            // when recording the duplicate barcode.
            if (!string.IsNullOrEmpty(scanValue))
                BarcodeAuditUtil.AddDuplicateBarcode(scanValue, true);
        }

        //----------------Enter Barcode--------------------------------------

        public void EnterBarcode()
        {
            // Manual entry follows the scan path. An empty entry shows the no-barcode alert; a
            // match in the list goes through OnItemScanned with true as its last argument; no
            // match shows the not-found alert with the barcode.
            new BarcodeInputDialog()
            {
                Title = "ItemList_EnterBarcode",
                OkText = "Common_Confirm",
                OnOk = (texts) =>
                {
                    var barcode = texts[0];

                    if(string.IsNullOrEmpty(barcode))
                    {
                        ShowNoBarcodeAlert();
                        return;
                    }

                    // The match's TierId is passed to OnItemScanned; a null result means no entry
                    // matched.
                    var match = FindMatch(barcode);
                    if (match != null)
                    {
                        OnItemScanned(match.TierId, barcode, true);
                    }
                    else
                    {
                        Alert("ItemSelect_BarcodeNotFound", null, null, null, true, true, barcode);
                    }
                }
            }.Show();
        }

        // FOR UNIT TESTING
        private void ShowNoBarcodeAlert()
        {
            Alert("ItemList_NoBarcode");
        }

        //----------------Handle Item Not Found--------------------------------------

        /// <summary>
        /// Barcode not found event.  Display a toast or show dialog that the item is not in the list 
        /// based on the configured behavior.
        /// </summary>
        /// <param name="e"></param>
        public void ItemScanNotFound(string barcode, bool isScanned)
        {
            // A null or empty barcode is only logged as a warning, and nothing else happens.
            if (string.IsNullOrEmpty(barcode))
            {
                Logger.Warning("ItemListViewModel - ItemScanNotFound - Barcode is null or empty");
                return;
            }

            // The maximum length is read from the style service key "BarcodeMaxLength".
            int maxBarcodeLength = Container.Resolve<Ralbebex.Mobile.UiControls.Interfaces.IStyleService>().GetSize("BarcodeMaxLength", 1);

            Logger.Information(string.Format("Barcode {0} is not in the list; scanned = {1}", barcode, isScanned));

            var stop = Route.SelectedStop;

            // If on the depot with an empty job already added, then adding items, 
            // shouldn't append to the client-side audit file of promoted bad barcodes (or entered) since
            // they'll be promoted later
            bool hasEmptyJob = Config.Is2020Mode ? stop.Jobs.Any(j => j.IsEmpty) : false;

            // An over-long barcode only raises an alert: it is not audited, and no add or
            // reconcile step runs. With a maximum of 20, for example, a 21-character barcode stops
            // here.
            if (barcode.Length > maxBarcodeLength)
            {
                Alert("ItemSelect_BarcodeTooLong", null, null, null, true, false, maxBarcodeLength);
            }
            else
            {
                // The bad-barcode audit runs before the authorization check, so a barcode is
                // recorded even when adding is then refused.
                if (!hasEmptyJob)
                {
                    BarcodeAuditUtil.AddBadBarcode(barcode, isScanned);
                }

                // Without authorization to add items, the user gets the bad beep and, if scan
                // warnings are enabled, an alert.
                if (!stop.AuthorizedToAddItems)
                {
                    ShowWarning("ItemSelect_NotAuthorizedToAddItems", barcode);
                    return;
                }

                // #B48197 - Enable add item based on items in list
                var items = stop.Items;

                // The user must confirm before the unknown barcode is processed when three
                // conditions all hold: an authorized signer is required, pending items are not all
                // empty ones, and purpose guide by sequence is on. Otherwise the barcode is
                // processed directly.
                if(stop.AuthSignerRequired && !stop.HasJustEmptyPendingItems && Config.PurposeGuideBySeq != PurposeGuideBySeq.Off)
                {
                    var dlg = (DialogBase)new YesNoDialog();
                    dlg.Message = "ItemList_ItemNotScheduled";
                    dlg.MessageData = barcode;
                    dlg.OnOk = () => ProcessUnknownBarcode();
                    dlg.Show();
                }
                else
                {
                    ProcessUnknownBarcode();
                }
            }

            // Local function that captures stop, barcode and isScanned. Reconcile stops go to the
            // reconcile handling; all other stops open AddItem with the barcode and
            // goBackOnFirstFailure set.
            void ProcessUnknownBarcode()
            {
                if (stop.IsReconcileStop)
                {
                    ProcessUnknownReconcileBarcode(stop, barcode, isScanned);
                }
                else
                {
                    AddItem(barcode: barcode, scanned: isScanned, goBackOnFirstFailure: true);
                }
            }
        }

        protected void ProcessUnknownReconcileBarcode(Stop stop, string barcode, bool isScanned)
        {
            // Barcodes listed in ItemBarcodesToIgnore are refused first; the null-conditional
            // chain treats a null stop or a null list as not ignored. After that, Is2020Mode leads
            // to the type-specific handling, and the other mode only shows a not-found warning.
            if (stop?.ItemBarcodesToIgnore?.Contains(barcode) == true)
            {
                Alert("ItemList_ReconcileNotAllowed", null, null, null, true, false, barcode);
            }
            else if (Config.Is2020Mode)
            {
                ProcessUnknown2020ReconcileBarcode(stop, barcode, isScanned);
            }
            else
            {
                ShowWarning("ItemSelect_BarcodeNotFound", barcode);
            }
        }

        protected void ProcessUnknown2020ReconcileBarcode(Stop stop, string barcode, bool isScanned)
        {
            // STARTDEPOT reacts only when start-depot reconciliation is required; FINALDEPOT
            // always goes to arrive handling; ADHOCDEPOT follows its ReconcileType. Any other stop
            // type, or an ad hoc depot with another reconcile type, does nothing and gives no
            // feedback.
            switch (stop.StopType)
            {
                case StopTypes.STARTDEPOT:
                    if (Config.StartDepotReconciliationRequired)
                        ProcessUnknownDepartReconcileBarcode(barcode, isScanned, Config.EnableStartDepotReconciliationAddItem);
                    break;
                case StopTypes.FINALDEPOT:
                    ProcessUnknownArriveReconcileBarcode(barcode, isScanned, Config.EnableFinalDepotReconciliationAddItem);
                    break;
                case StopTypes.ADHOCDEPOT:
                    if (stop.ReconcileType == ReconcileType.ArrivalReconcile)
                    {
                        ProcessUnknownArriveReconcileBarcode(barcode, isScanned, Config.AdHocDepotArriveAddItemsEnabled);
                    }
                    else if (stop.ReconcileType == ReconcileType.DepartureReconcile)
                    {
                        ProcessUnknownDepartReconcileBarcode(barcode, isScanned, Config.AdHocDepotDepartAddItemsEnabled);
                    }
                    break;
            }
        }

        protected void ProcessUnknownDepartReconcileBarcode(string barcode, bool isScanned, bool addItemEnabled)
        {
            // Departure reconciliation shows the cannot-add warning and logs the barcode; no add
            // is offered.
            ShowWarning("T2020Reconcile_DepartureCannotAddItem", barcode);
            Logger.Information($"Unable to add item '{barcode}' during stop reconcile");
        }

        protected void ProcessUnknownArriveReconcileBarcode(string barcode, bool isScanned, bool addItemEnabled)
        {
            // Adding is offered only when the passed flag and CanReceive are both true, and the
            // dialog's OK starts AddItem without the review page. Otherwise a warning is shown.
            if(addItemEnabled && CanReceive)
            {
                new YesNoDialog()
                {
                    Message = "ItemList_ItemNotRecognized",
                    MessageData = barcode,
                    OkText = "AddItem_Title",
                    CancelText = "Common_Cancel",
                    OnOk = () => AddItem(barcode: barcode, showReviewPage: false, scanned: isScanned)
                }.Show();
            }
            else
            {
                ShowWarning("ItemList_ReconcileItemNotInList", barcode);
            }
        }

        // Added this method to centralized behavior for when the user
        // attempts to add an item that cannot be added to the route we are on.
        protected void ShowWarning(string message, string scannedValue)
        {
            // The bad beep always sounds; the alert appears only when Config.EnableScanWarnings is
            // on.
            BadBeep();

            if (Config.EnableScanWarnings)
            {
                Alert(message, null, null, null, true, false, scannedValue);
            }
        }

        //--------------------------------------------

        public void AddItem()
        {
            // Calls the full overload with its defaults: no job, an empty barcode, the review page
            // shown, and not scanned.
            AddItem(parentJob: null);
        }

        /// <summary>
        /// Ad-hoc add item
        /// </summary>
        /// <returns>The item.</returns>
        public async void AddItem(Job parentJob = null, string barcode = "", bool showReviewPage = true, bool scanned = false, bool goBackOnFirstFailure = false)
        {
            // Prevents stacking a second AddItemsPage when one is already the current page.
            if(Navigation.GetCurrentPage() is AddItemsPage)
            {
                return;
            }

            // When no job is passed, Is2020Mode uses the depot or customer rule. Otherwise the
            // first unfiltered item's ParentJob is used, or the stop's first job when the list is
            // empty.
            if (parentJob == null)
            {
                if (Config.Is2020Mode)
                {
                    parentJob = Get2020JobForAddItem();
                }
                else if (UnfilteredItems.Any())
                {
                    parentJob = ((ItemTierModel)UnfilteredItems.FirstOrDefault()).Item.ParentJob;
                }
                else
                {
                    parentJob = Route.SelectedStop.Jobs.First();
                }
            }
            // A customer stop without a job cannot take ad hoc items, so an alert is shown instead
            // of the page.
            if(parentJob == null && Route.SelectedStop.IsCustomerStop)
            {
                Alert("AddItem_NotPermitted");
                return;
            }

            // The last argument is a callback handed to AddItemsPage. The filter change inside it
            // applies only when purpose guide by sequence is on and the stop holds empty-job
            // purpose items.
            var v = AddItemsPage.Resolve(Container, null, parentJob, false, barcode, scanned, goBackOnFirstFailure, false, () =>
            {
                // Depot - Guide by item purpose ON
                // User scans an item in the depot stop, which is not loaded during the Reconcile process, and later adds as adhoc.
                // Check in such case, items list has empty item added and stop is loading type......clear item filter results
                // to make sure item list page, should not show up empty as if stop is empty.
                if (Config.PurposeGuideBySeq != PurposeGuideBySeq.Off)
                {
                    if(Route.SelectedStop.Items.Any(i => i.PurposeId == PurposeMap.EmptyJobPurposeId))
                    {
                        ItemFilter.Status = ItemFilter.ALL_STATUSES;
                        ItemFilter.ItemOption = ItemFilter.ALL_ITEMS;
                        ItemFilter.PurposeId = PurposeMap.EmptyJobPurposeId;
                    }
                }
            });
            
            // The page is pushed onto the current stack. The method is async void, so callers
            // cannot await the push.
            await Navigation.PushAsync(v);
        }

        protected Job Get2020JobForAddItem()
        {
            // Depots get a synthetic job that is created once and reused; customer stops choose
            // among their existing jobs.
            if(Route.SelectedStop.IsDepot)
            {
                return Get2020JobForDepotAddItem();
            }
            else
            {
                return Get2020JobForCustomerAddItem();
            }
        }

        /// <summary>
        /// Get the job to add items to for 2020.
        /// 
        /// If there is an empty 'receive' job, we will add to that first.
        /// </summary>
        /// <returns>The job.</returns>
        protected Job Get2020JobForCustomerAddItem()
        {
            // Scans jobs in order. The first allowed empty job is returned at once; otherwise the
            // first allowed job is kept. For jobs [A allowed, B not allowed, C allowed and empty]
            // the result is C; without C it is A; with no allowed job it is null.
            Job ret = null;

            var util = Container.BuildUp(new Routing.Helpers.T2020EmptyJobUtil());
            foreach (var j in Route.SelectedStop.Jobs)
            {
                if (util.AllowAddItemsToJob(j))
                {
                    if (j.IsEmpty)
                        return j;

                    if (ret == null)
                        ret = j;
                }
            }

            return ret;
        }

        /// <summary>
        /// Get a job to use for adding items to a depot stop
        /// </summary>
        /// <returns></returns>
        private Job Get2020JobForDepotAddItem()
        {
            // The job is created once and kept in _depotAddItemJob, so later adds reuse it and it
            // is added to the stop only once.
            if (_depotAddItemJob == null)
            {
                // The id embeds local time as hours, minutes, seconds and milliseconds, so
                // 14:03:27.512 gives "DEPOT-JOB_140327512". The same value serves as both JobId
                // and DispId.
                var id = $"DEPOT-JOB_{DateTime.Now.ToString("HHmmssfff")}";
                _depotAddItemJob = new Job()
                {
                    JobType = StopTypes.AdHoc,
                    Status = RoutingStatus.RequiredPendingActivity,
                    Added = true,
                    JobId = id,
                    DispId = id,
                    IsReconcileJob = true,
                    ParentStop = Route.SelectedStop
                };

                // Registered with the selected stop right after creation, with ParentStop already
                // set to that stop.
                Route.SelectedStop.AddJob(_depotAddItemJob);
            }

            return _depotAddItemJob;
        }
    }
}
