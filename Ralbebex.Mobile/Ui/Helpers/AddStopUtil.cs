/*
 * Adds a stop to the current route in two steps. OnAddStop shows a status picker whose options
 * depend on the break flag and the config modes. When a stop is already en route, the chosen
 * status goes through a confirmation before reaching the caller's stored callback. AddStopToRoute
 * then runs the status-specific odometer and field-data form chain, adds the stop through Routing
 * on a background task and returns to the stop list. InitAddedStop builds a stop with a fresh
 * unique key, and AddAdHocDepot combines both with location data copied from the trip's start
 * depot.
 */
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Ui.Helpers;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Ui.Dialogs;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Ralbebex.Mobile.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;
using System.Linq;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class AddStopUtil : ServiceUtil
    {
        /// <summary>
        /// Backing field; stays null until OnAddStop or a caller sets it, or until Route is first
        /// read.
        /// </summary>
        private IRoute _route;
        /// <summary>
        /// Lazily resolves IRoute on first read when nothing was set. Setting it to null makes the
        /// next read resolve it again.
        /// </summary>
        protected IRoute Route
        {
            get
            {
                if (_route == null)
                {
                    _route = Resolver.Resolve<IRoute>();
                }
                return _route;
            }
            set
            {
                _route = value;
            }
        }

        /// <summary>
        /// Raised only at the end of the OnBreak flow for WirelessGPS stops; the Publishes
        /// attribute registers it under the StopGpsListening name with the event broker.
        /// </summary>
        [Publishes("StopGpsListening")]
        public event EventHandler StopGpsEvent;
        /// <summary>
        /// Set by OnAddStop and invoked by SetChosenStatus, so OnAddStop must run first.
        /// </summary>
        protected Action<RoutingStatus> AddStopAction { get; set; }

        /// <summary>
        /// Stores the route and callback on the instance; the selection handler reads them when the
        /// user picks, so a later OnAddStop call replaces what an open dialog will use.
        /// </summary>
        public void OnAddStop(IRoute route, Stop stop, bool isBreak, Action<RoutingStatus> addStopAction, Action onCancel = null)
        {
            Route = route;
            AddStopAction = addStopAction;

            PopupListDialog dialog = new PopupListDialog { Title = "AddStop_ChooseStatus", OnCancel = onCancel };

            // One handler is shared by every option. Tracking and the geosense calls run as soon
            // as SetChosenStatus returns, even while its confirmation dialog is still open.
            PopupListDialog.SelectOption<RoutingStatus> selectOption = new PopupListDialog.SelectOption<RoutingStatus>((status) =>
            {
                SetChosenStatus(status, onCancel);

                // A revisit takes precedence over a break, so a revisit break is tracked as
                // FT_REVISIT_STOP; anything else is FT_UNPLANNED_STOP.
                AppFeatures trackFeature = AppFeatures.FT_UNPLANNED_STOP;
                if (stop.IsRevisit)
                {
                    trackFeature = AppFeatures.FT_REVISIT_STOP;
                }
                else if (isBreak)
                {
                    trackFeature = AppFeatures.FT_BREAK;
                }

                Resolver.Resolve<IAppCenterReporterService>().TrackFeature(trackFeature);

                // Picking ENROUTE cancels any automatic en-route first; pending stops are then
                // allowed to auto-enroute whatever status was picked.
                if (status == RoutingStatus.ENROUTE)
                {
                    Resolver.Resolve<IGeosenseService>().CancelAutoEnroute(null);
                }

                Resolver.Resolve<IGeosenseService>().AllowAutoEnroutePendingStops();
            });

            // Resulting options: break gives PENDING (non-merchandiser only) and OnBreak. A
            // non-break merchandiser gets PENDING only for Supply stops, ENROUTE unless in 2020
            // mode, and ARRIVE. A non-merchandiser in 2020 mode gets PENDING plus ENROUTE or
            // ARRIVE; otherwise PENDING and ENROUTE.
            if (isBreak)
            {
                if (!Config.IsMerchandiser)
                {
                    dialog.AddEnumOption(RoutingStatus.PENDING, selectOption);
                }

                dialog.AddEnumOption(RoutingStatus.OnBreak, selectOption);
            }
            else
            {
                if (Config.IsMerchandiser)
                {
                    if (stop.StopType == StopTypes.Supply)
                    {
                        dialog.AddEnumOption(RoutingStatus.PENDING, selectOption);
                    }
                }
                else if (Config.Is2020Mode)
                {
                    dialog.AddEnumOption(RoutingStatus.PENDING, selectOption);

                    if (Config.CaptureEnrouteStatus)
                    {
                        dialog.AddEnumOption(RoutingStatus.ENROUTE, selectOption);
                    }
                    else
                    {
                        dialog.AddEnumOption(RoutingStatus.ARRIVE, selectOption);
                    }
                }
                else
                {
                    dialog.AddEnumOption(RoutingStatus.PENDING, selectOption);
                }

                if (!Config.Is2020Mode)
                {
                    dialog.AddEnumOption(RoutingStatus.ENROUTE, selectOption);
                }

                if (Config.IsMerchandiser)
                {
                    dialog.AddEnumOption(RoutingStatus.ARRIVE, selectOption);
                }
            }

            // Queued to the UI thread, so the method returns before the dialog appears.
            Device.BeginInvokeOnMainThread(() =>
            {
                dialog.Show();
            });
        }

        /// <summary>
        /// Asks for confirmation only when the serviced trip has a stop in ENROUTE status and
        /// status.NotPending() is true. OK forwards the status and Cancel runs onCancel; without an
        /// en-route stop the status is forwarded directly. Route.ServicedTrip must be non-null
        /// here.
        /// </summary>
        private void SetChosenStatus(RoutingStatus status, Action onCancel)
        {
            Stop stopInProgress = Route.ServicedTrip.Stops.Find(s => s.Status == RoutingStatus.ENROUTE);

            if (stopInProgress != null && status.NotPending())
            {
                YesNoDialog dialog = new YesNoDialog { Title = "AddStop_Title", OnOk = () =>
                {
                    AddStopAction.Invoke(status);
                }, OnCancel = onCancel };

                // The stop label is stored encrypted, so it is decrypted before being formatted
                // into the message.
                dialog.FormatMessage("AddStop_Skip", Decrypter.Decrypt(stopInProgress.StopLabel));

                dialog.Show();
            }
            else
            {
                AddStopAction.Invoke(status);
            }
        }

        /// <summary>
        /// With no stop given, it creates a Customer stop initialized from the serviced trip when
        /// one exists. A given stop is reused and its key overwritten. With keyPrefix null the key
        /// is just the GUID text, because concatenating null adds nothing.
        /// </summary>
        public Stop InitAddedStop(Stop stop = null, string keyPrefix = null)
        {
            if (stop == null)
            {
                stop = new Stop { StopType = StopTypes.Customer };
                
                Trip currentTrip = Route?.ServicedTrip;
                if (currentTrip != null)
                {
                    stop.Initialize(currentTrip);
                }

                stop.SetGeoStops(false);
            }

            string guid = Guid.NewGuid().ToString();

            stop.StopKey = keyPrefix + guid;

            if (Config.Is2020Mode)
            {
                // In 2020 mode the id mirrors the generated key.
                stop.StopId = stop.StopKey;
            }

            // Exactly one of IsWirelessStop or IsAdded is set here, depending on merchandiser
            // mode.
            if (Config.IsMerchandiser)
            {
                stop.IsWirelessStop = true;
            }
            else
            {
                stop.IsAdded = true;
            }

            return stop;
        }

        /// <summary>
        /// PENDING adds the stop synchronously and navigates back. ENROUTE, ARRIVE and OnBreak call
        /// OnStopFormsStart, run their form chain, then add the stop on a background task and call
        /// ReturnToStopsPage. OnStopFormsEnd is also passed into every form step as its alternate
        /// callback. Any other status does nothing.
        /// </summary>
        public void AddStopToRoute(Stop stopToAdd, RoutingStatus status, Action OnStopFormsStart=null, Action OnStopFormsEnd = null, Action OnBegin = null, bool addJobs = true)
        {
            if (Route == null)
            {
                Route = Resolver.Resolve<IRoute>();
            }

            switch (status)
            {
                case RoutingStatus.PENDING:
                    Routing.AddStopToRoute(Route, stopToAdd, status, addJobs: addJobs);
                    Navigation.ReturnToPage<StopListPage>(false);
                    break;
                case RoutingStatus.ENROUTE:
                    if (OnStopFormsStart != null) { OnStopFormsStart(); }
                    FieldDataService.ShowFieldDataForms("On_Enroute", RouteLevel.Stop, stopToAdd.StopType, stopToAdd, stopToAdd.Id, async () =>
                    {
                        await Task.Factory.StartNew(() => Routing.AddStopToRoute(Route, stopToAdd, status, addJobs: addJobs));
                        ReturnToStopsPage(OnStopFormsEnd);
                    }, OnStopFormsEnd);
                    break;
                case RoutingStatus.ARRIVE:
                    // Supplies checking is decided from the stop and config before the odometer
                    // prompt; the On_Arrive forms run only after the odometer check completes.
                    bool checkForSupplies = OdometerUtil.CheckOnArriveStop(stopToAdd, Config);
                    if (OnStopFormsStart != null) { OnStopFormsStart(); }
                    OdometerService.CheckOdometer(checkForSupplies, Localization.GetString("Odometer_Added"), async () =>
                    {
                        await FieldDataService.ShowFieldDataForms("On_Arrive", RouteLevel.Stop, stopToAdd.StopType, stopToAdd, stopToAdd.Id, async () =>
                        {
                            await Task.Factory.StartNew(() => Routing.AddStopToRoute(Route, stopToAdd, status, addJobs: addJobs));
                            ReturnToStopsPage(OnStopFormsEnd);
                        }, OnStopFormsEnd);
                    }, OnStopFormsEnd);
                    break;
                case RoutingStatus.OnBreak:
                    if (OnStopFormsStart != null) { OnStopFormsStart(); }
                    // Two form sets are chained, On_Break then On_Begin. Only after both does the
                    // add run, followed by OnBegin, navigation and, for WirelessGPS stops,
                    // StopGpsEvent.
                    FieldDataService.ShowFieldDataForms("On_Break", RouteLevel.Stop, stopToAdd.StopType, stopToAdd, stopToAdd.Id, async () => await FieldDataService.ShowFieldDataForms("On_Begin", RouteLevel.Stop, stopToAdd.StopType, stopToAdd, stopToAdd.Id, async () =>
                    {
                        await Task.Factory.StartNew(() => Routing.AddStopToRoute(Route, stopToAdd, status, addJobs: addJobs));
                        OnBegin?.Invoke();
                        ReturnToStopsPage(OnStopFormsEnd);
                        if (stopToAdd.StopType == StopTypes.WirelessGPS)
                        {
                            StopGpsEvent?.Invoke(this, EventArgs.Empty);
                        }
                    }, OnStopFormsEnd), OnStopFormsEnd);
                    break;
            }
        }

        /// <summary>
        /// Adds an AdHocDepot to the trip.
        /// </summary>
        public void AddAdHocDepot()
        {
            // The prefixed key marks the depot. StopType is set afterwards because InitAddedStop
            // creates Customer stops.
            var stop = InitAddedStop(null, StopTypes.ADHOCDEPOT + "_");
            stop.StopType = StopTypes.ADHOCDEPOT;
            stop.ReconcileType = ReconcileType.Swap;
            // With no start depot the copy is skipped and the stop keeps its initialized location.
            CopyStopLocationInfo(stop, GetStartDepot());
            AddStopToRoute(stop,  RoutingStatus.ENROUTE , addJobs: true);
        }

        /// <summary>
        /// Returns the first STARTDEPOT stop, or null when there is no trip, no stops or no match.
        /// </summary>
        protected Stop GetStartDepot()
        {
            Trip trip = Route?.ServicedTrip;
            if (trip?.HasStops == true)
            {
                return trip.Stops.FirstOrDefault(s => s.StopType == StopTypes.STARTDEPOT);
            }
            return null;
        }

        /// <summary>
        /// Copies only name, address, coordinates, location and geofence fields; it does nothing
        /// when either stop is null, and keys and stop type are untouched.
        /// </summary>
        public void CopyStopLocationInfo(Stop target, Stop source)
        {
            if (target!=null && source != null)
            {
                target.StopName = source.StopName;
                target.Address = source.Address;
                target.Address2 = source.Address2;
                target.City = source.City;
                target.State = source.State;
                target.PCode = source.PCode;
                target.Country = source.Country;
                target.Latitude = source.Latitude;
                target.Longitude = source.Longitude;
                target.LocationKey = source.LocationKey;
                target.LocationType = source.LocationType;
                target.LocationUse = source.LocationUse;
                target.Geofence = source.Geofence;
                target.GeofenceUnits = source.GeofenceUnits;
            }
        }

        /// <summary>
        /// Runs the caller's end callback before navigating, resolving IPageNavigation on each
        /// call.
        /// </summary>
        protected void ReturnToStopsPage(Action OnStopFormsEnd)
        {
            if (OnStopFormsEnd != null) { OnStopFormsEnd(); }

            Resolver.Resolve<IPageNavigation>().ReturnToPage<StopListPage>(false);

        }
    }
}
