/*
 * Moves a stop through its status changes (arrive, begin, accept, reject, miss, skip, pause,
 * complete), asking the driver through dialogs and pages and then handing the state change to the
 * routing service. Arrival can first check the driver's position against the stop's geofence.
 * Completion runs as a chain of callbacks: odometer check, stop-end forms, marking the stop
 * complete, an optional external-forms prompt, the receipt page, the departure page, and finally
 * return to the stop list or the caller's action. Routing updates often run on worker threads, and
 * several UI callbacks are posted back to the main thread. ReceiptNeedsArchiving and
 * NeedToShowEndOfDayPaymentReconciliation share the loggedReceiptArchiveWarning flag, so the
 * unsupported-platform warning is logged only once between them.
 */
using GARVEVEX.Foundation.Core.Enums;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.Persistence.FieldData.Entities;
using Ralbebex.Mobile.Persistence.FieldData.Utils;
using Ralbebex.Mobile.Routing.Enums;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.MessageBuilders;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Models.Payments;
using Ralbebex.Mobile.Ui.Filters;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Util;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public partial class StopUtil : ServiceUtil
    {
        /// <summary>
        /// Arrives at a stop, unless the driver turns down the outside-geofence warning. In that
        /// case it returns before ArrivedTime is set and uiAction never runs. Auto-arrive skips
        /// both the geofence check and the reset of the auto-arrive flags.
        /// </summary>
        public async Task SetArrive(Stop stop, Action uiAction, bool isAutoArrive = false)
        {
            // The position is read once and used for every geofence test below.
            var position = Resolver.Resolve<IPositionService>().GetPosition();

            ResetJobsServiceTime(stop);

            if (!isAutoArrive)
            {
                // A manual arrival clears AttemptedAutoArrive on every stop of the trip that has
                // no final status, so auto-arrive may try those stops again.
                stop.ParentTrip.Stops
                    .Where(s => !s.HasFinalStatus)
                    .ForEach(s => s.AttemptedAutoArrive = false);

                // The check only happens when the position is valid and the configuration asks for
                // the warning; otherwise the arrival goes ahead without it.
                if (position.IsValid && WarnOutsideGeofence)
                {
                    // forceArrive stays true unless the warning's cancel handler clears it.
                    // Awaiting the dialog means the value is read only after the driver has
                    // answered.
                    var forceArrive = true;
                    var inGF = false;
                    // With more than one geo stop, being inside any one of their geofences is
                    // enough. Those geo stops are tested with ignoreCoordinates set, so a zero
                    // coordinate does not count as inside.
                    if (stop.GeoStops?.Count > 1)
                    {
                        foreach (var gs in stop.GeoStops)
                        {
                            inGF = IsDriverInsideGeofenceOfStop(gs, position, true);
                            if (inGF)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        inGF = IsDriverInsideGeofenceOfStop(stop, position);
                    }

                    if (!inGF)
                    {
                        var warnDialog = new YesNoDialog
                        {
                            Title = "Common_Warning",
                            Message = stop.GeoStops?.Count > 1
                                ? "StopDetail_GeoStopsOutsideOfGeofenceWarn"
                                : Localization.Format("StopDetail_OutsideOfGeofenceWarn", stop.StopName),
                            OnCancel = () => { forceArrive = false; },
                            InfoLog = "stop ID: " + stop.StopId
                        };

                        // Records a feature-usage event each time the outside-geofence warning is
                        // about to be shown.
                        Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_SCAN_CODE_BYPASS);

                        await warnDialog.ShowAsyncOnUI();

                        if (!forceArrive)
                        {
                            return;
                        }
                    }
                }
            }

            // have to set time in case we don't push Open station prompt
            stop.ArrivedTime = DateTime.Now;

            // Turns field-data reporting for child items back on; SetPause turns it off.
            stop.ReportChildsFd = true;

            // Wraps uiAction so a null action can be passed safely to the arrival paths below.
            void onComplete()
            {
                uiAction?.Invoke();
            }

            IList<Stop> openStops;
            // A null result leads to the normal arrival check on a worker thread. A non-null
            // result is a list of stops still open at the final depot, and those go to the
            // miss-remaining-stops flow.
            if ((openStops = OpenStopsAtFinalDepot(stop)) == null)
            {
                await Task.Run(() => CheckArrive(stop, onComplete));
            }
            else if (FDFormInstanceUtil.GetInstancesWithState(FormState.DRAFT).Any())
            {
                // If field-data forms are still in draft, the driver is warned first. Only Yes
                // continues to the miss check; any other answer ends the flow without onComplete.
                var fdDialog = new YesNoDialog() {
                        Title = "OptionalForms_NotSubmitted_Title",
                        Message = "OptionalForms_NotSubmitted_Text",
                        OnYes = () => CheckForMissRemainingStops(stop, onComplete, openStops.ToList())
                };
                fdDialog.Show();
            } else {
                CheckForMissRemainingStops(stop, onComplete, openStops.ToList());
            }
        }

        /// <summary>
        /// Returns true when the position lies within the stop's geofence radius. If either
        /// coordinate is zero and ignoreCoordinates is false, it returns true without measuring.
        /// For example, Latitude 0 counts as inside for a plain stop, but a geo stop is still
        /// measured.
        /// </summary>
        private bool IsDriverInsideGeofenceOfStop(Stop s, IPositionEntity position, bool ignoreCoordinates = false)
        {
            if (s.Longitude == 0 || s.Latitude == 0) 
            {
                if (!ignoreCoordinates) 
                {
                    return true;
                }
            }

            // A Geofence of 0 means none was set, so the radius falls back to
            // DEFAULT_GEOFENCE_RADIUS_MILES, measured in miles. A nonzero Geofence is used with
            // the stop's own GeofenceUnits. For example, Geofence 200 and a distance of 150 in
            // those units gives inside.
            DistanceUnits gfUnit = s.Geofence != 0 ? s.GeofenceUnits : DistanceUnits.MILES;
            double gfRadius = s.Geofence != 0 ? s.Geofence : DEFAULT_GEOFENCE_RADIUS_MILES;

            return GeosenseService.DistanceTo(
                (double)s.Latitude,
                (double)s.Longitude,
                position.Latitude,
                position.Longitude,
                gfUnit
            ) <= gfRadius;
        }

        /// <summary>
        /// Only COMPLETE and BEGIN are handled; any other status returns without doing anything and
        /// without calling uiAction.
        /// </summary>
        public async Task ChangeStatus(Stop stop, RoutingStatus status, Action uiAction)
        {
            switch (status)
            {
                case RoutingStatus.COMPLETE:
                    await SetComplete(stop, uiAction);
                    break;
                case RoutingStatus.BEGIN:
                    await SetBegin(stop, uiAction);
                    break;
            }
        }

        /// <summary>
        /// The last action is recorded as BEGIN before any prompt. If a mandatory-break prompt is
        /// then dismissed without OK, the jobs are not begun and uiAction does not run.
        /// </summary>
        public async Task SetBegin(Stop stop, Action uiAction)
        {
            Routing.UpdateLastActionForStop(stop, RoutingStatus.BEGIN);

            if (Config.IsDeliveryMode && stop.IsMandatoryBreakDelivery)
            {
                // In delivery mode, a stop flagged for a mandatory break shows the break period as
                // the message data, and the delivery starts only from the OK handler.
                DialogBase dialog = new YesNoDialog();
                dialog.Message = "Common_MandatoryBreakPrompt";
                dialog.MessageData = stop.MandatoryBreakPeriod;
                dialog.OnOk = () => StartDeliveryStop(stop, uiAction);
                dialog.Show();
            }
            else
            {
                await StartDeliveryStop(stop, uiAction);
            }
        }

        /// <summary>
        /// The stop's jobs not yet begun are begun, then the UI follows.
        /// </summary>
        private async Task StartDeliveryStop(Stop stop, Action uiAction)
        {
            // Jobs that have already had a begin message sent are filtered out, so running this
            // again does not begin them twice.
            await Task.Run(() => stop.Jobs.Where(j => !j.IsBeginMessageAlreadySent).ForEach(Routing.SetBeginForJob));
            // The routing work ran on a worker thread, so the UI action is posted to the main
            // thread.
            Device.BeginInvokeOnMainThread(() => uiAction?.Invoke());
        }

        /// <summary>
        /// After a 2020 completion: an authorised signer visit keeps the stop open, the caller's
        /// action runs, or else the driver is back on the stop list.
        /// </summary>
        private void StopComplete(Stop stop, Action authStopCompleteAction, bool authSignerVisitDone)
        {
            if (authSignerVisitDone)
            {
                DepartAndKeepOpenAuthStop(stop);
            }
            else if (authStopCompleteAction != null)
            {
                authStopCompleteAction();
            }
            else
            {
                Navigation.ReturnToPage<StopListPage>(false);
            }
        }

        public void SetAccept(Stop stop, Action postAcceptAction)
        {
            // The 2020-mode flag is passed through to the routing service along with the stop; the
            // follow-up action then runs at once, on the calling thread.
            Routing.SetAcceptForStop(stop, Config.Is2020Mode);
            postAcceptAction?.Invoke();
        }

        public async Task SetReject(Stop stop, Action postRejectAction)
        {
            // Rejection only happens for a non-null stop when both 2020 mode and RejectOrder are
            // on. In any other case nothing happens and postRejectAction is not called.
            if (stop != null && Config.Is2020Mode && Config.RejectOrder)
            {
                // The reason page is opened for the single stop with COMPLETE as its status, and
                // submitting it runs the rejection with the caller's follow-up action.
                var closeStopReasonViewPage = CloseStopReasonPage.Resolve(Container, new List<Stop> { stop }, RoutingStatus.COMPLETE);
                closeStopReasonViewPage.OnSubmit = () => RejectStop(postRejectAction);
                await Navigation.PushAsync(closeStopReasonViewPage);
            }
        }

        public async Task SetMiss(Stop stop, Action uiAction)
        {

            // In 2020 mode the miss is recorded through the close-stop-reason page, opened with
            // MISSED, and submitting it just pops that page; uiAction is not used on this path.
            if (Config.Is2020Mode)
            {
                var stops = new List<Stop>();
                stops.Add(stop);
                var closeStopReasonViewPage = CloseStopReasonPage.Resolve(Container, stops, RoutingStatus.MISSED);
                closeStopReasonViewPage.OnSubmit = async () =>
                {
                    await Navigation.PopAsync();
                };
                await Navigation.PushAsync(closeStopReasonViewPage);
            }
            else
            {
                await SetMissForStop(stop, uiAction);
            }
        }
        private async Task SetMissForStop(Stop stop, Action uiAction)
        {
            try {
                // The miss counts as casual when the stop is still PENDING or when EnableMWA is
                // off. For example, a pending stop gives casualMiss true, so the "On_Miss" forms
                // run and ApplyMiss gets false as its first argument.
                var casualMiss = stop.Status == RoutingStatus.PENDING || !Config.EnableMWA;

                // Without geo stops, the stop's field-data forms are shown and the miss is applied
                // after them, with the last argument fixed at true.
                if (!Config.EnableGeoStops)
                {
                    await FDUtil.ShowStopFD(stop, MissFormAction(casualMiss), () => ApplyMiss(!casualMiss, stop, uiAction, true));
                    return;
                }

                // With several geo stops, the driver chooses: OK applies the miss to all geo
                // stops, the second button applies it to this one only, and the third answer does
                // nothing.
                if (stop.GeoStops.Count > 1)
                {
                    var yesNoCancelDialog = new YesNoCancelDialog();
                    yesNoCancelDialog.Title = "StopDetail_StatusMenu";
                    yesNoCancelDialog.RawMessage = Localization.FormatAll("StopDetail_ApplyToAllGeo", "Common_Miss");
                    yesNoCancelDialog.OnOk = async () => await MissCheckGeoFd(stop, uiAction, casualMiss, true);
                    yesNoCancelDialog.OnButton2 = async () => await MissCheckGeoFd(stop, uiAction, casualMiss, false);

                    yesNoCancelDialog.Show();
                    return;
                }

                // A single geo stop goes straight through, with singleAction forced to true.
                await MissCheckGeoFd(stop, uiAction, casualMiss, false, true);
            } catch (Exception e)
            {
                // Any exception in the flow is logged and swallowed, so the caller's task
                // completes normally.
                Logger.Error(e, "Error SetMissForStop");
            }
        }

        /// <summary>
        /// singleAction defaults to the opposite of applyToAllGeo, and ApplyMiss likewise receives
        /// !applyToAllGeo as its last argument.
        /// </summary>
        private async Task MissCheckGeoFd(Stop stop, 
            Action uiAction, 
            bool casualMiss, 
            bool applyToAllGeo, 
            bool? singleAction = null) 
            => await CheckGeoFd(
                MissFormAction(casualMiss), 
                stop, 
                applyToAllGeo, 
                () => ApplyMiss(!casualMiss, stop, uiAction, !applyToAllGeo), 
                singleAction ?? !applyToAllGeo, 
                uiAction);

        /// <summary>
        /// A casual miss triggers the "On_Miss" forms; any other miss triggers
        /// "On_MissedWithoutAttempt".
        /// </summary>
        private string MissFormAction(bool casualMiss) => casualMiss ? "On_Miss" : "On_MissedWithoutAttempt";

        public async Task SetPause(Stop stop, Action uiAction)
        {
            // Reporting for child items is switched off before the pause is recorded; EndPause
            // switches it back on.
            stop.ReportChildsFd = false;
            // The routing call runs on a worker task, and the UI action is then posted to the main
            // thread.
            await Task.Factory.StartNew(() =>
            {
                Routing.SetPauseForStop(stop);
                Device.BeginInvokeOnMainThread(() => uiAction?.Invoke());
            });
        }

        public async Task EndPause(Stop stop, Action uiAction)
        {
            stop.ReportChildsFd = true;
            await Task.Factory.StartNew(() =>
            {
                Routing.EndPauseForStop(stop);
                Device.BeginInvokeOnMainThread(() => uiAction?.Invoke());
            });
        }

        public async Task OnSkipStop(Stop stop, Action uiAction, Action<bool> setBusy)
        {
            // In 2020 mode, a worker thread restores the stop, marks it skipped and runs uiAction.
            // setBusy brackets these steps, and all of them run on that worker thread.
            if (Config.Is2020Mode)
            {
                await Task.Run(() =>
                {
                    setBusy(true);
                    var ru = new RestoreUtil(Container);
                    ru.RestoreStop(stop);
                    SetSkipForStop(stop);
                    uiAction?.Invoke();
                    setBusy(false);
                });
            } 
            else if (!Config.EnableGeoStops)
            {
                // Without geo stops, the skip is applied once the "On_Skip" forms are done.
                await FDUtil.ShowStopFD(stop, "On_Skip", async () => await ApplySkip(stop, uiAction, true));
            }
            else if (stop.GeoStops.Count > 1)
            {
                // With several geo stops, OK skips all geo stops, the second button only this one,
                // and the third answer does nothing.
                var yesNoCancelDialog = new YesNoCancelDialog();
                yesNoCancelDialog.Title = "StopDetail_StatusMenu";
                yesNoCancelDialog.RawMessage = Localization.FormatAll("StopDetail_ApplyToAllGeo", "Common_Skip");
                yesNoCancelDialog.OnOk = async () => await SkipCheckGeoFd(stop, uiAction, true);
                yesNoCancelDialog.OnButton2 = async () => await SkipCheckGeoFd(stop, uiAction, false);

                yesNoCancelDialog.Show();
            }
            else
            {
                // A single geo stop is skipped with singleAction explicitly false.
                await SkipCheckGeoFd(stop, uiAction, false, false);
            }
        }

        /// <summary>
        /// Besides marking the skip, it resets the item filter held for this stop.
        /// </summary>
        private void SetSkipForStop(Stop stop)
        {
            Routing.SetSkipForStop(stop);
            ItemFilterManager.ResetFilter(stop);
        }

        /// <summary>
        /// CheckGeoFd always receives true as its third argument here, and applyToAllGeo is passed
        /// on to ApplySkip. singleAction defaults to !applyToAllGeo.
        /// </summary>
        private async Task SkipCheckGeoFd(Stop stop, 
            Action uiAction, 
            bool applyToAllGeo, 
            bool? singleAction = null)
            => await CheckGeoFd(
                "On_Skip", 
                stop, 
                true, 
                () => ApplySkip(stop, uiAction, applyToAllGeo), 
                singleAction ?? !applyToAllGeo, 
                uiAction);

        public void ShowBypassSignatureScreen(Stop stop)
        {
            // The reason page is shown only when signature-override reasons are configured.
            // Otherwise an error is logged and the stop is not completed from here.
            if (new ReasonUtil(Config).HaveSignatureOverrideReasons())
            {
                var viewModel = Container.BuildUp(new SignatureOverrideReasonViewModel(stop));
                var view = Container.BuildUp(new SignatureOverrideReasonsPage(viewModel));
                // Submitting a reason starts the full 2020 completion chain for the stop.
                view.OnSubmit = () => Complete2020Stop(stop);
                Navigation.PushAsync(view);
            }
            else
            {
                Logger.Error("No signature override reasons are defined");
            }
        }

        public async Task AfterStopComplete(Stop stop, Action callback)
        {
            // The external-forms prompt appears only for customer stops that have form URL keys.
            // Both answers lead on to the receipt screen, so it cannot stop the flow.
            if (Config.ExternalFormsEnabled && stop.IsCustomerStop && ExternalFormsUtil.GetStopUrlKeys(stop).Any())
            {
                var dialog = new YesNoDialog
                {
                    Message = Config.ExternalFormsPrompt,
                    OnOk = async () => await ShowReceiptScreen(stop, callback),
                    OnCancel = async () => await ShowReceiptScreen(stop, callback)
                };
                dialog.Show();
            }
            else
            {
                await ShowReceiptScreen(stop, callback);
            }
        }

        /// <summary>
        /// Records the departure through the routing service, then runs the callback on the same
        /// thread.
        /// </summary>
        protected void DepartStop(Stop stop, Action callback)
        {
            Resolver.Resolve<IRoutingService>().DepartStop(stop);
            callback?.Invoke();
        }

        /// <summary>
        /// Archiving is needed only in 2020 mode, with archiving configured, for a customer stop,
        /// on Android, and when receipt formats exist for the stop. For example, the same stop on
        /// iOS gives false and logs the platform warning once.
        /// </summary>
        protected bool ReceiptNeedsArchiving(Stop stop)
        {
            var needsArchive = false;
            if (Config.Is2020Mode && Config.ReceiptNeedsArchive && stop.IsCustomerStop)
            {
                needsArchive = Device.RuntimePlatform == Device.Android;

                if (!needsArchive && !loggedReceiptArchiveWarning)
                {
                    Logger.Warning("Receipt archiving not supported on " + Device.RuntimePlatform);
                    loggedReceiptArchiveWarning = true;
                }

                if (needsArchive && !ReceiptsDefinedForStop(stop))
                {
                    Logger.Warning("Receipts not defined for archiving");
                    needsArchive = false;
                }
            }

            return needsArchive;
        }

        /// <summary>
        /// The checks run in order, so a customer stop gets SERVICE even if it is also the final
        /// depot. A stop that is neither a customer stop nor the final depot gets PICKUP.
        /// </summary>
        public static ReceiptFormatType ReceiptTypeForStop(Stop stop)
        {
            if (stop.IsCustomerStop)
                return ReceiptFormatType.SERVICE;
            else if (stop.IsFinalDepot)
                return ReceiptFormatType.FINAL_PAYMENTS;
            else
                return ReceiptFormatType.PICKUP;
        }

        public bool ReceiptsDefinedForStop(Stop stop)
        {
            // With no receipt format service, the result is false.
            return FormatReceiptService?.HasReceiptFormatOptions(ReceiptTypeForStop(stop)) ?? false;
        }

        public bool ReceiptsEnabledForStop(Stop stop)
        {
            // In 2020 mode, receipts are on when archiving is needed or printing after service is
            // configured.
            if (Config.Is2020Mode)
            {
                return ReceiptNeedsArchiving(stop) || Config.PrintReceiptAfterService;
            }
            else
            {
                // Outside 2020 mode, receipts depend on the configured expression. With no
                // expression, or on iOS, they are off.
                if (Config.StopPrintReceiptExpr == null ||
                    Device.RuntimePlatform == Device.iOS)
                {
                    return false;
                }

                dynamic result = null;
                try
                {
                    // The expression is evaluated against the stop, and only a bool result is
                    // used. Any other type, such as a string "true", or an evaluation error, gives
                    // false.
                    result = PropertyExtractor.EvaluateExpression(Config.StopPrintReceiptExpr, stop);

                    if (result is bool)
                    {
                        return result;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Warning(ex, "Invalid stop print receipt expressiong: " + Config.StopPrintReceiptExpr);
                }

                return false;
            }
        }

        protected async Task ShowReceiptScreen(Stop stop, Action callback)
        {
            var canPrint = ReceiptsEnabledForStop(stop);

            // The receipt page is shown only when receipts are enabled and formats exist. Its
            // completion handler goes on to the departure screen, so the callback runs only after
            // the receipt.
            if (canPrint && ReceiptsDefinedForStop(stop))
            {
                var receiptPage = ReceiptWebView.CreateReceiptView(Container,
                    stop,
                    ReceiptFormatType.SERVICE,
                    async () => await ShowDepartScreen(stop, callback));

                // The push is posted to the main thread because this method may run on a worker
                // thread.
                Device.BeginInvokeOnMainThread(async () => await Navigation.PushAsync(receiptPage));
            }
            else
            {
                // Enabled receipts with no defined formats are logged, and the flow skips straight
                // to the departure screen.
                if (canPrint)
                {
                    Logger.Information("Receipts are enabled but no formats are defined for customer stops");
                }

                await ShowDepartScreen(stop, callback);
            }
        }

        public async Task ShowEndOfDayPaymentReceiptScreen(Stop stop, Action action, Action OnNo)
        {
            // When reconciliation is needed and formats exist, the driver is asked first. Yes
            // opens the final-payments receipt, and No runs OnNo instead of action.
            if (NeedToShowEndOfDayPaymentReconciliation(stop) && ReceiptsDefinedForStop(stop))
            {
                var yesNoDialog = new YesNoDialog()
                {
                    Message = "StopList_ShowEndOfDay",
                    OnOk = new Action(() =>
                    {
                        var paymentReceiptPage = ReceiptWebView.CreateReceiptView(Container, 
                            stop, 
                            ReceiptFormatType.FINAL_PAYMENTS,
                            () => Task.Run(async () => {
                                await Container.BuildUp(new StopUpdateRequestBuilder())
                                    .SendPaymentsReconcileRequest(stop);
                                Navigation.PopAsyncOnMainThread();
                                action();
                            }), false);

                        Device.BeginInvokeOnMainThread(async () => await Navigation.PushAsync(paymentReceiptPage));
                    }),
                    OnNo = OnNo
                };
                yesNoDialog.Show();
            }
            else
            {
                if (NeedToShowEndOfDayPaymentReconciliation(stop))
                {
                    Logger.Information("Receipts are enabled but no formats are defined for depot stops");
                }

                // With no reconciliation to show, action runs on a worker thread.
                await Task.Run(() => action());
            }
        }
        
        protected bool NeedToShowEndOfDayPaymentReconciliation(Stop stop)
        {
            bool showEndOfDayPaymentReceipt = false;
            // The 2020 path needs the final depot, reconciliation required, an end-trip payment
            // format, unreconciled payments anywhere on the trip, and Android. On other platforms
            // the result is false and the shared warning is logged once.
            if (Config.Is2020Mode && stop.IsFinalDepot
                && Config.PaymentEndTripReconcileRequired && Config.ReceiptHasEndTripPaymentFormat
                && HasUnreconciledPayments(stop))
            {
                showEndOfDayPaymentReceipt = Device.RuntimePlatform == Device.Android;

                if (!showEndOfDayPaymentReceipt && !loggedReceiptArchiveWarning)
                {
                    Logger.Warning("Receipt archiving not supported on " + Device.RuntimePlatform);
                    loggedReceiptArchiveWarning = true;
                }
            }
            else if (Config.IsDeliveryMode)
            {
                showEndOfDayPaymentReceipt = ReceiptsEnabledForStop(stop) && ReceiptsDefinedForStop(stop);
            }

            return showEndOfDayPaymentReceipt;
        }

        /// <summary>
        /// Outside 2020 mode the result is always false. forStopOnly limits the search to this
        /// stop's invoice; otherwise every stop on the parent trip is checked.
        /// </summary>
        protected bool HasUnreconciledPayments(Stop stop, bool forStopOnly = false)
        {
            var hasUnreconciledPayments = false;
            if (Config.Is2020Mode)
            {
                if (forStopOnly)
                {
                    // A payment counts as unreconciled only when its invoice exists and has
                    // payments, so a stop with no invoice contributes nothing.
                    hasUnreconciledPayments = stop.StopInvoice != null
                        && stop.StopInvoice.HasPayments
                        && stop.StopInvoice.Payments.List.Exists(p => (p.IsReconciled == false));
                }
                else
                {
                    hasUnreconciledPayments = stop.ParentTrip.Stops.Exists(s => s.StopInvoice != null
                        && s.StopInvoice.HasPayments
                        && s.StopInvoice.Payments.List.Exists(p => (p.IsReconciled == false)));
                }
            }

            return hasUnreconciledPayments;
        }

        protected bool DepartScreenRequired(Stop stop)
        {
            // A stop kept open for an authorised signer never gets its own departure screen.
            return Config.Is2020Mode && Config.StopCollectDepartureTime && stop.IsCustomerStop && stop.AuthSignerKeptOpenStop == null;
        }

        protected async Task ShowDepartScreen(Stop stop, Action callback)
        {
            if (DepartScreenRequired(stop))
            {
                // The departure view model is set up with the stop and the confirm action, which
                // departs the stop and then runs the callback, before the page is pushed.
                var viewModel = Resolver.Resolve<DepartViewModel>();
                viewModel.ConfirmDepart = () => DepartStop(stop, callback);
                viewModel.Stop = stop;
                await Navigation.PushAsync<DepartPage>();
            }
            else
            {
                // When no departure screen is needed, the callback runs straight away.
                callback?.Invoke();
            }            
        }

        private async Task ShowDriverCountPage(Stop stop, Action callback, Action onCancel)
        {
            // The additional-personnel page appears only at the start depot when the option is on;
            // otherwise the callback runs at once and onCancel is never used.
            if (Config.AdditionalPerson &&  stop.IsStartDepot)
            {
                var viewModel = Resolver.Resolve<AdditionalPersonnelViewModel>();
                viewModel.Callback = callback;
                viewModel.OnCancel = onCancel;
                var view = Container.Resolve<AdditionalPersonnelPage>(new ParameterOverride("viewModel", viewModel));
                await Navigation.PushAsync(view);
            }
            else
            {
                callback?.Invoke();
            }
        }

        public void DepartAndKeepOpenAuthStop(Stop stop)
        {
            // The authorised-signer stop goes back to pending, so it stays open on the list.
            Routing.SetStopToPending(stop);

            // The departure screen is shown for the same customer's most recent completed stop,
            // and confirming it returns the driver to the stop list.
            var lastPrecedingReceiptStop = GetLastCompletedStopForCustomer(stop);

            ShowDepartScreen(lastPrecedingReceiptStop, () => Navigation.ReturnToPage<StopListPage>(false));
        }

        /// <summary>
        /// Picks the completed stop of the same customer, other than this one, with the latest
        /// DepartTime. For example, of departures at 10:05 and 11:20 the 11:20 stop wins. Equal
        /// times keep the stop found first, and if none is found the stop itself is returned.
        /// </summary>
        protected Stop GetLastCompletedStopForCustomer(Stop stop)
        {
            var lastCompletedStop = default(Stop);
            foreach (var s in stop.ParentTrip.Stops)
            {
                if (s != stop && s.Status == RoutingStatus.COMPLETE && s.CustomerNumber == stop.CustomerNumber)
                {
                    if (lastCompletedStop == null || lastCompletedStop.DepartTime < s.DepartTime)
                    {
                        lastCompletedStop = s;
                    }
                }
            }

            return lastCompletedStop ?? stop;
        }

        public void Complete2020Stop(Stop stop, Action authStopCompleteAction = null)
        {
            // The odometer check result decides whether a reading is required, and the same flag
            // is later passed to SetCompleteForStop.
            var checkOdC = OdometerUtil.CheckOnCompleteStop(stop, Config);
            Resolver.Resolve<FieldDataUtil>();
            // The stop-end step runs only from the odometer service's callback, after the reading
            // has been handled.
            Resolver.Resolve<IOdometerService>().CheckOdometer(checkOdC, Formatter.GetStopOdometerLabel(stop.ParentTrip.ParentRoute, "Odometer_End"), async () => await CheckForStopEnd(stop, checkOdC, authStopCompleteAction));
        }

        public async Task CheckForStopEnd(Stop stop, bool checkOdC, Action authStopCompleteAction = null)
        {
            // The stop-end forms use the "Stop-End" trigger when MF forms exist, and "On_Leave"
            // otherwise. Completion follows from the forms callback.
            await FDUtil.ShowStopFD(stop, FDUtil.HasMfForms ? "Stop-End" : "On_Leave", async () => await CheckForKeepOpenAndCompleteStop(stop, checkOdC, authStopCompleteAction));
        }

        public async Task CheckForKeepOpenAndCompleteStop(Stop stop, bool checkOdC, Action authStopCompleteAction = null)
        {
            bool authSignerVisitDone = false;

            // The stop is marked complete on a worker thread before the receipt and departure
            // chain starts.
            await Task.Run(() => Routing.SetCompleteForStop(stop, checkOdC));

            // StopComplete runs last, as the callback at the end of the receipt and departure
            // screens.
            await AfterStopComplete(stop, () => StopComplete(stop, authStopCompleteAction, authSignerVisitDone));
        }
    }
}
