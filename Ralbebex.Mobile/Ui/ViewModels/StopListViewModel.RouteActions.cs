/*
 * Reacts to route actions on the stop list: arriving at a stop, completing single or grouped (geo)
 * stops, starting and ending the trip, abandoning the route, revisiting or adding stops, route
 * delays and time-based alert colours. Event-broker subscriptions (auto-arrive, cart unload, trip
 * started) and button handlers pass the work to StopUtil, RouteUtil, FDUtil and AddStopUtil, which
 * call back here when they finish. Many of these callbacks end in OnStopUpdateDone, which moves to
 * the main thread, refreshes the affected rows, clears checked items, re-filters or rebuilds the
 * list and rebinds. Route.SelectedStop is shared state: several paths set it before they call into
 * the utilities.
 */
using Acr.UserDialogs;
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using Unity;
using Ralbebex.Mobile.UiControls.Enums;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Events;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Enums;
using Ralbebex.Mobile.Ui.Events;
using Ralbebex.Mobile.Ui.Extensions;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Ui.Views.Xaml;
using Ralbebex.Mobile.UiControls.SwipeElements;
using Xamarin.Forms;
using MobileLink.Core.Ui.Enums;
using GARVEVEX.Foundation.Ui.Dialogs.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralbebex.Mobile.UiControls.Models;
using Constants = Ralbebex.Mobile.Ui.Resources.Constants.Constants;
using IRoute = Ralbebex.Mobile.Routing.Model.Interfaces.IRoute;
using IRoutingService = Ralbebex.Mobile.Routing.Interfaces.IRoutingService;
using Job = Ralbebex.Mobile.Routing.Model.Models.Job;
using Stop = Ralbebex.Mobile.Routing.Model.Models.Stop;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public partial class StopListViewModel : ListViewModelBase
    {
        #region Public Event Handlers

        /// <summary>
        /// Handles an arrival. The stop's row is selected first, and the follow-up is chosen only
        /// when this list is the visible page. In 2020 mode the kind of stop decides: the ad hoc
        /// depot dashboard, the start-depot load, picking or reconciliation steps, the final-depot
        /// completion forms, or the instruction dialog. Otherwise scan-route final depots are
        /// handled first. Then single-location stops follow the stop's CompleteOperation, and the
        /// remaining cases just refresh the list through OnStopUpdateDone.
        /// </summary>
        private void StopArriveUpdate(Stop stop)
        {
            Stop changed = stop;
            // SetSelectedStopByTierId both selects the row and returns it; when it returns null,
            // nothing else is done for this arrival.
            StopTierModel stm = SetSelectedStopByTierId(changed.Id);
            if (stm == null)
            {
                return;
            }

            // The row is selected even when this page is not shown, but the navigation, dialogs
            // and refreshes below run only while this view model's page is current.
            if (IsCurrentPage)
            {
                // Raised so the bindings re-read the time label colours after the arrival.
                OnPropertyChanged("TimeLabelColor");
                OnPropertyChanged("TimeBackgroundColor");

                if (Config.Is2020Mode)
                {
                    if (stm.Stop.IsAdHocDepot)
                    {
                        // Busy state is cleared before navigating, because this path returns
                        // without calling OnStopUpdateDone.
                        SetBusy(false);
                        Navigation.LaunchPageOnMainThread<AdHocDepotDashboardView>();
                        return;
                    }

                    // For a start depot the first matching setting wins: the load confirmation
                    // page, then picking through UpdateStopToPicking, then the item list for
                    // reconciliation, and otherwise a plain refresh. Example: with ConfirmLoad
                    // enabled and the arrive operation set to CompleteWithItems, only the load
                    // page opens.
                    if (stm.Stop.IsStartDepot)
                    {
                        if (Config.ConfirmLoad.IsEnabled())
                        {
                            Navigation.LaunchPageOnMainThread<Views.ConfirmLoadPage>();
                        }
                        else if (Config.StartDepoArriveOperation == ArriveOperation.CompleteWithItems)
                        {
                            // Runs on a background task and is not awaited; UpdateStopToPicking
                            // only begins the item-level stop and makes no refresh of its own.
                            Task.Run(async () => await UpdateStopToPicking(stm));
                        }
                        else if (Config.StartDepotReconciliationRequired)
                        {
                            Navigation.LaunchPageOnMainThread<ItemListPage>();
                        }
                        else
                        {
                            OnStopUpdateDone(stm);
                        }
                        return;
                    }

                    if (stm.Stop.IsFinalDepot)
                    {
                        // A final depot in 2020 mode goes to the on-complete forms and then to the
                        // stop summary; the returned task is not awaited.
                        Task.Run(() => T2020ItemsComplete(stm.Stop));
                        return;
                    }

                    // Evaluated as (a customer stop with at least one pallet surrogate) or (any
                    // stop with items), because && binds tighter than ||. A null PalletSurrogates
                    // list counts as zero.
                    if (stm.Stop.IsCustomerStop && (stm.Stop.PalletSurrogates?.Count ?? 0) > 0 || stm.Stop.HasItems)
                    {
                        // The refresh waits until the driver confirms the instructions. On OK,
                        // selection moves to the first customer-stop job whose begin message is
                        // not yet sent, and then the list refreshes.
                        new StopInstructionDialog(stm.Stop)
                        {
                            OnOk = () =>
                            {
                                if (GetJobIsCurrentTierToBeStarted(Items, PrimaryLocation.CustomerStop,
                                    out TierModelBase jtm))
                                {
                                    SetSelectedStopByTierId(((Job)jtm.DataObj).ParentStop.Id);
                                }
                                OnStopUpdateDone(stm);
                            }
                        }.Show();
                        return;
                    }

                    OnStopUpdateDone(stm);
                    return;
                }

                // Outside 2020 mode, a final depot under scan-route first refreshes the list and
                // then asks whether to open the scan route page to add more jobs.
                if (Config.ScanRouteEnabled && stm.Stop.IsFinalDepot)
                {
                    OnStopUpdateDone(stm);
                    new YesNoDialog
                    {
                        Message = "ScanRoute_AddJobsToRoute",
                        OnOk = AddJobsToRoute,
                    }.Show();
                    return;
                }
                // A follow-up page is offered only when GeoStops has exactly one entry; stops that
                // share their location take the plain refresh at the end.
                if (stm.Stop.GeoStops.Count == 1)
                {
                    // True for every intermediate depot, and for start, customer or final stops
                    // whose configured arrive operation is anything other than CompleteWithItems.
                    // Example: a customer stop whose CustomerStopArriveOperation is
                    // CompleteWithItems skips to the plain refresh in the else branch.
                    if (stm.Stop.IsIntermediateDepot || (stm.Stop.IsStartDepot && Config.StartDepoArriveOperation != ArriveOperation.CompleteWithItems ||
                          (stm.Stop.IsCustomerStop && Config.CustomerStopArriveOperation != ArriveOperation.CompleteWithItems) ||
                          (stm.Stop.IsFinalDepot && Config.FinalDepoArriveOperation != ArriveOperation.CompleteWithItems)))
                    {
                        // CompleteOperation picks the next screen. A value not handled by this
                        // switch does nothing, so no refresh is made for it.
                        switch (stm.Stop.CompleteOperation)
                        {
                            case CompleteOperation.NothingToComplete:
                                // Selection moves to the first customer-stop job that has not been
                                // begun, which may belong to a different stop than the one just
                                // arrived.
                                if (GetJobIsCurrentTierToBeStarted(Items, PrimaryLocation.CustomerStop,
                                    out TierModelBase jtm))
                                {
                                    SetSelectedStopByTierId(((Job)jtm.DataObj).ParentStop.Id);
                                }
                                OnStopUpdateDone(stm);
                                break;
                            case CompleteOperation.ManagingJobs:
                                // The job and item pages open only when there is something to
                                // manage; a stop with none is simply refreshed.
                                if (stm.Stop.HasJobs)
                                {
                                    Navigation.LaunchPageOnMainThread<JobListPage>();
                                }
                                else
                                {
                                    OnStopUpdateDone(stm);
                                }
                                break;
                            case CompleteOperation.ManagingItems:
                                if (stm.Stop.HasItems)
                                {
                                    Navigation.LaunchPageOnMainThread<ItemListPage>();
                                }
                                else
                                {
                                    OnStopUpdateDone(stm);
                                }
                                break;
                        }
                    }
                    else
                    {
                        OnStopUpdateDone(stm);
                    }

                }
                else
                {
                    OnStopUpdateDone(stm);
                }
            }
        }

        /// <summary>
        /// The auto-arrive event carries the stops that were given a status, and only the first is
        /// handled. First throws if the list is empty.
        /// </summary>
        [SubscribesTo("PostAutoArriveUpdate", typeof(EventHandler<AutoStatusEndEventArgs>))]
        public void OnArriveUiUpdate(object sender, AutoStatusEndEventArgs e)
        {
            StopArriveUpdate(e.StopsToStatus.First());
        }

        [SubscribesTo("UnloadCartCompleted")]
        public void OnUnloadCartCompleted(object sender, EventArgs e)
        {
            // After a cart is unloaded, the filter goes back to incomplete stops and is reapplied,
            // so completed rows drop out of view.
            CurrentStopFilter = StopMenuFilter.IncompleteStops;

            TierModelCollectionManager.ReapplyFilter();
            ForceOnPropertyChanged("StatusIconIsVisible");

            // Each row's cart-related properties are raised again inside ExtDevice.OnPlatform;
            // RefreshStopCartProps also clears checked items on every call.
            ExtDevice.OnPlatform(() =>
            {
                Items.Cast<StopTierModel>().ForEach((stm) =>
                {
                    RefreshStopCartProps(stm);
                });
            });

            // The list is rebuilt and rebound after the filter and the row updates.
            ResetItems();
            ResetList();
        }


        /// <summary>
        /// Where a job row stands.
        /// </summary>
        private enum PrimaryLocation { CustomerStop }

        /// <summary>
        /// The first listed job of a customer stop that has not been begun, if any.
        /// </summary>
        private bool GetJobIsCurrentTierToBeStarted(TierModelBaseCollection items, PrimaryLocation location, out TierModelBase jobTier)
        {
            // Rows are scanned in list order, so the earliest customer-stop job that has not been
            // begun wins. A null collection gives false and a null jobTier.
            jobTier = items?.FirstOrDefault(t => t.DataObj is Job job && job.ParentStop.IsCustomerStop && !job.IsBeginMessageAlreadySent);
            return jobTier != null;
        }

        /// <summary>
        /// A start depot that is completed with its items: the stop is begun and its item list
        /// opened for picking.
        /// </summary>
        private async Task UpdateStopToPicking(StopTierModel stm)
        {
            // Only begins the item-level stop; no refresh or navigation follows in this method.
            await StopUtil.BeginItemLevelStop(stm.Stop);
        }

        private void BeginItemLevelStop(Stop stop)
        {
            // Posts the begin call to the main thread and returns before the stop has been begun.
            Device.BeginInvokeOnMainThread(
                async () => await StopUtil.BeginItemLevelStop(stop));
        }

        /// <summary>
        /// async void, so callers cannot await it. OnStopUpdateDone runs as SetEnroute's completion
        /// callback, and isAutoEnroute false marks this as a manual enroute.
        /// </summary>
        private async void EnrouteStop(StopTierModel stm)
        {
            await StopUtil.SetEnroute(stm.Stop, () =>
                {
                    OnStopUpdateDone(stm);
                }, isAutoEnroute: false);
        }

        /// <summary>
        /// Displays a Yes/No dialog. If Yes, it completes the given stop.
        /// </summary>
        private void DisplayMultipleStopCompletionDialog(List<StopTierModel> geoStops, bool isAutoComplete)
        {
            // If any stop at the location has on-complete forms, the group is not completed
            // together and only an alert is shown; the auto-complete variant puts the "cannot
            // complete" text into MessageData. Otherwise the driver confirms, and all the stops
            // are completed in one batch.
            if (AnyStopHasFdForms(geoStops, "On_Complete"))
            {
                if (isAutoComplete)
                {
                    new AlertDialog
                    {
                        Title = "Common_AutoCompleteGeoStops",
                        Message = "Common_AutoCompleteTriggeredForGeoStop",
                        MessageData = this.Localization.GetString("Common_CannotCompleteMultipleGeoStops")
                    }.Show();
                }
                else
                {
                    new AlertDialog
                    {
                        Title = "Common_AutoCompleteGeoStops",
                        Message = "Common_CannotCompleteMultipleGeoStops"
                    }.Show();
                }
            }
            else
            {
                new OptionDialog
                {
                    Title = "Common_AutoCompleteGeoStops",
                    Message = "Common_CompleteMultipleGeoStops",
                    OnOk = () =>
                    {
                        CompleteStopsInGeoStop(geoStops, isAutoComplete);
                    }
                }.Show();
            }
        }

        /// <summary>
        /// Returns at the first stop that has forms for the action. A null or empty list gives
        /// false.
        /// </summary>
        public bool AnyStopHasFdForms(List<StopTierModel> stms, string action)
        {
            if (stms != null)
            {
                foreach (var stm in stms)
                {
                    var hasFormsToComplete = Routing.StopHasFdForms(stm.Stop, action);
                    if (hasFormsToComplete)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Completes all stops given and will geoComplete.
        /// </summary>
        private async void CompleteStopsInGeoStop(List<StopTierModel> geoStops, bool isAutoComplete = false)
        {
            // SetMultiComplete completes the stops together. Its callback raises changes on each
            // row, clears checks, re-filters and rebinds. Being async void, this method returns to
            // its caller before the completion finishes.
            await StopUtil.SetMultiComplete(geoStops.Select(s => s.Stop).ToList(), () =>
            {
                geoStops.ForEach(s => s.OnPropertiesChanged());
                Items.ClearCheckedItems();
                TierModelCollectionManager.ReapplyFilter();
                UpdateBindings();
                ResetList();
            }, isAutoComplete);
        }

        #endregion

        protected async Task T2020ItemsComplete(Stop stop)
        {
            // The forms are shown for Route.SelectedStop, and the summary view launches from the
            // callback passed to ShowStopFD.
            await FDUtil.ShowStopFD(Route.SelectedStop,
                "On_Complete",
                () =>
                {
                    StopSummaryView.Launch(true);
                });
        }

        protected async Task CompleteStop(StopTierModel stm, bool isAutoComplete = false)
        {
            // The callback rebinds the view model of whatever page is current when it runs, which
            // may not be this instance. Its errors are logged and swallowed, and the timers stop
            // only after SetComplete returns.
            await StopUtil.SetComplete(stm.Stop, () =>
            {
                try
                {
                    Items.ClearCheckedItems();
                    var vm = Navigation.GetCurrentPage().BindingContext as StopListViewModel;
                    vm?.UpdateBindings();
                    vm?.ResetList();
                }
                catch
                {
                    Logger.Error("OnStopUpdateDone error on complete stop");
                }
            }, null, null, isAutoComplete);
            StopTimers();
        }

        private bool IsOnStopDetailsPage => Navigation.GetCurrentPage() is StopDetailPage;

        protected void OnStopUpdateDone(StopTierModel stm)
        {
            // All UI work is posted to the main thread and is skipped entirely when the stop list
            // is no longer the current page, for example after a job or item page has been pushed.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    if (!(Navigation.GetCurrentPage() is StopListPage))
                    {
                        return;
                    }

                    // For a stop that shares its location, every row whose stop id appears in
                    // GeoStops is refreshed. Example: GeoStops holding A and B refreshes rows A
                    // and B. Otherwise only this row is refreshed.
                    if (stm.Stop.GeoStops != null && stm.Stop.GeoStops.Count > 0)
                    {
                        foreach (StopTierModel gstm in Items.Cast<StopTierModel>().Where((gstm) =>
                            stm.Stop.GeoStops.Any(s => s.Id == gstm.Stop.Id)))
                        {
                            gstm.OnPropertiesChanged();
                        }
                    }
                    else
                    {
                        stm.OnPropertiesChanged();
                    }

                    Items.ClearCheckedItems();
                    // When a look-ahead count is set (NumberOfStopsAhead not zero), the item set
                    // is rebuilt; with zero, the filter is reapplied to the existing rows.
                    if (Config.NumberOfStopsAhead != 0)
                    {
                        ResetItems();
                    }
                    else
                    {
                        TierModelCollectionManager.ReapplyFilter();
                    }
                    UpdateBindings();
                    ResetList();
                }
                catch (Exception ex)
                {
                    // On any failure the error is logged and the current page is popped; the pop
                    // is not awaited.
                    Logger.Error(ex, "Error updating UI after stop update -OnStopUpdateDone()");
                    Navigation.PopAsync();
                }
            });
        }

        private void AddJobsToRoute()
        {
            Navigation.PushAsync<ScanRoutePage>();
        }

        /// <summary>
        /// A resume is blocked by any in-progress stop on the trip, unless delivery mode is on and
        /// that stop shares the location with the stop being resumed. The first blocking stop is
        /// named in the alert, and the check ends there.
        /// </summary>
        private bool OkToResume(Stop stopToResume)
        {
            var stops = stopToResume.ParentTrip.Stops;
            foreach (var stop in stops)
            {
                if (stop.InProgress)
                {
                    if (!Config.IsDeliveryMode || !stop.IsGeoStopMatch(stopToResume))
                    {
                        var alert = new AlertDialog
                        {
                            Title = "StopResumeBlocked_Title",
                            RawMessage = Localization.Format("StopResumeBlocked_Message", stop.StopName)
                        };
                        alert.Show();
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Message is a resource id. Cancel wraps the optional action, so passing null for it is
        /// allowed.
        /// </summary>
        public void ConfirmAction(string rscId, Action action, Action CancelAction = null)
        {
            new YesNoDialog()
            {
                Title = "StopDetail_StatusMenu",
                Message = rscId,
                OnOk = action,
                OnCancel = () =>
                {
                    CancelAction?.Invoke();
                }
            }.Show();
        }

        public async Task ShowCorrectList(string tierId)
        {
            // StopUtil handles the navigation and clears the busy state through its callback; the
            // items are reset afterwards only if this page is still current.
            await StopUtil.NavigateToPage(Route, tierId, () =>
            {
                SetBusy(false);
            });
            if (IsCurrentPage)
            {
                ResetItems();
            }
        }

        public void PhoneCall()
        {
            // An empty number does nothing. A failure on the platform call is logged and shown as
            // an alert instead of being thrown.
            if (string.IsNullOrEmpty(Route.SelectedStop.PhoneNumber))
            {
                return;
            }
            try
            {
                Resolver.Resolve<IPlatformSpecificService>().CallNumber(Route.SelectedStop.PhoneNumber);
            }
            catch (Exception e)
            {
                this.Logger.Error(e, "Error calling number:{Route.SelectedStop.PhoneNumber}", Route.SelectedStop.PhoneNumber);
                Alert("Common_NumberError", "Common_CallErr");
            }
        }

        public void AbandonRoute()
        {
            // The wording depends on the mode. On Yes, the feature is tracked, the timers stop and
            // the route is abandoned, and only then does navigation return to the root page on the
            // main thread.
            var dialog = new YesNoDialog
            {
                Message = Config.Is2020Mode ? "RouteDetail_Cancel" : "RouteDetail_Abandon",
                OnOk = async () =>
                {
                    Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_CANCEL_ROUTE);
                    StopTimers();
                    await RouteUtil.AbandonRoute();
                    Device.BeginInvokeOnMainThread(async () => await Navigation.PopToRootAsync());
                },
            };
            dialog.Show();
        }

        public void EndTrip()
        {
            new YesNoDialog()
            {
                Message = "RouteDetail_Force",
                OnOk = () =>
                {
                    SetLastUserActionTimeStamp();
                    // On Yes, the route is ended in the continuation of
                    // CheckForPostTripSafetyCheck. Queued data is then sent on a fire-and-forget
                    // task: SendToServer when AccumulateEvents is set, otherwise
                    // SendMessagesToServer.
                    RouteUtil.CheckForPostTripSafetyCheck(
                        Route,
                        async () =>
                        {
                            await RouteUtil.EndRoute();
                            Task.Run(async () =>
                            {
                                if (Config.AccumulateEvents)
                                {
                                    await communicationService.SendToServer();
                                }
                                else
                                {
                                    await communicationService.SendMessagesToServer();
                                }
                            }).RunAndForget();
                        },
                        null);
                },
            }.Show();
        }

        public void AddStop()
        {
            var dialog = new AddStopDialog();
            dialog.Show();
        }

        public void RevisitStop()
        {
            // The selected stop is replaced by a clone flagged as a revisit. Missed jobs and their
            // missed items go back to PENDING. Example: a missed job with one missed item and one
            // item in another status ends with the job and that one item PENDING. Jobs that were
            // not missed keep their items unchanged.
            var stop = Route.SelectedStop = Route.SelectedStop.CloneStop(true);
            stop.IsRevisit = true;
            if (stop.HasJobs)
            {
                stop.Jobs.ForEach(j =>
                {
                    if (j.Status.IsMissed())
                    {
                        if (j.HasItems)
                        {
                            j.Items.ForEach(i =>
                            {
                                if (i.Status.IsMissed())
                                {
                                    i.Status = RoutingStatus.PENDING;
                                }
                            });
                        }
                        j.Status = RoutingStatus.PENDING;
                    }
                });
            }
            // The private AddStop(RoutingStatus) is passed as the callback; it initialises the
            // stop, suffixes its name and adds it with the status it is given.
            AddStopUtil.OnAddStop(Route, stop, stop.IsBreak, AddStop, null);
        }

        private void AddStop(RoutingStatus status)
        {
            AddStopUtil.InitAddedStop(Route.SelectedStop, null);
            // Empty names stay empty instead of becoming only the suffix.
            if (!string.IsNullOrEmpty(Route.SelectedStop.StopName))
            {
                Route.SelectedStop.StopName += Localization.GetString("AddStop_AddedName");
            }
            AddStopUtil.AddStopToRoute(Route.SelectedStop, status);
        }

        public async void StartRouteDelay()
        {
            // Both delay methods raise RouteIsDelayed from the utility's callback, so the delay
            // indicator rebinds once the change is made.
            await RouteUtil.StartRouteDelay(Route, () => OnPropertyChanged("RouteIsDelayed"));
        }

        public async void StopRouteDelay()
        {
            await RouteUtil.StopRouteDelay(Route, () => OnPropertyChanged("RouteIsDelayed"));
        }

        public void TripStarted()
        {
            // Posted to the main thread with animations briefly disabled. It raises the start-trip
            // bindings, rebuilds the items and then refreshes the selected stop's row, if that
            // stop is still listed.
            Device.BeginInvokeOnMainThread(() =>
            {
                Container.Resolve<IPlatformSpecificService>().DisableAnimationsTemporary();

                OnPropertyChanged(nameof(TripNotStarted));
                OnPropertyChanged(nameof(InfoLabelLeft));
                OnPropertyChanged(nameof(InfoBackColor));
                OnPropertyChanged(nameof(AddStopVisible));
                OnPropertyChanged(nameof(StartTripVisible));

                ResetItems();

                if (Items != null && Route.SelectedStop != null)
                {
                    var stopStm = Items.GetById(Route.SelectedStop.Id) as StopTierModel;
                    stopStm?.OnPropertiesChanged();
                }
            });
        }

        public void InitManager()
        {
            InitializeItemManager(true);
        }

        [SubscribesTo("TripStarted")]
        public void OnTripStarted(object sender, EventArgs e)
        {
            // Only the visible list reacts. StartTripOperation "0" only refreshes, "1" selects the
            // first listed stop when it is a geo depot or customer stop, and "2" also arrives it;
            // any other value does nothing.
            if (!IsCurrentPage)
            {
                return;
            }

            switch (Config.StartTripOperation)
            {
                case "0":
                    TripStarted();
                    break;
                case "2":
                    try
                    {
                        // With an empty list, FirstOrDefault gives null and reading Stop throws;
                        // the catch logs only the message.
                        Stop stop = ((StopTierModel)Items.FirstOrDefault()).Stop;
                        Route.SelectedStop = stop;
                        if (Route.SelectedStop != null && Route.SelectedStop.StopType == StopTypes.GeoDepot)
                        {
                            // Select runs before ARRIVE, so the arrive acts on the stop that was
                            // just selected.
                            ActionButtonClick(Route.SelectedStop.Id, (int)ButtonActionType.Select);
                            ActionButtonClick(Route.SelectedStop.Id, (int)ButtonActionType.ARRIVE);
                        }
                        else if ((Route.SelectedStop != null & Route.SelectedStop.StopType == StopTypes.CustomerStop))
                        {
                            ActionButtonClick(Route.SelectedStop.Id, (int)ButtonActionType.Select);
                            ActionButtonClick(Route.SelectedStop.Id, (int)ButtonActionType.ARRIVE);
                        }

                        TripStarted();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.Message);
                    }
                    break;
                case "1":
                    try
                    {
                        Stop stop = ((StopTierModel)Items.FirstOrDefault()).Stop;
                        Route.SelectedStop = stop;

                        if (Route.SelectedStop != null && Route.SelectedStop.StopType == StopTypes.GeoDepot)
                        {
                            ActionButtonClick(Route.SelectedStop.Id, (int)ButtonActionType.Select);
                        }
                        else if ((Route.SelectedStop != null & Route.SelectedStop.StopType == StopTypes.CustomerStop))
                        {
                            ActionButtonClick(Route.SelectedStop.Id, (int)ButtonActionType.Select);
                        }

                        TripStarted();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.Message);
                    }

                    break;
            }
        }

        public async void StartTrip()
        {
            // Each call to starting() returns a new Action. It is either handed to the safety
            // check as its completion or invoked at once with starting()().
            Action starting() => () =>
            {
                SetLastUserActionTimeStamp();
                // Guards against a second tap while the start is still running. The flag is
                // cleared when the start is done or cancelled (OnTripStartDone,
                // OnTripStartCancelled) and when starting throws.
                if (isTripStarting)
                {
                    Logger.Debug("Start trip button already has been pressed");
                    return;
                }

                try
                {
                    isTripStarting = true;
                    Resolver.Resolve<IPlatformSpecificService>().DisableAnimationsTemporary();
                    // Each step on this background task has its own try, so a failed send still
                    // publishes TRIP_STARTING. The outer catch sees only errors from scheduling
                    // the task and from StartTimers.
                    Task.Run(async () =>
                    {
                        try
                        {
                            await communicationService.SendMessagesToServer();
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex, "Send Messages To Server error");
                        }
                        try
                        {
                            Container.Resolve<IEventBrokerService>().PublishEvent(null, Constants.EventBrokerEvents.TRIP_STARTING);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex, "Starting trip error.");
                        }
                    });

                    StartTimers();
                }
                catch (Exception ex)
                {
                    isTripStarting = false;
                    Logger.Error(ex, "Starting trip error");
                }
            };

            // When the pre-trip check is enforced and needed, the trip starts only through the
            // check's completion callback. The alert is shown after the awaited call returns.
            if (Config.EnforcePreTripVehicleSafetyCheck && RouteUtil.NeedPreTripSafetyCheck(Route))
            {
                await RouteUtil.StartPreTripSafetyCheck(Route.TruckId, Route.TrailerId, starting(), null);
                (new AlertDialog()
                {
                    Title = "Common_VehicleSafetyCheck",
                    Message = "StopList_PreTripVehicleSafetyCheckBeforeStartTrip"
                }).Show();
            }
            else
            {
                starting()();
            }
        }

        /// <summary>
        /// Cancelling this source stops the periodic colour refresh started in SetTimeBaseAlerts.
        /// </summary>
        public CancellationTokenSource TBATokenSource { get; set; }

        public void SetTimeBaseAlerts(Label configuredLowerLabel, Label configuredHigherLabel, Stop stop)
        {
            SetAlertColors(configuredLowerLabel, configuredHigherLabel, stop);
            // A new timer starts only when none exists or the last one was cancelled. Later calls
            // recolour their labels once, while the running timer keeps refreshing the labels and
            // stop from the call that started it.
            if (TBATokenSource == null || TBATokenSource.IsCancellationRequested)
            {
                TBATokenSource = new CancellationTokenSource();
                // Applies the colours again every minute until the token is cancelled.
                PeriodicTask.Run(() =>
                {
                    SetAlertColors(configuredLowerLabel, configuredHigherLabel, stop);
                }, new TimeSpan(0, 1, 0), TBATokenSource.Token);
            }
        }

        private void SetAlertColors(Label configuredLowerLabel, Label configuredHigherLabel, Stop stop)
        {
            // Alert colours show only while the stop is ENROUTE; in any other status the labels
            // get a white background with black, non-bold text.
            bool disableColor = stop.Status != RoutingStatus.ENROUTE;
            // The arrive/depart modes colour the two labels from the arrive and depart colours,
            // and the configured-hours modes use the stop's low and high colours. Any other
            // TimeBasedAlert value leaves the labels unchanged.
            switch (Config.TimeBasedAlert)
            {
                case TimeBaseAlert.Arrive:
                case TimeBaseAlert.Depart:
                case TimeBaseAlert.ArriveOrDepart:
                    ChangeColor(configuredLowerLabel, Formatter.GetArriveColor(stop, true), disableColor);
                    ChangeColor(configuredHigherLabel, Formatter.GetDepartColor(stop, true), disableColor);
                    break;
                case TimeBaseAlert.ConfiguredHoursAfter:
                case TimeBaseAlert.ConfiguredHoursBeforeOrAfter:
                    ChangeColor(configuredLowerLabel, Formatter.GetStopConfLowColor(stop, true), disableColor);
                    ChangeColor(configuredHigherLabel, Formatter.GetStopConfHighColor(stop, true), disableColor);
                    break;
            }
        }

        private void ChangeColor(Label label, Color color, bool disableColor)
        {
            // A null label is skipped, so a layout may supply only one of the two.
            if (label != null)
            {
                label.BackgroundColor = disableColor ? Color.White : color;
                label.TextColor = disableColor ? Color.Black : Color.White;
                label.FontAttributes = disableColor ? FontAttributes.None : FontAttributes.Bold;
            }
        }

        public void PerformWirelessRouteUpdate()
        {
            // A new RouteUtil is built from the container for each manual poll.
            RouteUtil routeUtil = new RouteUtil(Container);
            routeUtil.StartManualPoll();
        }

        private ActionButtonCollection BuildSwipeButtonList(SwipeListTierBase tmb)
        {
            // Tiers that are not StopTierModel give a null stop, which is passed on unchanged to
            // AvailableStatusesForStop.
            Stop selectedStop = (tmb as StopTierModel)?.Stop;
            return new ActionButtonCollection(GetAvailableStatusesForStop(selectedStop));
        }

        private AvailableStatusesForStop GetAvailableStatusesForStop(Stop selectedStop)
        {
            return new AvailableStatusesForStop(
                    selectedStop,
                    Config,
                    StopUtil);
        }

        /// <summary>
        /// Raises the display properties again after a cart change. It also clears checked items,
        /// so each call resets any multi-selection.
        /// </summary>
        private void RefreshStopCartProps(StopTierModel tier)
        {
            tier.OnPropertyChanged("MainTextItalic");
            tier.OnPropertyChanged("MainTextFontAttr");
            tier.OnPropertyChanged("Status");
            tier.OnPropertyChanged("StatusText");
            tier.OnPropertyChanged("BackgroundColor");
            tier.OnPropertyChanged("CanChangeStatus");
            tier.OnPropertyChanged("SwipeButtonCollection");
            Items.ClearCheckedItems();
        }
    }
}
