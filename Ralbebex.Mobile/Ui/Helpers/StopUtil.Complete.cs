/*
 * Completes a stop through a chain of prompts: pre-trip safety check, end odometer, driver count
 * page, completion field data forms, geo-stop completion forms when this is the last open geo
 * stop, and unload cart forms. After that the stop is reconciled and marked complete in routing on
 * background tasks. CompleteStop sets the stop's status and depart time to COMPLETE before the
 * prompts, and any cancel restores them; SetCompleteSuccess restores the earlier status before
 * handing the stop to routing. When a final depot completes the last stop of its trip, the trip
 * end runs: post-trip safety check, end odometer, then an end-trip call that needs a network
 * connection. Delays, voiding, scan availability, status availability and signer names are handled
 * here too.
 */
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Ui.Services;

namespace Ralbebex.Mobile.Ui.Helpers
{
    using Communication.Interfaces;
    using GARVEVEX.Foundation.Core.Extensions;
    using GARVEVEX.Foundation.Geolocation.Models;
    using Dvir;
    using FieldData;
    using Routing;
    using Routing.Interfaces;
    using Routing.Model;
    using Routing.Model.Enums;
    using Routing.Model.Scripts;
    using UiControls.SwipeElements;
    using ViewModels;
    using Views;
    using GARVEVEX.Foundation.Core;
    using GARVEVEX.Foundation.Core.Interfaces;
    using GARVEVEX.Foundation.Core.UnityExt;
    using GARVEVEX.Foundation.Geolocation;
    using GARVEVEX.Foundation.Geolocation.Interfaces;
    using GARVEVEX.Foundation.Scanning;
    using GARVEVEX.Foundation.Ui.Dialogs;
    using Routing.Model.Models.Payments;
    using Routing.Payments;
    using Unity.Builder;
    using UiControls.Enums;

    /// <summary>
    /// Utility functions for working with Stops.
    /// </summary>
    public partial class StopUtil : ServiceUtil
    {
        private static readonly double DEFAULT_GEOFENCE_RADIUS_MILES = 0.5; // 1/2 mile is set for default target zone radius

        /// <summary>
        /// The property extractor.
        /// </summary>
        protected PropertyExtractor PropertyExtractor { get; } = Resolver.Resolve<PropertyExtractor>();

        /// <summary>
        /// The format receipt service.
        /// </summary>
        protected IFormatReceiptService FormatReceiptService { get; } = Resolver.Resolve<IFormatReceiptService>();

        /// <summary>
        /// The field data utility.
        /// </summary>
        protected FieldDataUtil FDUtil { get; } = Resolver.Resolve<FieldDataUtil>();

        /// <summary>
        /// The geosense service
        /// </summary>
        protected IGeosenseService GeosenseService { get; } = Resolver.Resolve<IGeosenseService>();

        /// <summary>
        /// Passes the completion to routing. Full stop download is flagged only in 2020 mode when
        /// the stop has no post-stop operations. The callback reloads the stop list only outside
        /// 2020 mode, for a start depot whose arrive operation sets time clock status, and only if
        /// the current page is a StopListPage.
        /// </summary>
        private void SetCompleteForStop(Stop stop, bool checkOdC, bool isAutoComplete)
        {
            var isFullStopsDownloaded = Config.Is2020Mode && !HasPostStopOperations(stop);
            Routing.SetCompleteForStop(stop, checkOdC, isAutoComplete, isFullStopsDownloaded, () => {
                if (!Config.Is2020Mode && stop.IsStartDepot &&
                    Config.StartDepoArriveOperation == ArriveOperation.SetTimeClockStatus)
                {
                    (Navigation.GetCurrentPage() as StopListPage)?.ViewModel?.ResetItems(true);
                }
            });
        }

        /// <summary>
        /// True when a receipt needs archiving, a depart screen is required, or the stop is a
        /// customer stop with receipts enabled.
        /// </summary>
        private bool HasPostStopOperations(Stop stop)
        {
            return ReceiptNeedsArchiving(stop) || DepartScreenRequired(stop) ||
                (stop.IsCustomerStop && ReceiptsEnabledForStop(stop));
        }

