/*
 * Coordinates the route lifecycle on the mobile UI: vehicle safety check prompts, trip start and
 * end, forced end, abandon, route delays, route requests and navigation after a route is chosen.
 * Most public methods chain user prompts through callbacks. The usual order is score card, then
 * odometer, then field data form, then the routing call. Each step runs only when the previous one
 * is confirmed, so a caller's callback fires only at the end of a completed chain. Safety check
 * decisions all read the shared InspectionService.VehicleSafetyCheckState and the DVSC
 * configuration flags. Busy indicators go through SetBusyDelegate, which ShowSetBusy turns on from
 * the main thread and each flow turns off when it finishes.
 */
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Payments;
using System;
using System.Threading.Tasks;
using Unity;
using Xamarin.Forms;
using Ralbebex.Mobile.FieldData;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Rest.Interfaces;
using Ralbebex.Mobile.Ui.Filters;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Dvir.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.Views.Xaml;
using Ralbebex.Mobile.Routing.Model;
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Ui.Util;

namespace Ralbebex.Mobile.Ui.Helpers
{
    /// <summary>
    /// Wrapper for logic associated with routes
    /// </summary>
    public class RouteUtil : ServiceUtil
    {
        /// <summary>
        /// Callback that callers supply to show or hide their busy indicator. ShowSetBusy passes
        /// true with a localized title, and the flows below pass false when they finish.
        /// </summary>
        public delegate void SetBusyDelegate(bool isBusy, string busyTitle = null, bool cancelable = false, Action tripNotStarted = null);

        /// <summary>
        /// Fd Util get
        /// </summary>
        public FieldDataUtil FdUtil => Container.Resolve<FieldDataUtil>();

        /// <summary>
        /// Resolved from the container on every access rather than cached, like FdUtil above.
        /// </summary>
        public IInspectionService InspectionService => Container.Resolve<IInspectionService>();

        public RouteUtil(IUnityContainer container) : base(container)
        {
        }

        /// <summary>
        /// Will set the trip status to started with the given odometer reading.
        /// </summary>
        /// <param name="route"></param>
        /// <param name="odometer"></param>
        /// <param name="tripStarted"></param>
        /// <param name="busy"></param>
        private async Task SetTripStarted(IRoute route, bool odometer, SetBusyDelegate busy = null, Action tripStarted = null)
        {
            // The busy indicator is shown before the routing call, and this await returns only
            // once it has been raised on the main thread.
            await ShowSetBusy(busy, "RouteDetail_StartingTrip");

            // The trip is started with the current time on a background task, and tripStarted and
            // the busy reset run on that same task after StartTrip returns.
            await Task.Factory.StartNew(() =>
            {
                Routing.StartTrip(route, DateTime.Now, odometer);

                tripStarted?.Invoke();

                busy?.Invoke(false);
            });
        }

        #region Vehicle Safety Check

        /// <summary>
        /// CanShowSafetyCheckOption
        /// </summary>
        /// <param name="route"></param>
        /// <returns></returns>
        public bool CanShowSafetyCheckOption(IRoute route)
        {
            // The option shows while the route is still at an undeparted start depot, or once the
            // check has reached SafetyCheckStarted or a later state. This depends on the enum's
            // numeric ordering, and both DVSC config flags must be on.
            return Config.CanUseDvsc && Config.EnableDVSCInspection && (route.IsStartDepotNotDeparted || InspectionService.VehicleSafetyCheckState >= VehicleSafetyCheckState.SafetyCheckStarted);
        }

        public bool NeedPreTripSafetyCheck(IRoute route)
        {
            // A pre-trip check is only needed before the check has reached SafetyCheckStarted. It
            // also needs a truck assigned to the route, or the configuration must allow changing
            // the vehicle during the check.
            return Config.CanUseDvsc && Config.EnableDVSCInspection && InspectionService.VehicleSafetyCheckState < VehicleSafetyCheckState.SafetyCheckStarted && (!string.IsNullOrEmpty(route.TruckId) || Config.DvscChangeVehicle);
        }

        public bool NeedPreTripSafetyCheckBeforeLeavingStartDepot(IRoute route)
        {
            // A null route or a null selected stop yields false through the null-conditional
            // chain, so no check is demanded.
            return (route?.SelectedStop?.IsStartDepot ?? false) && NeedPreTripSafetyCheck(route);
        }

