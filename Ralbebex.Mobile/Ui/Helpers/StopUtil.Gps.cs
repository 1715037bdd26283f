/*
 * Formats a stop's city, state and postal code into one address line, and drives the GPS-related
 * status flows for stops: en route, arrive, miss and skip, across a stop's group of geo stops.
 * Most flows take a uiAction callback and run it on the main thread once the status is stored.
 * SetEnroute first checks whether a final depot still has open stops and may ask to miss them
 * before going en route or arriving. OnArrive runs the early-arrive check or the field data forms,
 * then FinalizeArriveStatus and ApplyArrive. OnAutoStatusEnd receives finished automatic statuses
 * and feeds them into SetEnroute or OnArrive. Shared settings come from Config, and status changes
 * go through Routing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.FieldData;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Routing.Events;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.UiControls.Events;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.Views;
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.Interfaces;
using Unity;
using Ralbebex.Mobile.Core.Extensions;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public partial class StopUtil : ServiceUtil
    {
        /// <summary>
        /// Reads the stop's City, State and PCode and formats them with the string overload, so
        /// stop must not be null.
        /// </summary>
        public static string BuildStopAddressCity(Stop stop, ILocalizationService localization)
        {
            return BuildStopAddressCity(stop.City, stop.State, stop.PCode, localization);
        }

        /// <summary>
        /// Each part is trimmed first, and the result depends on which parts remain. For example,
        /// city " Springfield " and pinCode "12345" with a blank state become "Springfield" and
        /// "12345" with a null state, which fails both localized cases and falls through to the
        /// comma list.
        /// </summary>
        public static string BuildStopAddressCity(string cityName, string stateName, string pinCode,
            ILocalizationService localization)
        {
            // Trimming first means a whitespace-only field counts as missing in the checks below,
            // not as a value.
            var city = TrimOrNull(cityName);
            var state = TrimOrNull(stateName);
            var pCode = TrimOrNull(pinCode);

            if ((city == null) && (state == null) && (pCode == null))
            {
                return string.Empty;
            }

            // Only when all three parts are present does the three-part localized template apply.
            // City and state alone have their own template below.
            if ((city != null) && (state != null) && (pCode != null))
            {
                return localization.Format("StopDetail_AddressCityStatePCode", city, state, pCode);
            }

            if ((city != null) && (state != null) && (pCode == null))
            {
                return localization.Format("StopDetail_AddressCityState", city, state);
            }

            // Reached for any other mix, such as city with postal code, or state alone. Missing
            // parts are passed as null.
            return BuildCommaSeperatedList(city, state, pCode);
        }

        /// <summary>
        /// Returns null for null, empty or whitespace-only input, otherwise the trimmed text. For
        /// example, "  " gives null and " Ohio " gives "Ohio".
        /// </summary>
        private static string TrimOrNull(string str)
        {
            if (str != null)
            {
                str = str.Trim();
                if (str.Length == 0) str = null;
            }
            return str;
        }


        /// <summary>
        /// Opens the add-items page for the first job flagged IsEmpty and does nothing if there is
        /// none. PushAsync is not awaited, so this returns before navigation finishes.
        /// </summary>
        public void AddItemsToStop(Stop stop)
        {
            if (stop.HasJobs)
            {
                var emptyJob = stop.Jobs.FirstOrDefault(j => j.IsEmpty);
                if (emptyJob != null)
                {
                    var page = AddItemsPage.Resolve(Container, stop, emptyJob, false);
                    Navigation.PushAsync(page);
                }
            }
        }

        #region GPS

        /// <summary>
        /// Chooses between the group-level forms for the stop's geo stops and the forms of this
        /// stop alone. When enableGeo is false the action passes through unchanged and always
        /// reaches ShowStopFD. Only geo stops without a final status are handed to the group forms.
        /// </summary>
        private async Task CheckGeoFd(string action, Stop stop, bool enableGeo, Action submit, bool singleAction = false,
            Action onBack = null)
        {
            var geoAction = enableGeo ? IdentifyAction(action, stop, true, singleAction) : action;
            var childStops = stop.GeoStops.Where(s => !s.HasFinalStatus).ToList();
            // Any action GetGeoAction does not map comes back as an empty string, fails this
            // prefix test and goes to ShowStopFD.
            if (geoAction.StartsWith("On_Geo"))
            {
                await FDUtil.ShowGeoFD(childStops, geoAction, submit, onBack);
            }
            else
            {
                await FDUtil.ShowStopFD(stop, geoAction, submit, onBack);
            }
        }

        /// <summary>
        /// Maps a stop-level action name to its geo-group form phase. Both miss variants collapse
        /// to "On_GeoMiss", and any other name returns an empty string.
        /// </summary>
        private string GetGeoAction(string action)
        {
            switch (action)
            {
                case "On_Enroute":
                    return "On_GeoEnroute";

                case "On_Arrive":
                    return "On_GeoArrive";

                case "On_Complete":
                    return "On_GeoComplete";

                case "On_Skip":
                    return "On_GeoSkip";

                case "On_Miss":
                case "On_MissedWithoutAttempt":
                    return "On_GeoMiss";

                case "On_Delay":
                    return "On_GeoDelay";

                case "On_LateArrival":
                    return "On_GeoLateArrival";                    
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the plain action for a depot, a single-stop request or when geo is off. A group
        /// of more than one stop always gets the geo variant. Otherwise it checks for trip-level
        /// forms configured for this action, stop type and stop id. For example, "On_Arrive" with
        /// no such forms becomes "On_GeoArrive", while any matching form keeps "On_Arrive" so those
        /// forms are shown.
        /// </summary>
        private string IdentifyAction(string action, Stop stop, bool enableGeo, bool singleStop = false)
        {
            if (!enableGeo || singleStop || stop.IsDepot) return action;
            if (stop.GeoStops.Count > 1) return GetGeoAction(action);

            var level = RouteLevel.Trip;
            var s = Resolver.Resolve<IFieldDataSqlService>();
            var fd = s.GetFieldDataForms(action, level, stop.StopType, stop.Id);
            var any = fd.Count > 0;
            return any ? action : GetGeoAction(action);
        }

        /// <summary>
        /// Lists the other stops in the geo group that are outside range of the current position,
        /// reading the position once. Unless some automatic arrive or complete option is enabled,
        /// it returns a new empty list and never null.
        /// </summary>
        private List<Stop> CheckOutsideStops(Stop stop)
        {
            var autoStatus = Config.EnableAutoArriveAtCustomerStops || Config.EnableAutoArriveAtDepots
                || Config.EnableAutoCompleteCustomerStops || Config.EnableAutoCompleteDepots
                || Config.EnableAutoCompleteFinalDepot;
            var position = Resolver.Resolve<IPositionService>().GetPosition();
            var outsideStops = stop.GeoStops.Where(s => s != stop && GeosenseService.IsOutOfRange(s, position)).ToList();
            if (!autoStatus || !outsideStops.Any()) return new List<Stop>();
            return outsideStops;
        }


        /// <summary>
        /// The odometer decision from OdometerUtil is used twice: for the prompt, and again inside
        /// the callback so ApplyArrive records the same flag. ApplyArrive runs only through the
        /// callback handed to CheckOdometer.
        /// </summary>
        private void CheckArriveFd(Stop stop, Action uiAction, bool isAutoArrive = false)
        {
            var checkOd = OdometerUtil.CheckOnArriveStop(stop, Config);

            GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve<IOdometerService>().CheckOdometer(checkOd,
                Formatter.GetStopOdometerLabel(stop.ParentTrip.ParentRoute, "Odometer_End"),
                () => { ApplyArrive(stop, checkOd, uiAction, isAutoArrive); });
        }

        /// <summary>
        /// Declared async void, so callers cannot await it and the arrive completes later. The busy
        /// indicator only appears when the current page is an MlxViewBase. The order is prepare,
        /// store the arrive, clear busy, run the configured arrive operation, then post uiAction to
        /// the main thread.
        /// </summary>
        public async void ApplyArrive(Stop stop, bool checkOd, Action uiAction, bool isAutoArrive = false)
        {
            var vm = (Navigation.GetCurrentPage() as MlxViewBase)?.MlxViewModel;
            vm?.SetBusy(true, Localization.GetString("StopDetail_ArrivingStop"));
            // Preparation runs on a background thread and only for a stop whose geo group holds
            // exactly one stop.
            if (stop.GeoStops.Count == 1)
                await Task.Run(() => PrepareStopForArrive(stop));
            await Routing.SetArriveForStop(stop, checkOd, true, isAutoArrive);
            vm?.SetBusy(false);

            HandleArriveOperation(stop);

            Device.BeginInvokeOnMainThread(uiAction);
        }

        /// <summary>
        /// Does something only in delivery mode. Start depot and intermediate stops share the
        /// start-depot operation, the customer types share one operation, and Leadmiles or any
        /// unlisted type runs none.
        /// </summary>
        private void HandleArriveOperation(Stop stop)
        {
            if (Config.IsDeliveryMode)
            {
                switch (stop.StopType)
                {
                    case StopTypes.STARTDEPOT:
                    case StopTypes.Intermediate:
                        CheckArriveOperation(stop, Config.StartDepoArriveOperation);
                        break;

                    case StopTypes.FINALDEPOT:
                        CheckArriveOperation(stop, Config.FinalDepoArriveOperation);
                        break;

                    case StopTypes.DELIVERY:
                    case StopTypes.PICKUP:
                    case StopTypes.Convenience:
                    case StopTypes.BOTH:
                        CheckArriveOperation(stop, Config.CustomerStopArriveOperation);
                        break;
                    case StopTypes.Leadmiles:
                        break;
                }
            }
        }

        /// <summary>
        /// mwa picks miss-without-attempt over a plain miss. singleStop limits the change to this
        /// stop; otherwise every stop in the geo group is marked, whatever its current status.
        /// Auto-arrive is cancelled first, and everything after clearing ReportChildsFd runs on a
        /// thread-pool task.
        /// </summary>
        private async Task ApplyMiss(bool mwa, Stop stop, Action uiAction, bool singleStop = false)
        {
            stop.ReportChildsFd = false;

            await Task.Factory.StartNew(() =>
            {
                GeosenseService.CancelAutoArrive(stop, singleStop);

                if (mwa)
                {
                    if (singleStop)
                    {
                        Routing.SetMWAForStop(stop, false);
                    }
                    else
                    {
                        stop.GeoStops.ForEach(s => Routing.SetMWAForStop(s, false));
                    }
                }
                else
                {
                    if (singleStop)
                    {
                        Routing.SetMissForStop(stop, false);
                    }
                    else
                    {
                        stop.GeoStops.ForEach(s => Routing.SetMissForStop(s, false));
                    }
                }

                // uiAction is optional here and, when given, is posted back to the main thread.
                if (uiAction != null)
                    Device.BeginInvokeOnMainThread(uiAction);
            });
        }

        /// <summary>
        /// Skips this stop alone, or in group mode only geo stops that have no final status and are
        /// not already SKIP. Unlike ApplyMiss, uiAction is posted without a null check.
        /// </summary>
        private async Task ApplySkip(Stop stop, Action uiAction, bool singleStop = false)
        {
            stop.ReportChildsFd = false;

            await Task.Factory.StartNew(() =>
            {
                GeosenseService.CancelAutoArrive(stop, singleStop);

                if (singleStop)
                {
                    SetSkipForStop(stop);
                }
                else
                {
                    stop.GeoStops.Where(s => !s.HasFinalStatus && s.Status != RoutingStatus.SKIP)
                        .ForEach(s => SetSkipForStop(s));
                }
                Device.BeginInvokeOnMainThread(uiAction);
            });
        }

        /// <summary>
        /// EnroutedTime is stamped with the current local time first, and the flows below may
        /// overwrite it. For a final depot with open stops, the prompt is shown and this returns
        /// without waiting for the answer.
        /// </summary>
        public async Task SetEnroute(Stop stop, Action uiAction, bool isAutoEnroute = false)
        {
            stop.EnroutedTime = DateTime.Now;

            var openStops = OpenStopsAtFinalDepot(stop);
            if (openStops != null)
            {
                CheckForMissRemainingStops(stop, uiAction, openStops);
            }
            else
            {
                await SetEnrouteOnStop(stop, uiAction, isAutoEnroute);
            }        
        }

        /// <summary>
        /// With en route capture on, the time and status are set only after the field data forms
        /// submit, and uiAction is also passed as the back action. With capture off, the time is
        /// computed here and the status is set at once.
        /// </summary>
        private async Task SetEnrouteOnStop(Stop stop, Action uiAction, bool isAutoEnroute = false)
        {
            if (Config.CaptureEnrouteStatus)
            {
                await CheckGeoFd("On_Enroute", stop, Config.EnableGeoStops, async () =>
                {
                    stop.EnroutedTime = stop.IsStartDepot
                        ? stop.ParentTrip.ParentRoute.RouteStartedTime
                        : GetMaxServiceEndTime(stop);

                    await Task.Factory.StartNew(() => { Routing.SetEnrouteForStop(stop); });

                    uiAction();
                }, false, uiAction);
            }
            else
            {
                var route = stop.ParentTrip.ParentRoute;
                var validStops = route.ServicedTrip.Stops.Where(s => s.HasFinalStatus);
                // For example, with finished stops departing at 10:15:00 and 10:40:30,
                // EnroutedTime becomes 10:40:31. With no finished stop, or at the start depot, it
                // becomes the route's start time.
                stop.EnroutedTime = stop.IsStartDepot
                    ? route.RouteStartedTime
                    : validStops.Any()
                        ? validStops.Max(s => s.DepartTime).AddSeconds(1)
                        : route.RouteStartedTime;

                if (Config.EnableAutoArriveAtCustomerStops ||
                    Config.EnableAutoArriveAtDepots
                    || Config.EnableAutoCompleteCustomerStops ||
                    Config.EnableAutoCompleteFinalDepot
                    || Config.EnableAutoCompleteDepots)
                {
                    try
                    {
                        await Task.Factory.StartNew(() => { Routing.SetEnrouteForStop(stop); });

                        // With any automatic status option on, auto-arrive is started for the
                        // whole route right after the status is stored.
                        GeosenseService.SafeAutoArrive(route);

                        uiAction();
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    // ReportChildsFd is cleared only in this branch, where no automatic statuses
                    // are configured.
                    stop.ReportChildsFd = false;
                    await Task.Factory.StartNew(() => { Routing.SetEnrouteForStop(stop); });
                    uiAction();
                }
            }
        }

        /// <summary>
        /// Either setting allows the open stops to be missed after the user confirms. Otherwise an
        /// alert explains that en route is not allowed and nothing changes.
        /// </summary>
        private void CheckForMissRemainingStops(Stop finalDepot, Action uiAction, List<Stop> openStops)
        {
            if (Config.EnableMissOnEnroute || Config.ForceFinalDepotArrive)
            {
                var dialog = new YesNoDialog
                {
                    Title = "PendingStops_Title",
                    OnOk = async () => { await MissRemainingStops(finalDepot, openStops, uiAction); }
                };
                // Message takes a resource key, while RawMessage takes text that is already
                // formatted. For example, 3 open stops gives the "PendingStops_VerifyMiss" text
                // with the count 3.
                if (openStops.Count == 1)
                {
                    dialog.Message = "PendingStops_VerifyMissOne";
                }
                else
                {
                    dialog.RawMessage = Localization.Format("PendingStops_VerifyMiss", openStops.Count);
                }

                dialog.Show();
            }
            else
            {
                var msg = new AlertDialog();
                msg.Title = "PendingStops_Title";
                msg.Message = "PendingStops_EnrouteNotAllowed";
                msg.Show();
            }
        }

        /// <summary>
        /// Calls SetEnrouteOnStop directly instead of SetEnroute, so the open-stop check and its
        /// prompt are not repeated.
        /// </summary>
        private async Task SetEnrouteOrArrive(Stop finalDepot, Action uiAction)
        {
            if (Config.CaptureEnrouteStatus)
            {
                await SetEnrouteOnStop(finalDepot, uiAction);
            }
            else
            {
                SetArrive(finalDepot, uiAction);
            }
        }

        /// <summary>
        /// In 2020 mode a reason page collects miss-without-attempt reasons for the open stops. Its
        /// submit pops the page before continuing. Otherwise each open stop is marked
        /// miss-without-attempt directly, without a reason.
        /// </summary>
        private async Task MissRemainingStops(Stop finalDepot, List<Stop> openStops, Action uiAction)
        {
            if (Config.Is2020Mode)
            {
                var page = CloseStopReasonPage.Resolve(Container, openStops, RoutingStatus.MISSWITHOUTATTEMPT);

                page.OnSubmit = async () =>
                {
                    await Navigation.PopAsync();
                    await SetEnrouteOrArrive(finalDepot, uiAction);
                };

                await Navigation.PushAsync(page);
            }
            else
            {
                openStops.ForEach(s => Routing.SetMWAForStop(s, false));
                await SetEnrouteOrArrive(finalDepot, uiAction);
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when the stop is not a final depot or nothing is open,
        /// which is the null test SetEnroute makes. Open means no final status and not a final
        /// depot itself.
        /// </summary>
        private List<Stop> OpenStopsAtFinalDepot(Stop stop)
        {
            if (stop.StopType == StopTypes.FINALDEPOT)
            {
                var openStops = stop.ParentTrip.Stops.Where(s => !s.HasFinalStatus && s.StopType != StopTypes.FINALDEPOT).ToList();
                if (openStops.Count > 0) return openStops;
            }
            return null;
        }


        /// <summary>
        /// Evaluated on every read: the warning flag must be set, the mode must be 2020 or
        /// delivery, and device GPS must be enabled.
        /// </summary>
        private bool WarnOutsideGeofence
        {
            get
            {
                if (Config.EnableWarnOutsideGeofence)
                {
                    if (Config.Is2020Mode || Config.IsDeliveryMode)
                        if (Resolver.Resolve<IPlatformService>().IsGpsEnabled)
                            return true;
                }

                return false;
            }
        }

        /// <summary>
        /// When publishStopNavEvent is set, clicks are blocked while the dialog is open. They are
        /// released, with the given debounce, before stopStatusAction runs on OK.
        /// </summary>
        private void DisplayLocationInstructionDialog(Stop stop, Action stopStatusAction, bool publishStopNavEvent = false,
            int debounceMSecs = 0)
        {
            if (publishStopNavEvent)
            {
                PublishStopNavActionDialogEvent(true);
            }

            DialogBase dialog = new LocationInstructionDialog(stop);
            dialog.OnOk = () =>
            {
                if (publishStopNavEvent)
                {
                    PublishStopNavActionDialogEvent(false, debounceMSecs);
                }

                stopStatusAction();
            };
            dialog.Show();
        }

        private void PublishStopNavActionDialogEvent(bool blockClicks, int debounceMSecs = 0)
        {
            new EventUtil().PublishEvent(this, StopNavActionDialogEvent,
                new StopNavActionDialogEventArgs {BlockClicks = blockClicks, DebounceMsecs = debounceMSecs});
        }

        [Publishes("StopNavActionDialog", typeof(EventHandler<StopNavActionDialogEventArgs>))]
        public event EventHandler<StopNavActionDialogEventArgs> StopNavActionDialogEvent;

        /// <summary>
        /// Ignores unsuccessful results and statuses other than ENROUTE and ARRIVE. Each en route
        /// stop gets its own main-thread SetEnroute with a no-op UI action. For arrive, only the
        /// first stop is used; its ArrivedTime is set from the event before OnArrive runs without
        /// the manual-arrive forms.
        /// </summary>
        [SubscribesTo("AutoArriveEnd", typeof(EventHandler<AutoStatusEndEventArgs>))]
        public void OnAutoStatusEnd(object sender, AutoStatusEndEventArgs e)
        {
            if (e.Success)
            {
                switch (e.ToStatus)
                {
                    case RoutingStatus.ENROUTE:
                        foreach (var stop in e.StopsToStatus)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await SetEnroute(stop, () => { }, true);
                            });
                        }

                        break;

                    case RoutingStatus.ARRIVE:
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            var stop = e.StopsToStatus?.First();
                            stop.ArrivedTime = e.StatusTime;
                            await OnArrive(stop, false, true);
                        });
                        break;
                }
            }
        }

        /// <summary>
        /// The en route time of a stop that is not the start depot, as the branch without en
        /// route capture works it out.
        /// </summary>
        private DateTime GetMaxServiceEndTime(Stop stop)
        {
            var route = stop.ParentTrip.ParentRoute;
            var validStops = route.ServicedTrip.Stops.Where(s => s.HasFinalStatus);
            return validStops.Any() ? validStops.Max(s => s.DepartTime).AddSeconds(1) : route.RouteStartedTime;
        }

        /// <summary>
        /// The arrive is applied, then the stop list is told of it (PostAutoArriveUpdate).
        /// </summary>
        private void FinalizeArriveStatus(Stop stop, AutoStatusEndEventArgs args)
        {
            // ApplyArrive is called with checkOd false and isAutoArrive true.
            ApplyArrive(stop, false, () => PostUpdateUIUpdateEvent?.Invoke(this, args), true);
        }

        /// <summary>
        /// args is built before the branch so the same single-stop list reaches the UI update event
        /// when FinalizeArriveStatus finishes. 2020 mode goes through the early-arrive check; other
        /// modes show forms for "On_ManualArrive" or "On_None".
        /// </summary>
        public async Task OnArrive(Stop stop, bool invokeManualArriveFD, bool isAutoArrive = false)
        {
            var args = new AutoStatusEndEventArgs
            {
                StopsToStatus = new List<Stop>() {stop}
            };

            if (Config.Is2020Mode)
            {
                await CheckEarlyArrive(stop, () => { FinalizeArriveStatus(stop, args); });
            }
            else
            {
                var phase = invokeManualArriveFD ? "On_ManualArrive" : "On_None";
                await Resolver.Resolve<FieldDataUtil>().ShowStopFD(stop, phase, () => { FinalizeArriveStatus(stop, args); });
            }
        }

        /// <summary>
        /// True as soon as any stop in the geo group matches Config.LocExpression, and false for an
        /// empty group.
        /// </summary>
        private bool IsLocationInstructionExpressionTrue(Stop stop)
        {
            foreach (var s in stop.GeoStops)
            {
                if (PropertyExtractor.EvaluateQueryExpression(s, Config.LocExpression))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the cached position at once when it is valid and the listener is already
        /// running. Otherwise it waits for a fresh fix, returning null if none arrives in time. For
        /// example, a GpsInterval of 10 allows about five 2-second polls.
        /// </summary>
        private async Task<IPositionEntity> GetCurrentPosition()
        {
            IPositionEntity currentPosition = Resolver.Resolve<IPositionService>().GetPosition();
            IGpsListener gpsListener = Resolver.Resolve<IGpsListener>();
            bool isCanceled = false;
            if (!currentPosition.IsValid || !gpsListener.IsListening)
            {
                bool stopGps = false;
                if (!gpsListener.IsListening)
                {
                    gpsListener.OnStartListening(this, new GARVEVEX.Foundation.Geolocation.Models.StartGpsEventArgs());
                    stopGps = true;
                }

                var ct = new CancellationTokenSource(TimeSpan.FromSeconds(Config.GpsInterval));
                var lastPositionTimestamp = currentPosition.Timestamp;
                // Polls every 2 seconds until a valid position with a new timestamp arrives.
                // isCanceled is never set, so the loop ends on a fresh valid fix or when the delay
                // throws, as it does once the token cancels itself after one GPS interval.
                do
                {
                    try
                    {
                        await Task.Delay(2000, ct.Token);
                    }
                    catch
                    {
                        // Null tells callers no fresh fix arrived, and CollectStopLocation checks
                        // for it.
                        currentPosition = null;
                        break;
                    }

                    currentPosition = Resolver.Resolve<IPositionService>().GetPosition();

                } while ((!currentPosition.IsValid || (lastPositionTimestamp == currentPosition.Timestamp)) && !isCanceled);

                // The listener is stopped only if this method started it, so a listener that was
                // already running stays on.
                if (stopGps)
                    gpsListener.OnStopListening(this, new EventArgs());
            }

            return currentPosition;
        }

        /// <summary>
        /// Asks the user to record the stop's location from a fresh GPS fix. onSubmit runs in every
        /// outcome: on cancel, when no fix arrives, after an update, or when no prompt is needed.
        /// </summary>
        private void CollectStopLocation(Stop stop, Action onSubmit)
        {
            // A latitude or longitude of exactly 0 counts as missing, and a stop updated before is
            // offered again.
            if (Config.GetStopLocation && stop.IsCustomerStop && ((stop.Latitude == 0 || stop.Longitude == 0) || stop.IsLocationUpdated))
            {
                string address = BuildStopAddressStreet(stop, Localization) + ", " + BuildStopAddressCity(stop, Localization);
                YesNoDialog dialog = new YesNoDialog();
                dialog.Message = "StopListView_CollectStopLocationPrompt";
                dialog.MessageData = new string[]{ stop.StopName, address };
                dialog.OnOk = async () =>
                            {
                                Ralbebex.Mobile.Routing.Interfaces.IGeosenseService geosenseService =
                                    Resolver.Resolve<Ralbebex.Mobile.Routing.Interfaces.IGeosenseService>();
                                var currentPosition = await GetCurrentPosition();

                                if (currentPosition != null)
                                {
                                    geosenseService.UpdateLocation(stop, currentPosition);
                                    stop.IsLocationUpdated = true;
                                }
                                onSubmit();
                            };
                dialog.OnCancel = onSubmit;
                dialog.Show();
            }
            else
            {
                onSubmit();
            }
        }

        /// <summary>
        /// Applies only to customer stops with early arrive enabled. A planned arrival later than
        /// now opens the reason page, and onDone runs only after that page submits and is popped.
        /// An on-time or late arrival clears any earlier reason first.
        /// </summary>
        private async Task CheckEarlyArrive(Stop stop, Action onDone)
        {
            if (Config.EarlyArriveEnabled && stop.IsCustomerStop)
            {
                if (stop.PlannedArrive > DateTime.Now)
                {
                    Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_EARLY_ARRIVE);

                    var page = EarlyArriveStopReasonPage.Resolve(Container, stop);

                    page.OnSubmit = async () =>
                    {
                        await Navigation.PopAsync();
                        onDone?.Invoke();
                    };

                    await Navigation.PushAsync(page);
                }
                else
                {
                    stop.ClearReason();
                    onDone?.Invoke();
                }
            }
            else
            {
                onDone?.Invoke();
            }
        }

        /// <summary>
        /// Each job's BeginTime and CompletionTime are reset to the default DateTime value, which
        /// is DateTime.MinValue.
        /// </summary>
        private void ResetJobsServiceTime(Stop s)
        {
            if (s.HasJobs)
            {
                s.Jobs.ForEach(j =>
                {
                    j.BeginTime = new DateTime();
                    j.CompletionTime = new DateTime();
                });
            }
        }

        #endregion
    }
}