        /// <summary>
        /// End handling of unload cart group. Resume do "Complete stop" operation.
        /// </summary>
        /// <param name="stop">The stop.</param>
        /// <param name="onSuccess">Complete function</param>
        /// <param name="onCancel">Cancel complete stop</param>
        /// <param name="manualComplete">Complete is triggered manually</param>
        internal async Task TriggerUnloadCartFD(Stop stop, Func<Task> onSuccess, Action onCancel = null, bool manualComplete = false)
        {
            // A null onSuccess becomes a no-op task, so the awaits below never call null.
            onSuccess = onSuccess ?? (() => Task.CompletedTask);
            var ucUtil = Resolver.Resolve<UnloadCartUtil>();
            // Forms are shown only for a member of a created unload cart group, and only when
            // completion is manual or this is the group's last stop. Example: an automatic
            // completion of a member that is not last skips the forms and goes straight to
            // onSuccess.
            var showFd = (manualComplete || ucUtil.IsTheLastStop(stop)) && ucUtil.IsGroupCreated && stop.IsUnloadCartMember;

            if (showFd)
            {
                // For a started group, onSuccess runs only after the "On_UnloadcartComplete" forms
                // finish, and onCancel is passed through to them. A group that was never started
                // is dismissed instead.
                if (ucUtil.IsStarted)
                {
                    await FDUtil.ShowStopFD(stop, "On_UnloadcartComplete", async () =>
                    {
                        await onSuccess();
                    }, onCancel);
                }
                else
                {
                    ucUtil.DismissGroup();
                    await onSuccess();
                }
            }
            else
            {
                await onSuccess();
            }
        }


        /// <summary>
        /// Confirm stop finish
        /// </summary>
        /// <param name="stop"></param>
        /// <param name="uiAction"></param>
        /// <param name="breakTimer"></param>
        public async Task SetComplete(Stop stop, Action uiAction = null, BreakTimer breakTimer = null, Action onCancel = null, bool isAutoComplete = false)
        {
            // The last action is recorded before the checks below, so it is updated even when
            // completion is then refused.
            Routing.UpdateLastActionForStop(stop, RoutingStatus.COMPLETE);

            // Reconcile stops skip this check; other stops stop here when
            // CanCompleteUnfinishedStop refuses them.
            if (!stop.IsReconcileStop && !CanCompleteUnfinishedStop(stop, Config))
                return;

            // In 2020 mode, an unfinished start depot with items that must be reconciled is not
            // completed. The driver is sent to the item list instead.
            if (Config.Is2020Mode && stop.IsStartDepot && stop.IsReconcileStop && !stop.HasFinishedAllItems && stop.ItemCount > 0 &&
                Config.StartDepotReconciliationRequired && Config.StartDepoArriveOperation != ArriveOperation.SetTimeClockStatus)
            {
                Navigation.LaunchPageOnMainThread<ItemListPage>();
                return;
            }

            var routeUtil = new RouteUtil(Container);
            // Completion starts only from the callback of the pre-trip safety check.
            routeUtil.CheckForPreTripSafetyCheck(stop.ParentTrip.ParentRoute, () =>
            {
                CompleteStop(stop, onCancel, uiAction, isAutoComplete);
            });
        }

        public void CompleteStop(Stop stop, Action onCancel, Action uiAction, bool isAutoComplete)
        {
            // The odometer decision is taken before the status changes below.
            var checkOdC = OdometerUtil.CheckOnCompleteStop(stop,Config);
            var previousStatus = stop.Status;

            // The stop shows as COMPLETE while the prompts run. OnCancel restores the previous
            // status and resets DepartTime to its default value.
            stop.DepartTime = DateTime.Now;
            stop.Status = RoutingStatus.COMPLETE;

            void OnCancel()
            {
                stop.DepartTime = default(DateTime);
                stop.Status = previousStatus;

                onCancel?.Invoke();
            }

            // Runs after the last prompt. A busy indicator stays up while reconciliation runs off
            // the UI thread, and only then is the stop completed with the saved previous status.
            async Task OnSuccess()
            {
                var busyIndicator = Resolver.Resolve<IProgressIndicator>();
                busyIndicator.SetBusy(true, "StopDetail_CompletingStop", false);

                await Task.Run(() => DoStopReconciliation(stop));

                busyIndicator.SetBusy(false);

                await SetCompleteSuccess(stop, previousStatus, checkOdC, uiAction, isAutoComplete);
            }

            // The prompts are nested so each one starts only after the one before it succeeds:
            // odometer, driver count, "On_Complete" forms, optional geo forms, unload cart forms.
            // Each level gets OnCancel. For breaks, CheckOdometer is given false.
            OdometerService.CheckOdometer(checkOdC && !stop.IsBreak, Formatter.GetStopOdometerLabel(stop.ParentTrip.ParentRoute, "Odometer_End"),
                async () =>
                {
                    await ShowDriverCountPage(stop,
                        async () =>
                        {
                            await FDUtil.ShowStopFD(stop, "On_Complete",
                                async () =>
                                {
                                    // The geo branch runs only for a customer stop with geo stops
                                    // enabled, when every other geo stop already has a final
                                    // status or is UNKNOWN. In other words, this stop is the last
                                    // open one of its group.
                                    if (stop.IsCustomerStop && Config.EnableGeoStops &&
                                        stop.GeoStops.Where(s => s.Id != stop.Id)
                                            .All(s => s.HasFinalStatus || s.Status == RoutingStatus.UNKNOWN))
                                    {
                                        stop.GeostopFutureStatus = RoutingStatus.COMPLETE;

                                        // The geo forms cover this stop plus every geo stop marked
                                        // OkToSendGeoStopStatus.
                                        var geostops =
                                            stop.GeoStops.Where(s => s.OkToSendGeoStopStatus || s.Id == stop.Id).ToList();

                                        await FieldDataService.ShowFieldDataForms("On_GeoComplete",
                                            RouteLevel.OnGeoCompleted, geostops,
                                            async () =>
                                            {
                                                await TriggerUnloadCartFD(stop, OnSuccess, OnCancel, false);
                                            },
                                            OnCancel,
                                            false);
                                    }
                                    else
                                    {
                                        await TriggerUnloadCartFD(stop, OnSuccess, OnCancel, false);
                                    }
                                },
                                OnCancel);
                        },
                        OnCancel);
                },
                OnCancel);
        }