        public bool NeedPostTripSafetyCheck(IRoute route)
        { 
            // The result depends only on configuration and the current check state; the route
            // argument is not consulted.
            return Config.CanUseDvsc && Config.EnableDVSCInspection && InspectionService.VehicleSafetyCheckState >= VehicleSafetyCheckState.SafetyCheckStarted; 
        }

        public bool NeedResetPreTripSafetyCheck(IRoute route)
        {
            // True only while a pre-trip check has been started but not yet reached
            // SafetyCheckStarted, which is the case CheckForPostTripSafetyCheck resets.
            return Config.CanUseDvsc && Config.EnableDVSCInspection && InspectionService.VehicleSafetyCheckState == VehicleSafetyCheckState.PreTripStarted;
        }

        private void FinishVehicleSafetyCheck(Action done)
        {
            // Every finish path returns to the stop list first, so the caller's continuation runs
            // with that page on top.
            Navigation.ReturnToPage<StopListPage>(false);

            done?.Invoke();
        }

        private void CancelVehicleSafetyCheck()
        {
            // DVSC tables are cleared only when DVSC is usable, but the state drops back to None
            // in either case.
            if (Config.CanUseDvsc)
            {
                InspectionService.ResetAllDVSCTables();   
            }
            InspectionService.VehicleSafetyCheckState = VehicleSafetyCheckState.None;
        }

        private void CancelVehicleSafetyCheck(Action done)
        {
            CancelVehicleSafetyCheck();
            FinishVehicleSafetyCheck(done);
        }

        private void SkipVehicleSafetyCheck(string message, Action done)
        {
            // The caller's done action runs only after the driver acknowledges with OK. At that
            // point the check is cancelled and the app returns to the stop list.
            var alert = new AlertDialog
            {
                Title = "Common_VehicleSafetyCheck",
                Message = message,
                OnOk = () => { CancelVehicleSafetyCheck(done); }
            };
            alert.Show();
        }

        /// <summary>
        /// CheckForPreTripSafetyCheck
        /// </summary>
        /// <param name="route"></param>
        /// <param name="complete"></param>
        /// <param name="cancel"></param>
        public async void CheckForPreTripSafetyCheck(IRoute route, Action complete, Action cancel = null)
        {
            // A check is demanded only at the start depot, and only when NeedPreTripSafetyCheck
            // holds. Otherwise the caller continues at once.
            if (NeedPreTripSafetyCheckBeforeLeavingStartDepot(route))
            {
                // With no check yet begun, it starts without asking. The explanatory alert is
                // shown only after StartPreTripSafetyCheck's task completes.
                if (InspectionService.VehicleSafetyCheckState == VehicleSafetyCheckState.None)
                {
                    await StartPreTripSafetyCheck(route.TruckId, route.TrailerId, complete, cancel);

                    var alert = new AlertDialog
                    {
                        Title = "Common_VehicleSafetyCheck",
                        Message = "StopList_PreTripVehicleSafetyCheckBeforeLeavingStartDepot"
                    };
                    alert.Show();
                }
                else
                {
                    // For a partly begun check the driver chooses. Yes resumes the check, and No
                    // records a paper check by cancelling state before complete runs.
                    new YesNoDialog
                    {
                        Title = "Common_VehicleSafetyCheck",
                        Message = "StopList_PreTripVehicleSafetyCheckMessage",
                        OnOk = async () => { await StartPreTripSafetyCheck(route.TruckId, route.TrailerId, complete, cancel); },
                        OnCancel = () => { SkipVehicleSafetyCheck("StopList_PreTripVehicleSafetyCheckOnPaperMessage", complete); }
                    }.Show();
                }
            }
            else
            {
                complete?.Invoke();
            }
        }

