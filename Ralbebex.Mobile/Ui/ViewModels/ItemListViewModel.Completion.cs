/*
 * Handles what happens after an item, stop, job or trip is finished, along with restoring items
 * and scans of barcodes that match no item. For an item, it updates the service quantity, marks
 * the item complete when warranted, saves it, beeps, and then refreshes the list on the main
 * thread. For a stop, the completion routine either runs directly or is handed to the geostop
 * field-data forms as their submit callback. For unknown barcodes, a chain of checks runs in
 * order, and the first one that matches acts and returns.
 */
#region using

using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Util;
using Ralbebex.Mobile.Ui.Views;
using Xamarin.Forms;

#endregion using

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public partial class ItemListViewModel : ItemListBaseViewModel, IDelayedItemOpProcessor
    {
        #region Methods

        protected void AfterProcessNonPartialCreditItems(ItemTierModel itemTM, Item item, SyncResponsePurpose purpose)
        {
            // This is async void and is called without being awaited, so the main-thread UI work
            // below is queued without waiting out the 50 ms delay before the beep.
            async void CompleteBeep()
            {
                await Task.Delay(50);
                PlatformSpecificService.CompleteBeep();
            }

            var complete = true;
            // increment item quantity unless the scan completes the item
            if (purpose.ScanCompletesItemEnabled || item.IsPartialItem) {
                // With a quantity of 0, `complete` stays true, so the item is always marked
                // complete on this path.
                item.UpdateServiceQty(0);
            }
            else {
                // Only when UpdateServiceQty(1) returns true is the item marked complete;
                // otherwise only its quantity changes.
                complete = item.UpdateServiceQty(1);
            }
            if (complete) {
                Routing.SetCompleteForItem(item);
            }
            item.FieldDataCollected = true;
            // Now update the item and the item list
            Resolver.Resolve<IDatabaseService>().Update(item);
            //log info
            if (item.Status != RoutingStatus.FutureExceptionOnAttempt)
                Logger.Information(item.GetServiceItemLogInfo(itemTM.QuantityInfo));

            CompleteBeep();
            // All list and property updates run on the main thread, and SetBusy(false) comes last
            // so the busy state clears only after the list has been refreshed.
            Device.BeginInvokeOnMainThread(() => {
                Items.ClearOneCheckedEntry();
                Items.ClearCheckedItems();
                itemTM.OnPropertiesChanged();
                OnPropertyChanged(nameof(RightInfo));
                // In 2020 mode the filter check for the completed item is skipped.
                if(!Config.Is2020Mode)
                    CheckFilter(item.Id);
                ResetItems();
                RefreshList();
                ItemPropertiesChanged();
                SetBusy(false);
            });
        }

        protected async void CompleteJob(Job job)
        {
            // Job completion runs on a thread-pool thread, and navigation back to the job list
            // waits for it to finish.
            await Task.Run(() => Routing.SetCompleteForJob(job));
            Navigation.ReturnToPage<JobListPage>(false);
        }

        protected async void EndTrip(RouteUtil routeUtil)
        {
            // The trip helper receives SetBusy to toggle the busy state and a callback that
            // returns to the dashboard.
            await routeUtil.EndTrip(Route, SetBusy, () => Navigation.ReturnToPage<DashboardView>(false));
        }

        protected async void CompleteStop(Stop stop)
        {
            // Completes the stop in the background and then returns to the stop list; this runs
            // either directly or after the forms are submitted.
            Action onSubmit = async () => {
                await Task.Run(() => Routing.SetCompleteForStop(stop, false, false, false, null));
                Navigation.ReturnToPage<StopListPage>(false);
            };

            // determine if geostop status for the stop is FutureExceptionOnAttempt
            if (
                stop.IsCustomerStop && Config.EnableGeoStops &&
                stop.GeoStops.Where(s => s.Id != stop.Id).All(
                    s => s.HasFinalStatus ||
                         s.Status == RoutingStatus.Attempted
                )
            ) {
                // The branch is entered when every other geostop is final or Attempted, and also
                // when there are no other geostops, because All is true for an empty sequence.
                stop.GeostopFutureStatus = RoutingStatus.FutureExceptionOnAttempt;
                // The form targets this stop plus any geostops marked OkToSendGeoStopStatus.
                var geoStopIdsList = stop.GeoStops.Where(
                        s =>
                            s.OkToSendGeoStopStatus ||
                            s.Id == stop.Id
                    )
                    .ToList();

                // Here the stop is completed only through onSubmit, so it happens only if the form
                // is submitted.
                await FieldDataService.ShowFieldDataForms(
                    "On_GeoComplete",
                    RouteLevel.Stop,
                    geoStopIdsList,
                    onSubmit,
                    null,
                    false
                );
            }
            else {
                onSubmit();
            }
        }

        protected void CloseNonPartialCreditItems(List<Item> nonPartialCreditItems)
        {
            // Runs once BeginJobIfRequired has dealt with the parent job, and takes exactly one of
            // three paths.
            Action onDone = () => {
                if (Config.Is2020Mode) {
                    Device.BeginInvokeOnMainThread(async () => {
                        // The last argument is true unless the selected stop is a reconcile stop.
                        await new StopCloseItemUtil(Container, nonPartialCreditItems)
                            .CloseItems(
                                () => AfterClose2020Items(nonPartialCreditItems),
                                false,
                                !Resolver.Resolve<IRoute>().SelectedStop.IsReconcileStop
                            );
                    });
                    return;
                }
                // A single item becomes the selected item, gets EXCEPTION status off the UI
                // thread, and is removed from the list through the status callback.
                if (nonPartialCreditItems.Count == 1) {
                    Route.SelectedItem = nonPartialCreditItems[0];
                    Task.Run(async () => await ItemStatusUtil.SetItemStatus(
                        Route.SelectedItem,
                        RoutingStatus.EXCEPTION,
                        ItemStatusUtil.CompleteOption.None,
                        () => RemoveListItem(Route.SelectedItem.Id),
                        null
                    ));
                    return;
                }
                // With several items, each is removed from the list and given an exception status
                // directly, then the list is reset once.
                nonPartialCreditItems.ForEach(i => {
                    RemoveListItem(i.Id);
                    Routing.SetExceptionForItem(i);
                });
                ResetItems();
            };
            // The list must be non-empty, since First() throws on an empty list; the job is taken
            // from the first item.
            BeginJobIfRequired(nonPartialCreditItems.First().ParentJob, onDone, null);
        }

        protected void OnItemsRestored(IEnumerable<Item> itms)
        {
            Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_RESTORE_ITEMS);
            itms.ForEach(i => {
                // Items that were added get removed, and every other item is restored on its own.
                if (i.IsAdded) {
                    RestoreUtil.RemoveItem(i);
                    return;
                }
                RestoreUtil.RestoreItems(new List<Item> { i }, false);
            });
            ResetItems(true);
            ResetItems();
            OnPropertyChanged(nameof(Items));
            OnPropertyChanged(nameof(RightInfo));
        }

        protected void CompleteItemCount(List<Item> items, List<string> texts, Action<IEnumerable<Item>> completeActionCallback)
        {
            // texts[0] must be an integer, or int.Parse throws. For example, "3" with 5 items
            // passes the first 3, and 0 or a negative count passes none.
            var count = int.Parse(texts[0]);
            completeActionCallback(items.Take(count));
        }

        protected void ProcessUnknownBarcode(Stop stop, string barcode, bool isScanned, bool hasEmptyJob)
        {
            // The parse result is discarded; only the isGS1Barcode flag is used below.
            GS1BarcodeParser.ParseBarcode(barcode, out bool isGS1Barcode);
            // Reconcile stops are handled before any other check.
            if (stop.IsReconcileStop) {
                ProcessUnknownReconcileBarcode(stop, barcode, isScanned);
                return;
            }
            // note this only applies when line number parsing is enabled on this device.
            if (Config.ParseLineNumbers &&
                T2020BarcodeParser.ParseLineNumber(barcode, null)?.LineNumber == null) {
                Logger.Warning($"Barcode parsing -- match not found: barcode '{barcode}'");
                BadBeep();
                return;
            }
            // In 2020 mode, a non-GS1 barcode outside load cart becomes a new item when adding is
            // enabled or the job is empty.
            if (Config.Is2020Mode && (Config.EnableAddItem || hasEmptyJob) && !isGS1Barcode && !IsLoadCart) {
                AddItem(null, barcode, false, isScanned, true);
                return;
            }
            // In load cart, a barcode that belongs to another stop brings up a warning naming that
            // stop.
            if(IsLoadCart && TryFindItem(barcode, out var existingItem)) {
                var loadCart = new WarningDialog();
                loadCart.PlayBadBeep = true;
                loadCart.RawMessage = Localization.Format("LoadCart_BarcodeFoundOnOtherStop", existingItem.ParentStop.StopName, barcode);
                loadCart.Show();
                return;
            }
            if (isGS1Barcode) {
                // GS1 barcodes are shown in their human-readable form.
                ShowWarning("ItemSelect_GS1BarcodeNotFound", GS1BarcodeParser.GetHumanReadableGS1Barcode(barcode));
                return;
            }
            // This is the fallback for any barcode that none of the checks above handled.
            ShowWarning("ItemSelect_BarcodeNotFound", barcode);
        }

        #endregion Methods
    }
}