        /// <summary>
        /// Only reconcile stops that are not Backhaul are reconciled. In delivery mode, pending
        /// jobs are first reconciled as COMPLETE.
        /// </summary>
        private async Task DoStopReconciliation(Stop stop)
        {
            if (stop.IsReconcileStop && stop.StopType != StopTypes.Backhaul)
            {
                if (Config.IsDeliveryMode && stop.HasPendingJobs)
                {
                    var jobStatusUtil = Resolver.Resolve<JobStatusUtil>();
                    // Each job reconciliation is awaited, so they have all finished when the stop
                    // reconciliation below starts.
                    foreach (var j in stop.Jobs.Where(j => j.Status.IsPending()))
                        await jobStatusUtil.ReconcileJob(RoutingStatus.COMPLETE, j);
                }

                Resolver.Resolve<IReconcileService>().DoStopReconciliation(stop);
            }
        }

        /// <summary>
        /// Set complete of stop in a separate thread
        /// </summary>
        /// <param name="stop"></param>
        /// <returns></returns>
        public async Task SetCompleteSuccess(Stop stop, RoutingStatus previousStatus, bool checkOdC, Action uiAction, bool isAutoComplete)
        {
            // The routing work runs on a thread pool task. AfterStopCompleteAction runs only after
            // that task ends.
            await Task.Run(() =>
            {
                // Puts back the status the stop had before CompleteStop set COMPLETE, before
                // routing handles the completion.
                stop.Status = previousStatus;

                // Breaks are ended through SetEndForBreak instead. The return leaves only the
                // lambda, so AfterStopCompleteAction still runs for them.
                if (stop.IsBreak)
                {
                    Routing.SetEndForBreak(stop);

                    // The GPS listener event fires only for the BREAK stop type and only when GPS
                    // is enabled.
                    if (Config.GpsEnabled && stop.StopType == StopTypes.BREAK)
                        StartGpsListenerEvent?.Invoke(this, new StartGpsEventArgs());
                    return;
                }

                // In 2020 mode, completing a start depot with ConfirmLoad enabled sends the
                // confirm load message first.
                if (Config.Is2020Mode && stop.IsStartDepot && Config.ConfirmLoad.IsEnabled())
                {
                    Routing.SendConfirmLoadMessage(stop.ParentTrip.ParentRoute);
                }

                SetCompleteForStop(stop, checkOdC, isAutoComplete);

                // Outside 2020 mode, depart reconciliation post-processing runs only after a
                // reconcile start depot has been completed.
                if (stop.IsReconcileStop && stop.IsStartDepot && !Config.Is2020Mode)
                {
                    Resolver.Resolve<IReconcileService>().DepartReconcilePostProcessing();
                }
            });
            await AfterStopCompleteAction(stop, uiAction);
        }