        /// <summary>
        /// CheckForPostTripSafetyCheck
        /// </summary>
        /// <param name="route"></param>
        /// <param name="complete"></param>
        /// <param name="cancel"></param>
        public void CheckForPostTripSafetyCheck(IRoute route, Action complete, Action cancel = null)
        {
            // Branch order matters: a post-trip check needs state at or beyond SafetyCheckStarted,
            // while the reset branch catches a pre-trip check left at PreTripStarted.
            if (NeedPostTripSafetyCheck(route))
            {
                new YesNoDialog
                {
                    Title = "Common_VehicleSafetyCheck",
                    Message = "StopList_PostTripVehicleSafetyCheckMessage",
                    OnOk = async () => { await StartPostTripSafetyCheck(complete, cancel); },
                    OnCancel = () => { SkipVehicleSafetyCheck("StopList_PostTripVehicleSafetyCheckOnPaperMessage", complete); }
                }.Show();
            }
            else if (NeedResetPreTripSafetyCheck(route))
            {
                // An abandoned pre-trip check is discarded without prompting, and complete still
                // runs after returning to the stop list.
                CancelVehicleSafetyCheck(complete);
            }
            else
            {
                complete?.Invoke();
            }
        }

        /// <summary>
        /// StartPreTripSafetyCheck
        /// </summary>
        /// <param name="truck"></param>
        /// <param name="trailer"></param>
        /// <param name="complete"></param>
        /// <param name="cancel"></param>
        /// <returns></returns>
        public async Task StartPreTripSafetyCheck(string truck, string trailer, Action complete, Action cancel)
        {
            // NetworkUtil is created here and has its dependencies injected by the container, so
            // connectivity is checked fresh on each call.
            var networkUtil =Container.BuildUp(new Dvir.Helpers.NetworkUtil());
            // Both callbacks are wrapped so the app returns to the stop list before the caller's
            // complete or cancel runs.
            Action donecompletat = () => { FinishVehicleSafetyCheck(complete); };
            Action cancelcompletat = () => { FinishVehicleSafetyCheck(cancel); };

            // Without a connection, only an alert with the network status message is shown;
            // neither complete nor cancel is invoked.
            if (!networkUtil.ConnectionStatus())
            {
                var alert = new AlertDialog
                {
                    Message = networkUtil.NetworkStatusMessage,
                    Title = "Alert_Title"
                };
                alert.Show();
            }
            else { 
             await InspectionService.StartPreTripSafetyCheck(truck, trailer, donecompletat, cancelcompletat); 
            }
        }

        /// <summary>
        /// Same wrapping as the pre-trip path, but no connectivity check is made before the
        /// post-trip inspection starts.
        /// </summary>
        private async Task StartPostTripSafetyCheck(Action complete, Action cancle)
        {
            var completeAct = new Action(() =>
            {
                FinishVehicleSafetyCheck(complete);
            });
            var cancleAct = new Action(() =>
            {
                FinishVehicleSafetyCheck(cancle);
            });

            await InspectionService.StartPostTripSafetyCheck(completeAct, cancleAct);
        }

        /// <summary>
        /// StartSafetyCheck
        /// </summary>
        /// <param name="route"></param>
        /// <param name="complete"></param>
        /// <param name="cancel"></param>
        /// <returns></returns>
        public async Task StartSafetyCheck(IRoute route, Action complete = null, Action cancel = null)
        {
            // Resumes whichever phase the shared inspection state indicates. Values not listed
            // here do nothing.
            switch (InspectionService.VehicleSafetyCheckState)
            {
                case VehicleSafetyCheckState.None:
                    // A new check needs an assigned truck unless the configuration allows choosing
                    // a vehicle during the check; otherwise the driver is only alerted.
                    if (string.IsNullOrEmpty(route.TruckId) && !Config.DvscChangeVehicle)
                    {
                        var alert = new AlertDialog
                        {
                            Title = "Common_VehicleSafetyCheck",
                            Message = "StopList_TruckNotAssignedMessage"
                        };
                        alert.Show();
                    }
                    else
                    {
                        await StartPreTripSafetyCheck(route.TruckId, route.TrailerId, complete, cancel);
                    }
                    break;
                case VehicleSafetyCheckState.PreTripStarted:
                    await StartPreTripSafetyCheck(route.TruckId, route.TrailerId, complete, cancel);
                    break;
                case VehicleSafetyCheckState.SafetyCheckStarted:
                    // Mid-trip the phase depends on the final depot. Once it is arrived or
                    // departed, the post-trip check starts; before that, the mid-trip summary is
                    // shown.
                    var stop = route.ServicedTrip.FinalDepot;
                    if (stop != null && (stop.Status == RoutingStatus.ARRIVE || stop.Status == RoutingStatus.DEPART))
                    {
                        await StartPostTripSafetyCheck(complete, cancel);
                    }
                    else
                    {
                        await Resolver.Resolve<IDvscUiService>().NavigateToMidTripSummaryView();
                    }
                    break;
                case VehicleSafetyCheckState.PostTripStarted:
                    await StartPostTripSafetyCheck(complete, cancel);
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Will start the trip. If odometer recording is turned off, it won't ask for the odometer reading.
        /// </summary>
        /// <param name="route"></param>
        /// <param name="setBusy"></param>
        /// <param name="tripStarted"></param>
        /// <param name="tripNotStarted"></param>
        /// <returns></returns>
        public async Task StartTrip(IRoute route, SetBusyDelegate setBusy = null, Action tripStarted = null, Action tripNotStarted = null)
        {
            // Whether an odometer reading is requested comes from configuration, and the same flag
            // is later passed to StartTrip.
            var checkOd = OdometerUtil.CheckStartTrip(Config);

            // tripNotStarted may be null, so a no-op keeps both cancel paths (odometer cancelled
            // or form backed out) safe to call.
            Action cancelAction = tripNotStarted ?? (() => { });

            await Task.Factory.StartNew(() =>
            {
                OdometerService.CheckOdometer(checkOd, Localization.GetString("Odometer_Start"), async () =>
                {
                    // The start time is captured when the odometer is confirmed, before the field
                    // data form. Time spent filling the form does not shift the recorded trip
                    // start.
                    var preTripStartTime = DateTime.Now;

                    // The trip starts only when the start-of-trip form is submitted; backing out
                    // runs cancelAction and leaves the trip unstarted.
                    await FdUtil.ShowRouteFD(route, "On_StartOfTrip", onSubmit: async () =>
                    {
                        await ShowSetBusy(setBusy, "RouteDetail_StartingTrip");

                        await Task.Factory.StartNew(() =>
                        {
                            Routing.StartTrip(route, preTripStartTime, checkOd);

                            tripStarted?.Invoke();

                            setBusy?.Invoke(false);
                        });
                    }, onBack: cancelAction);
                }, cancelAction);
            });
        }

        /// <summary>
        /// Ends the trip of the current route.
        /// </summary>
        public async Task EndRoute()
        {
            // Ends the trip of the route registered in the container, with no busy indicator and
            // no completion callback.
            await EndTrip(Container.Resolve<IRoute>());
        }

        /// <summary>
        /// Will end the trip. If odometer recording is turned off, it won't ask for the odometer reading.
        /// </summary>
        /// <param name="route"></param>
        /// <param name="setBusy"></param>
        /// <param name="tripEnded"></param>
        /// <returns></returns>
        public async Task EndTrip(IRoute route, SetBusyDelegate setBusy = null, Action tripEnded = null)
        {
            // Flow runs score card, then odometer, then end-of-trip form. No cancel callback is
            // supplied, so a caller learns only of success, through tripEnded.
            var checkOd = OdometerUtil.CheckEndTrip(Config);

            await Task.Factory.StartNew(() =>
            {
                Util.ScoreCardUtil.OpenScoreCard(() =>
                {
                    OdometerService.CheckOdometer(checkOd, Localization.GetString("Odometer_End"), async () =>
                    {
                        await FdUtil.ShowRouteFD(route, "On_EndOfTrip", async () =>
                        {
                            await ShowSetBusy(setBusy, "RouteDetail_EndingTrip");

                            await Task.Factory.StartNew(() =>
                            {
                                // Goes through the static EndTrip, which also resets item filters
                                // and unpairs a Geotab VIN before the routing service ends the
                                // trip.
                                EndTrip(Routing, route, reportOdometer: checkOd);
                            });

                            // Busy reset and tripEnded are marshalled to the main thread after the
                            // background end-trip task finishes.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                setBusy?.Invoke(false);

                                tripEnded?.Invoke();
                            });
                        });
                    });
                });
            });
        }