        /// <summary>
        /// Executed after stop is complete on UI thread.
        /// </summary>
        /// <param name="stop"></param>
        /// <param name="uiAction"></param>
        /// <returns></returns>
        public async Task AfterStopCompleteAction(Stop stop, Action uiAction = null)
        {
            await AfterStopComplete(stop, () =>
            {
                // When a final depot ends a trip whose stops are all complete, the caller's
                // uiAction is replaced by TryEndTrip with one page pop.
                if (stop.IsFinalDepot && stop.ParentTrip.HasAllStopsCompleted)
                {
                    uiAction = () => TryEndTrip(stop, 1);
                }

                if (uiAction != null)
                {
                    // Whichever action remains runs on the main thread. If it is null, nothing
                    // runs.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        uiAction();
                    });
                }
            }
            );
        }

        /// <summary>
        /// Confirm stop finish: in case of one route - complete a stop, in case of several routes - complete all of them depend on the last stop
        /// </summary>
        /// <returns></returns>
        /// <summary>
        /// Completes the stops one after the other.
        /// </summary>
        public async Task SetCompleteSuccess(List<Stop> stops, Func<Stop, Task> completeStop)
        {
            // Stops are completed one at a time; each completion is awaited before the next
            // starts.
            foreach (var stop in stops)
            {
                await completeStop(stop);
            }
        }

        public async Task SetMultiComplete(List<Stop> stops, Action uiAction = null, bool isAutoComplete = false)
        {
            // A null or empty list does nothing.
            if (stops == null || !stops.Any())
                return;

            // The odometer check is decided from the first stop only. Unlike CompleteStop, each
            // stop's current status is passed as its previous status, and no status is set to
            // COMPLETE beforehand.
            bool checkOdC = OdometerUtil.CheckOnCompleteStop(stops.First(), Config);
            OdometerService.CheckOdometer(checkOdC && !stops.First().IsBreak,
                Formatter.GetStopOdometerLabel(stops.First().ParentTrip.ParentRoute, "Odometer_End"),
                () => SetCompleteSuccess(stops, stop => SetCompleteSuccess(stop, stop.Status, checkOdC, uiAction, isAutoComplete))
            );
        }

        /// <summary>
        /// End a trip if it's completed by driver. Otherwise only back to list of deliveries.
        /// </summary>
        public void TryEndTrip(Stop stop, int popCount = 1)
        {
            // The trip end starts only when all stops are complete and the user is not a
            // merchandiser. Otherwise popCount pages are popped on the main thread, one after
            // another.
            if (stop.ParentTrip.HasAllStopsCompleted && !Config.IsMerchandiser)
            {
                CheckEndTrip(stop);
            }
            else
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    for (var i = 0; i < popCount; i++)
                    {
                        await Navigation.PopAsync();
                    }
                });
            }
        }

        /// <summary>
        /// End trip and check odometer value if need.
        /// </summary>
        /// <param name="stop"></param>
        public void CheckEndTrip(Stop stop)
        {
            // Checked again here because this public method can be called directly. If stops
            // remain, nothing happens.
            if (stop.ParentTrip.HasAllStopsCompleted)
            {
                var route = stop.ParentTrip.ParentRoute;
                bool checkOd = OdometerUtil.CheckEndTrip(Config);
                var routeUtil = new RouteUtil(Container);
                // Order: post-trip safety check, then the end odometer prompt, then the trip end.
                routeUtil.CheckForPostTripSafetyCheck(route, () => CheckOdometerValues(checkOd, route));
            }
        }

        /// <summary>
        /// The end odometer is asked for when checkOd is set, then the trip is ended.
        /// </summary>
        private void CheckOdometerValues(bool checkOd, IRoute route)
        {
            OdometerService.CheckOdometer(checkOd, Formatter.GetStopOdometerLabel(route, "Odometer_End"), () => EndTripAndPopToRoot(route, checkOd));
        }

        /// <summary>
        /// End the current Trip and go to the Dashboard page
        /// </summary>
        public void EndTripAndPopToRoot(IRoute route, bool checkOd = false)
        {
            // Without a connection, the trip is not ended. A warning is shown and the app returns
            // to the root page.
            if (!Resolver.Resolve<INetworkService>().IsConnected) //End trip requires connection
            {
                new WarningDialog { Message = "Dashboard_RouteRequestConnectionFailed" }.Show();
                Device.BeginInvokeOnMainThread(() => Navigation.PopToRootAsync());
                return;
            }

            ((Navigation.GetCurrentPage() as MlxViewBase)?.MlxViewModel as StopListViewModel)?.FinishingTrip();  // close any route menus

            // EndTrip is started on a task and not awaited, so this method returns before the trip
            // has ended.
            Task.Factory.StartNew(() => RouteUtil.EndTrip(Routing, route, false, checkOd));
        }

        /// <summary>
        /// Set Delay
        /// </summary>
        /// <param name="stop">The stop</param>
        /// <param name="uiAction">Redraw UI for stop</param>
        public async Task SetDelay(Stop stop, Action uiAction)
        {
            // The delay begins only through the "On_Delay" geo field data check, passing whether
            // geo stops are enabled.
            await CheckGeoFd("On_Delay", stop, Config.EnableGeoStops, () =>
                {
                    // The delay is started for the stop and every geo stop of it, as EndDelay
                    // completes it.
                    stop.GeoStops.ForEach(s => Routing.StartStopDelay(s));
                    // The UI redraw is posted to the main thread once the delays are started.
                    Device.BeginInvokeOnMainThread(uiAction);
                });
        }

        /// <summary>
        /// Clear delay for the stop and all geo stops for it
        /// </summary>
        /// <param name="stop"></param>
        public async Task EndDelay(Stop stop, Action uiAction)
        {
            // Delays are completed for each geo stop off the UI thread. uiAction is posted only
            // after all of them finish.
            await Task.Factory.StartNew(() =>
            {
                stop.GeoStops.ForEach((s) =>
                {
                    Routing.CompleteStopDelay(s);
                });
            });
            Device.BeginInvokeOnMainThread(uiAction);
        }


        /// <summary>
        /// Case cancel stop
        /// </summary>
        public async Task SetVoidForStop(Stop stop, Action uiAction)
        {
            // Voiding needs a non-null stop, 2020 mode and void stops enabled. Otherwise the
            // method does nothing.
            if (stop != null && Config.Is2020Mode && Config.EnableVoidStops)
            {
                // The stop is flagged as voided before the reason page is shown.
                stop.StopVoided = true;
                // The close reason page is resolved for this single stop with a COMPLETE status.
                CloseStopReasonPage closeStopReasonPage = CloseStopReasonPage.Resolve(Container, new List<Stop> { stop }, RoutingStatus.COMPLETE);
                // On submit, the UI redraw is posted when one is given, then the reason page is
                // popped.
                closeStopReasonPage.OnSubmit = async () =>
                {
                    if (uiAction != null)
                    {
                        Device.BeginInvokeOnMainThread(uiAction);
                    }
                    await Navigation.PopAsync();
                };
                await Navigation.PushAsync(closeStopReasonPage);
            }
        }

        /// <summary>
        /// Calculate availability of a scan for a stop
        /// </summary>
        public bool IsScanAvailable(Stop stop)
        {
            // With scanning disabled, no stop type can scan.
            if (!Config.ScanEnabled)
            {
                return false;
            }

            // Every listed stop type returns true; any unlisted type falls to default and returns
            // false. Example: a Backhaul stop is not listed, so it cannot scan.
            switch (stop.StopType)
            {
                case StopTypes.Store:
                case StopTypes.Alternate:
                case StopTypes.IPSStop:
                    return true;
                case StopTypes.PICKUP:
                case StopTypes.StockIn:
                    return true;
                case StopTypes.Drop:
                case StopTypes.StockOut:
                    return true;
                case StopTypes.STARTDEPOT:
                    return true;
                case StopTypes.BREAK:
                case StopTypes.Fueling:
                case StopTypes.DriverAssist:
                case StopTypes.ShiftChange:
                case StopTypes.Boarding:
                case StopTypes.Security:
                case StopTypes.PullDistance:
                case StopTypes.SpecialTask:
                case StopTypes.Other:
                case StopTypes.CambroReturn:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Calculate than stop is available for change it status
        /// </summary>
        /// <param name="stop">The stop</param>
        /// <returns>True is available, false not</returns>
        public bool IsStopAvailableToStatus(Stop stop)
        {
            // Only pending stops qualify. They need at least one available action that is neither
            // a message nor SKIP. Example: a pending stop whose only action is SKIP returns false.
            if (stop.Status.IsPending())
            {
                var swipeTypes = new AvailableStatusesForStop(stop, Config);
                return swipeTypes.Any(s => !s.IsMessage() && s != ButtonActionType.SKIP);
            }

            return false;
        }

        /// <summary>
        /// Auth Signer name
        /// Returns invariant name formatted as contact's first name, last name or a combination of both.
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        public static string AuthSignerContactName(Contact contact)
        {
            // A null contact gives an empty string.
            if (contact == null)
            {
                return "";
            }

            // With no first name, the last name is returned as it is, even if it is also empty or
            // null.
            if (string.IsNullOrEmpty(contact.FirstName))
            {
                return contact.LastName;
            }

            if (string.IsNullOrEmpty(contact.LastName))
            {
                return contact.FirstName;
            }

            // When both names are present, they are combined through the localized
            // "AuthSigner_NameFormat" format.
            return Resolver.Resolve<ILocalizationService>().Format("AuthSigner_NameFormat", contact.FirstName, contact.LastName);
        }
    }
}