        /// <summary>
        /// Forces the trip to be ended. Data will not be confirmed, and the route may not truly end yet.
        /// </summary>
        /// <param name="route"></param>
        /// <param name="setBusy"></param>
        /// <returns></returns>
        public async Task ForcedEndTrip(IRoute route, SetBusyDelegate setBusy = null)
        {
            // The user action time is taken when the force is requested, as a UTC string, before
            // any dialogs. The recorded time is therefore the time of the driver's request.
            var checkOd = OdometerUtil.EndOdomenterEnabled(Config);
            var userActionTime = DateTimeUtil.UtcNowString();
            await Task.Factory.StartNew(() =>
            {
                Util.ScoreCardUtil.OpenScoreCard(() =>
                {
                    OdometerService.CheckOdometer(checkOd, Localization.GetString("Odometer_End"), async () =>
                    {
                        await FdUtil.ShowRouteFD(route, "On_ForceEOT", async () =>
                        {
                            await ShowSetBusy(setBusy, "RouteDetail_EndingTrip");

                            // Unlike the static EndTrip, this path unpairs the VIN and calls
                            // ForceEndOfTrip directly, without resetting item filters.
                            UnpairGeotabVin();

                            Routing.ForceEndOfTrip(route, Config.EnableMWA, checkOd, userActionTime);

                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                setBusy?.Invoke(false);

                                // After a forced end, the app always returns to the root page;
                                // there is no caller callback.
                                await Navigation.PopToRootAsync();
                            });
                        });
                    });
                });
            });
        }

        /// <summary>
        /// AbandonRoute
        /// </summary>
        public async Task AbandonRoute()
        {
            // Unpair Geotab vin when abandoning trip
            var geotab = Resolver.Resolve<IGeotabVinSyncService>();
            // The unpair is awaited here and checks only for a non-empty VIN, without consulting
            // EnableGeotabVinSync as the static UnpairGeotabVin does.
            if (!string.IsNullOrEmpty(geotab.CurrentVin))
            {
                await geotab.UnpairGeotabVin(geotab.CurrentVin);
            }

            await Task.Factory.StartNew(() =>
            {
                // Abandoning the route and cancelling the pending geosense auto-arrive and
                // final-depot auto-complete run together on a background task.
                Container.Resolve<IPollService>().AbandonRoute();
                Container.Resolve<IGeosenseService>().CancelAutoArrive(null);
                Container.Resolve<IGeosenseService>().CancelAutoCompleteFinalDepot();
            });
        }

        /// <summary>
        /// Check2020AddRouteEntryOption
        /// </summary>
        public async Task Check2020AddRouteEntryOption()
        {
            // With a null view model, the SendWirelessRequest option does nothing on this path.
            await Check2020RouteEntryOption(null, false, true);
        }

        /// <summary>
        /// Check2020RouteEntryOption
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="navigateToRoot"></param>
        /// <param name="isAddingRoute"></param>
        public async Task Check2020RouteEntryOption(MlxViewModel viewModel, bool navigateToRoot = false, bool isAddingRoute = false)
        {
            // Picks the entry screen from configuration. For example, ByLocationNumber and
            // ByRouteId share the manual entry page, and SendWirelessRequest starts a route
            // request only when a view model is given.
            switch (Config.RouteEntryOption)
            {
                case RouteEntryOption.SelectRoute:
                    var p = Container.Resolve<RouteSelectPage>();
                    p.IsAddingRoute = isAddingRoute;
                    await Navigation.PushAsync(p);
                    break;
                case RouteEntryOption.ByLocationNumber:
                case RouteEntryOption.ByRouteId:
                    await RouteManualEntry(isAddingRoute);
                    break;
                case RouteEntryOption.SendWirelessRequest:
                    if (viewModel != null) RequestRoute(viewModel, navigateToRoot);
                    break;
            }
        }

        /// <summary>
        /// RouteManualEntry
        /// </summary>
        /// <param name="isAddingRoute"></param>
        public async Task RouteManualEntry(bool isAddingRoute = false)
        {
            Page n;
            // Only 2020 mode uses the page that knows whether a route is being added; otherwise
            // the simpler entry page is pushed.
            if (Config.Is2020Mode)
            {
                n = Container.Resolve<RouteManualEntryPage>();
                (n as RouteManualEntryPage).IsAddingRoute = isAddingRoute;
            }
            else
            {
                n = Container.Resolve<SimpleManualRouteEntryPage>();
            }
            await Navigation.PushAsync(n);
        }

        /// <summary>
        /// RequestRoute
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="navigateToRoot"></param>
        public async void RequestRoute(MlxViewModel viewModel, bool navigateToRoot = false)
        {
            // Item filters are cleared before a new route is requested.
            Filters.ItemFilterManager.Reset();

            // Check DVSC
            var haveTripAddEntry = InspectionService.VehicleSafetyCheckState >= VehicleSafetyCheckState.SafetyCheckStarted;
            // An active safety check forces the request to be sent from the root page.
            navigateToRoot = navigateToRoot || haveTripAddEntry;

            // In the root case, the request is deferred to the dashboard's next appearance. It is
            // set before popping so it fires once the dashboard shows.
            var done = new Action(async () =>
            {
                if (navigateToRoot)
                {
                    var dashboard = Container.Resolve<DashboardView>();
                    dashboard.ViewModel.OnAppearingAction = () => { SendRequestRoute(viewModel); };
                    await Navigation.PopToRootAsync();
                }
                else
                {
                    await SendRequestRoute(viewModel);
                }
            });

            if (haveTripAddEntry)
            {
                // The driver reviews the safety check summary first. Accepting continues with the
                // request, and cancelling resets the check and then continues anyway.
                await Resolver.Resolve<IDvscUiService>().NavigateToReviewVehicleSafetyCheckSummaryView(done,
                    () =>
                    {
                        CancelVehicleSafetyCheck();
                        done();
                    });
            }
            else
            {
                done();
            }
        }

        async Task SendRequestRoute(MlxViewModel viewModel)
        {
            // The busy label reflects the configured timeout, and nothing here clears it.
            viewModel.SetBusy(true, GetPollingLabel(Config.RouteRequestTimeOutSecs));
            // StartNew with an async lambda yields a nested task, so this await completes once the
            // lambda starts rather than when the poll request finishes.
            await Task.Factory.StartNew(async () =>
            {
                await PollService.RequestRoute();
            });
        }

        /// <summary>
        /// RequestRouteUpdate
        /// </summary>
        /// <param name="viewModel"></param>
        public void RequestRouteUpdate(MlxViewModel viewModel)
        {
            if (Config.IsDemoMode)
            {
                // In demo mode the view model's demo update runs first, and the poll for an update
                // follows from its callback.
                viewModel.PerformDemoModeUpdate(() =>
                {
                    PollForRouteUpdate(viewModel);
                });
            }
            else
            {
                PollForRouteUpdate(viewModel);
            }
        }

        private void PollForRouteUpdate(MlxViewModel viewModel)
        {
            // Busy is raised and the update request is started on the thread pool without being
            // awaited.
            viewModel.SetBusy(true, GetPollingLabel(Config.RouteRequestTimeOutSecs));
            Task.Run(() =>
            {
                PollService.RequestRouteUpdate();
            });
        }

        private string GetPollingLabel(int timeoutSecs)
        {
            // Up to 90 seconds is shown in seconds, so 90 gives the seconds text with 90.
            if (timeoutSecs <= 90)
            {
                return Localization.Format("Dashboard_PollingSeconds", timeoutSecs);
            }

            double mins = timeoutSecs / 60d;

            // Whole minutes print as integers and others with one decimal: 120 gives 2, 150 gives
            // 2.5, and 100 gives 1.7.
            return timeoutSecs % 60 == 0 ? Localization.Format("Dashboard_Polling", (int)mins) : Localization.Format("Dashboard_Polling", mins.ToString("0.0"));
        }

        /// <summary>
        /// Starts a route delay.
        /// </summary>
        /// <param name="route"></param>
        /// <param name="routeDelayed"></param>
        public async Task StartRouteDelay(IRoute route, Action routeDelayed = null)
        {
            // The delay starts only when the delay form is submitted, and routeDelayed runs after
            // the routing call completes.
            await FdUtil.ShowRouteFD(route, "On_Delay", async () =>
             {
                 await Task.Factory.StartNew(() =>
                 {
                     Routing.StartRouteDelay(route);
                 });

                 routeDelayed?.Invoke();
             });
        }

        /// <summary>
        /// Stops a route delay.
        /// </summary>
        /// <param name="route"></param>
        /// <param name="stopDelay"></param>
        /// <returns></returns>
        public async Task StopRouteDelay(IRoute route, Action stopDelay = null)
        {
            // No form is shown to end a delay; the callback runs after the routing call finishes
            // on a background task.
            await Task.Factory.StartNew(() =>
            {
                Routing.CompleteRouteDelay(route);
            });

            stopDelay?.Invoke();
        }

        /// <summary>
        /// StartManualPoll
        /// </summary>
        public void StartManualPoll()
        {
            try
            {
                // Configuration is resolved from the container here rather than through the Config
                // property.
                if (Container.Resolve<IConfiguration>().Is2020Mode)
                {
                    Logger.Information("Starting manual poll"); 
                    Container.Resolve<IRoutingService>().StartManualPoll();
                }
                else
                {
                    Logger.Warning("Manual wireless update only supported in 2020 mode");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Manual wireless update error");
                // Errors are logged and then rethrown, so callers must still handle them.
                throw;
            }
        }

        /// <summary>
        /// Shows the busy dialog
        /// </summary>
        /// <param name="setBusy"></param>
        /// <param name="rscId"></param>
        /// <returns></returns>
        protected Task ShowSetBusy(SetBusyDelegate setBusy, string rscId)
        {
            // With a delegate, the returned task completes only after the busy indicator has been
            // raised on the main thread, so callers awaiting it proceed with busy visible.
            if (setBusy != null)
            {
                var tcs = new TaskCompletionSource<object>();

                Device.BeginInvokeOnMainThread(() =>
                {
                    setBusy.Invoke(true, Localization.GetString(rscId, false));

                    tcs.SetResult(null);
                });

                return tcs.Task;
            }
            else
            {
                // Without a delegate, an already completed task is returned, so awaiting it adds
                // no wait.
                return Task.FromResult<object>(null);
            }
        }

        #region Static Methods

        /// <summary>
        /// Ends the given route.
        /// </summary>
        /// <param name="route"></param>
        public static void EndTrip(IRoutingService routing, IRoute route, bool forced = false, bool reportOdometer = false)
        {
            // Shared by instance EndTrip. Filters are cleared and any Geotab pairing released
            // before the routing service is told to end the trip.
            ItemFilterManager.Reset();

            // Unpair Geotab vin when ending trip
            UnpairGeotabVin();

            routing.EndTrip(route, forced, reportOdometer);
        }

        /// <summary>
        /// UnpairGeotabVin
        /// </summary>
        static void UnpairGeotabVin()
        {
            var geotab = Resolver.Resolve<IGeotabVinSyncService>();
            var config = Resolver.Resolve<IConfiguration>();
            // Unpairing needs both a current VIN and Geotab VIN sync enabled. The call is not
            // awaited, so it proceeds on its own.
            if (!string.IsNullOrEmpty(geotab.CurrentVin) && config.EnableGeotabVinSync)
            {
                geotab.UnpairGeotabVin(geotab.CurrentVin);
            }
        }

        /// <summary>
        /// GotoPostSelectRoutePage
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="routeSubmitRequestEvent"></param>
        /// <param name="isAddingRoute"></param>
        public void GotoPostSelectRoutePage(object sender, EventHandler routeSubmitRequestEvent, bool isAddingRoute)
        {
            // When adding a route, only the selection page is popped. Otherwise the trip date page
            // comes next, or, without trip dates, the submit event is published and navigation
            // returns to root.
            if (isAddingRoute)
            {
                Navigation.PopAsyncOnMainThread();
            }
            else
            {
                if (Config.TripDateEnabled)
                {
                    Navigation.InvokeOnMainThread<TripDatePage>();
                }
                else
                {
                    Resolver.Resolve<IEventUtil>().PublishEvent(sender, routeSubmitRequestEvent);

                    Navigation.PopToRootAsyncOnMainThread();
                }
            }
        }
        #endregion
    }
}
