/*
 * Watches device location changes during a started trip and, when enabled in configuration,
 * automatically moves stops to en route, arrived or completed. Each fix refreshes every stop's
 * IsInGeoFence flag using haversine distances. The next pending stop group is put en route once
 * the driver leaves the last departed stop, and stops found inside their geofence are arrived.
 * Both run through a dwell countdown that publishes start, tick and end events and can be
 * cancelled or rebuilt after route updates. Arrived stops that the driver has moved beyond are
 * reported for completion, and the final depot has its own countdown.
 */
using GARVEVEX.Foundation.Core.Enums;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using GARVEVEX.Foundation.Geolocation.Models;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Routing.Events;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Unity;

namespace Ralbebex.Mobile.Routing.Services
{
    public class GeosenseService : IGeosenseService
    {
        /// <summary>
        /// Taken only by CancelAutoArrive.
        /// </summary>
        private static readonly object autoStatusLock = new object();
        /// <summary>
        /// True from AutoStatusStops until an end event clears it; while set, new auto enroute and
        /// auto arrive attempts are skipped.
        /// </summary>
        private bool autoStatus = false;
        /// <summary>
        /// Stops in the running countdown, or null when idle; replaced through Interlocked calls so
        /// OnRouteUpdate's compare-and-swap can tell whether another path changed it.
        /// </summary>
        private List<Stop> stopsToStatus;
        /// <summary>
        /// Set when a countdown starts and reported as StatusTime in the end event, so the status
        /// time is when the countdown began, not when it finished.
        /// </summary>
        private DateTime autoStatusChangeTime;
        private TickProgressTimer dwellTimer;
        private TickProgressTimer completeDwellTimer;

        /// <summary>
        /// Sphere radius used by the haversine DistanceTo; results are converted from meters into
        /// the requested units.
        /// </summary>
        public const double EARTH_RADIUS_METERS = 6373000; // meters

        [Dependency] public IConfiguration Config { get; set; }

        [Dependency] public IUnityContainer Container { get; set; }

        [Dependency] public IRoutingService Routing { get; set; }

        [Dependency] public IRoutingDatabaseService DbService { get; set; }

        [Dependency] public ILoggerService Logger { get; set; }

        [Dependency] public IEventUtil EventUtil { get; set; }

        [SubscribesTo("TripEnded")]
        public void OnTripEnd(object sender, EventArgs e)
        {
            // Only cancels the countdown; no end event is published and the shared list is left as
            // it is.
            EndDwellTimer();
        }

        [SubscribesTo("RouteUpdateApplied")]
        public void OnRouteUpdateAppliedEvent(object sender, EventArgs e)
        {
            OnRouteUpdate(sender, e);
        }

        [SubscribesTo("AbandonRoute")]
        public void OnTripAbandon(object sender, EventArgs e)
        {
            EndDwellTimer();
        }

        /// <summary>
        /// Returns an empty list while any stop is in progress, any stop has a final status whose
        /// message is not yet queued, or a start depot exists without a final status. Otherwise it
        /// takes the PENDING stop with the lowest Sequence and, unless it was already tried, is the
        /// final depot or is a break, returns its non-canceled GeoStops. The HashSet keeps each
        /// stop once.
        /// </summary>
        private List<Stop> GetStopsToEnroute(IRoute route)
        {
            var stops = new HashSet<Stop>();
            if (route.ServicedTrip.Stops.Exists(s => s.InProgress || (s.HasFinalStatus && !s.IsFinalStatusMessageQueued)) ||
                (route.ServicedTrip.StartDepot?.HasFinalStatus == false))
            {
                return stops.ToList();
            }

            var topStop = route.ServicedTrip.Stops.Where(s => s.Status == RoutingStatus.PENDING).OrderBy(s => s.Sequence).FirstOrDefault();
            if (topStop != null && !topStop.AttemptedAutoEnroute && !topStop.IsFinalDepot && !topStop.IsBreak)
            {
                topStop.GeoStops.Where(stop => stop.Status != RoutingStatus.Canceled).ToList()
                    .ForEach(s =>
                    {
                        // Marking each stop here means the same group is offered only once until
                        // AllowAutoEnroutePendingStops clears the flag.
                        s.AttemptedAutoEnroute = true;
                        stops.Add(s);
                    });
            }
            return stops.ToList();
        }

        [SubscribesTo("LocationChange", typeof(EventHandler<LocationChangeEventArgs>))]
        public void OnLocationChange(object sender, LocationChangeEventArgs e)
        {
            if (!Config.AutoEnrouteOrArriveOrCompleteEnabled)
            {
                return;
            }

            // Invalid or inaccurate fixes are ignored entirely, so the IsInGeoFence flags keep
            // their values from the last good fix.
            if (e.Position == null || !e.Position.IsValid || !e.Position.IsAccurate)
            {
                return;
            }
            var route = Container.ResolveOrNull<IRoute>();
            if (route == null || !route.IsTripStarted)
            {
                return;
            }
            Stop lastDeparted = null;
            // Every stop's geofence flag is refreshed before any decision. Along the way the stop
            // with a final status and the latest DepartTime is kept as the last departed stop.
            route.ServicedTrip.Stops.ForEach(s =>
            {
                s.IsInGeoFence = IsInsideGeofence(s, e.Position);
                if (s.HasFinalStatus && (lastDeparted == null || lastDeparted.DepartTime < s.DepartTime))
                {
                    lastDeparted = s;
                }
            });

            // Auto enroute waits until the driver is outside the last departed stop's geofence, or
            // until no stop has a final status yet, so leaving a stop triggers the next one.
            if (Config.EnableAutoEnrouteNextStop && Config.CaptureEnrouteStatus
                && (lastDeparted == null || !lastDeparted.IsInGeoFence))
            {
                if (autoStatus)
                {
                    return;
                }
                var stopsToEnroute = GetStopsToEnroute(route);
                if (stopsToEnroute.Any())
                {
                    AutoStatusStops(stopsToEnroute, RoutingStatus.ENROUTE);
                }
            }

            // Arrive and complete attempts run even after an enroute countdown has just started;
            // AutoArriveAttempt then returns at once because autoStatus is set.
            if (Config.EnableAutoArriveAtCustomerStops || Config.EnableAutoArriveAtDepots)
            {
                AutoArriveAttempt(route);
            }

            if (Config.EnableAutoCompleteCustomerStops || Config.EnableAutoCompleteDepots)
            {
                AutoCompleteAttempt(route, e.Position);
            }
        }

        [Publishes("AutoStatusStart", typeof(EventHandler<AutoStatusStartEventArgs>))]
        public event EventHandler<AutoStatusStartEventArgs> AutoStatusStartEvent;
        /// <summary>
        /// Raised for both enroute and arrive endings; ToStatus and Success in the args tell them
        /// apart.
        /// </summary>
        [Publishes("AutoArriveEnd", typeof(EventHandler<AutoStatusEndEventArgs>))]
        public event EventHandler<AutoStatusEndEventArgs> AutoStatusEndEvent;
        [Publishes("AutoStatusTick", typeof(EventHandler<AutoStatusTickEventArgs>))]
        public event EventHandler<AutoStatusTickEventArgs> AutoStatusTickEvent;
        [Publishes("AutoCompleteFinalDepoStart")]
        public event EventHandler AutoCompleteFinalDepoStartEvent;
        [Publishes("AutoCompleteFinalDepoEnd", typeof(EventHandler<AutoCompleteFinalDepotEndEventArgs>))]
        public event EventHandler<AutoCompleteFinalDepotEndEventArgs> AutoCompleteFinalDepoEndEvent;
        [Publishes("AutoCompleteFinalDepoTick", typeof(EventHandler<AutoCompleteFinalDepotTickEventArgs>))]
        public event EventHandler<AutoCompleteFinalDepotTickEventArgs> AutoCompleteFinalDepoTickEvent;
        [Publishes("AutoCompleteStop", typeof(EventHandler<AutoCompleteStopEventArgs>))]
        public event EventHandler<AutoCompleteStopEventArgs> AutoCompleteStopEvent;
        /// <summary>
        /// Raised instead of a countdown when arrive candidates belong to more than one geofence
        /// group, leaving the choice to the subscriber.
        /// </summary>
        [Publishes("AutoArriveMultiGeofence", typeof(EventHandler<AutoCompleteStopEventArgs>))]
        public event EventHandler<AutoCompleteStopEventArgs> AutoArriveMultiGeofenceEvent;

        [SubscribesTo("RouteUpdated")]
        public void OnRouteUpdate(object sender, EventArgs e)
        {
            var route = Container.Resolve<IRoute>();
            // After a route update the stop objects may be new instances, so the pending list is
            // rebuilt from the route's stops that compare equal to the old ones. CompareExchange
            // only installs it if no other path replaced the list in the meantime; otherwise the
            // loop retries, for up to 100 SpinWait rounds.
            for (var spinner = new SpinWait(); spinner.Count < 100; spinner.SpinOnce())
            {
                var currentStopsToArrive = stopsToStatus;
                if (currentStopsToArrive == null)
                {
                    break;
                }
                var newStopsToArrive = route.ServicedTrip.Stops.Where(s => currentStopsToArrive.Any(oldS => oldS.CompareTo(s) == 0)).ToList();
                var resultStopsToStatus = Interlocked.CompareExchange(ref stopsToStatus, newStopsToArrive, currentStopsToArrive);
                if (resultStopsToStatus == currentStopsToArrive)
                {
                    // When none of the pending stops remain in the updated route, the countdown is
                    // ended as a failed arrive and auto status is released.
                    if (!newStopsToArrive.Any())
                    {
                        PublishAutoStatusEvent(null, RoutingStatus.ARRIVE);
                        autoStatus = false;
                    }
                    break;
                }
            }
        }

        private void StartAutoStatusTask(List<Stop> stopsToStatus, RoutingStatus toStatus)
        {
            try
            {
                // Any earlier countdown is cancelled first, so only one dwell timer runs at a
                // time.
                EndDwellTimer();
                var isDepotStatus = stopsToStatus.Any(s => s.IsDepot);
                var msg = string.Empty;
                // The message keys cover only ENROUTE and ARRIVE; any other status leaves the
                // message empty.
                switch (toStatus)
                {
                    case RoutingStatus.ENROUTE:
                        msg = isDepotStatus ? "StopDetail_EnrouteDepot" : "StopDetail_EnrouteCustomerStop";
                        break;
                    case RoutingStatus.ARRIVE:
                        msg = isDepotStatus ? "StopDetail_ArriveDepot" : "StopDetail_ArriveCustomerStop";
                        break;
                }

                dwellTimer = new TickProgressTimer
                {
                    Logger = Logger,
                    MaxTime = isDepotStatus ? Config.DwellTimeDepots : Config.DwellTimeCustomerStops,
                    OnDone = () =>
                    {
                        DelayTimeElapsed(toStatus);
                    },
                    OnTickUpdate = (ticks, maxTime) =>
                    {
                        // Progress is a fraction of maxTime; if it comes out NaN, as with 0 ticks
                        // of a 0 maxTime, 100 is sent instead.
                        var progress = ((double)ticks) / maxTime;
                        // Stops that became canceled or missed during the countdown are dropped
                        // from the shared list, and StopsChanged tells listeners to refresh.
                        var stopsChanged = this.stopsToStatus.RemoveAll(stop => stop.Status == RoutingStatus.Canceled || stop.Status.IsMissed()) > 0;
                        EventUtil.PublishEvent<AutoStatusTickEventArgs>(this, AutoStatusTickEvent, new AutoStatusTickEventArgs
                        {
                            Progress = !double.IsNaN(progress) ? progress : 100,
                            ElapsedTime = ticks,
                            RemainingTime = maxTime - ticks,
                            StopsToStatus = stopsToStatus,
                            IsDepotStatus = isDepotStatus,
                            Message = msg,
                            StopsChanged = stopsChanged
                        });
                    }
                };
                dwellTimer.Start();
            }
            catch (Exception e)
            {
                Logger.Error(e, "GeosenseService StartAutoArriveTask");
            }
        }

        public void AllowAutoEnroutePendingStops()
        {
            var route = Resolver.Resolve<IRoute>();
            if (route == null)
            {
                return;
            }

            var trip = route.ServicedTrip;
            if (trip == null)
            {
                return;
            }
            // Clearing the flag lets GetStopsToEnroute offer pending stops again on the next
            // location fix.
            trip.Stops?.Where(stop => stop.Status == RoutingStatus.PENDING).ToList().ForEach(s => s.AttemptedAutoEnroute = false);
        }

        public void PauseProgressTimer(bool pause)
        {
            if (dwellTimer != null)
            {
                dwellTimer.IsPaused = pause;
            }
        }

        private void EndDwellTimer()
        {
            // Cancel is called before the field is cleared, so a pending OnDone for this timer
            // does not run afterwards.
            dwellTimer?.Cancel();
            dwellTimer = null;
        }

        private void StartAutoCompleteFinalDepotTask(Stop depot)
        {
            // A new final depot countdown always replaces any running one.
            CancelAutoCompleteFinalDepotTask();

            completeDwellTimer = new TickProgressTimer
            {
                Logger = Logger,
                MaxTime = Config.AutoCompleteFinalDepotDwellTime,
                OnDone = () => PublishAutoCompleteFinalDepotEvent(true),
                OnTickUpdate = (ticks, maxTime) =>
                {
                    var progress = ((double)ticks) / maxTime;
                    EventUtil.PublishEvent<AutoCompleteFinalDepotTickEventArgs>(this, AutoCompleteFinalDepoTickEvent, new AutoCompleteFinalDepotTickEventArgs
                    {
                        Progress = !double.IsNaN(progress) ? progress : 100,
                        ElapsedTime = ticks,
                        RemainingTime = maxTime - ticks,
                        FinalDepo = depot
                    });
                }
            };
            completeDwellTimer.Start();
        }

        private void CancelAutoCompleteFinalDepotTask()
        {
            completeDwellTimer?.Cancel();
            completeDwellTimer = null;
        }

        /// <summary>
        /// Auto arrive on the stops the last fix found inside their geofence, where auto arrive is
        /// on and the route has a trip in service.
        /// </summary>
        public void SafeAutoArrive(IRoute route)
        {
            if ((Config.EnableAutoArriveAtCustomerStops || Config.EnableAutoArriveAtDepots) && route?.ServicedTrip?.Stops != null)
            {
                AutoArriveAttempt(route);
            }
        }

        private void AutoArriveAttempt(IRoute route)
        {
            if (autoStatus)
            {
                return;
            }

            var stops = route.ServicedTrip.Stops;
            var stopToArrive = stops.Where(s => IsAutoArriveCandidate(s)).ToList();

            if (!stopToArrive.Any())
            {
                return;
            }

            // Candidates count as one group when there is only one, or when all of them are in the
            // first candidate's GeoStops. For example, two stops at one address sharing GeoStops
            // are arrived together.
            var singleStop = stopToArrive.FirstOrDefault();
            var geoUpdatedStops = stopToArrive.All(c => singleStop.GeoStops.Contains(c));
            if (stopToArrive.Count() == 1 || geoUpdatedStops)
            {
                // The final depot is not auto arrived while any other stop lacks a final status,
                // unless ForceFinalDepotArrive is set.
                if (singleStop.StopType == StopTypes.FINALDEPOT && !Config.ForceFinalDepotArrive)
                {
                    if (stops.Any(s => !s.HasFinalStatus && s.StopType != StopTypes.FINALDEPOT))
                    {
                        singleStop = null;
                    }
                }
                if (singleStop != null)
                {
                    AutoStatusStops(stopToArrive, RoutingStatus.ARRIVE);
                }
            }
            else
            {
                AutoArriveMultiGeofenceEvent?.Invoke(this, new AutoCompleteStopEventArgs { StopsToComplete = stopToArrive });
            }
        }

        /// <summary>
        /// A stop qualifies only if it is inside its geofence, not yet tried, not a break, and has
        /// a suitable status. No stop outside its geo group may be in progress, a customer stop
        /// needs the start depot finished, and the final depot needs all other stops finished.
        /// Depots and customer stops then also need their own auto arrive setting; other location
        /// types pass without one.
        /// </summary>
        private bool IsAutoArriveCandidate(Stop stop)
        {
            var inGeofence = stop.IsInGeoFence;
            var attemptedArrive = stop.AttemptedAutoArrive;
            var isBreak = stop.IsBreak;
            var checkStatus = CheckStopStatusForAutoarrive(stop);
            var hasInProgress = stop.ParentTrip.Stops.Any(s => s.InProgress && !stop.GeoStops.Contains(s));
            var unarrivedStartDepot = stop.IsCustomerStop && stop.ParentTrip.StartDepot?.HasFinalStatus == false;
            var unarrivedStops = stop.IsFinalDepot && stop.ParentTrip.Stops.Any(s => !s.HasFinalStatus && !s.IsFinalDepot);
            if (!inGeofence || attemptedArrive || isBreak || !checkStatus || hasInProgress ||
                unarrivedStartDepot || unarrivedStops)
            {
                return false;
            }

            if (stop.LocationType == LocationType.Depo)
            {
                if (!Config.EnableAutoArriveAtDepots)
                {
                    return false;
                }
            }
            else if (stop.LocationType == LocationType.Customer)
            {
                if (Config.EnableAutoArriveAtCustomerStops == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// ENROUTE always passes. PENDING passes only when neither CaptureEnrouteStatus nor
        /// AutoArriveEnrouteRequired is on. Every other status fails.
        /// </summary>
        private bool CheckStopStatusForAutoarrive(Stop stop)
        {
            if (stop.Status != RoutingStatus.ENROUTE && Config.CaptureEnrouteStatus)
            {
                return false;
            }

            if (stop.Status != RoutingStatus.ENROUTE && Config.AutoArriveEnrouteRequired)
            {
                return false;
            }

            if (stop.Status != RoutingStatus.ENROUTE && stop.Status != RoutingStatus.PENDING)
            {
                return false;
            }

            return true;
        }

        private void AutoStatusStops(List<Stop> stopsToStatus, RoutingStatus toStatus)
        {
            // The flag is set before the timer starts, so location fixes arriving meanwhile do not
            // start a second countdown.
            autoStatus = true;
            autoStatusChangeTime = DateTime.Now;
            Interlocked.Exchange(ref this.stopsToStatus, stopsToStatus);

            var e = new AutoStatusStartEventArgs { StopsToStatus = stopsToStatus };
            AutoStatusStartEvent?.Invoke(this, e);

            StartAutoStatusTask(stopsToStatus, toStatus);
        }

        private void DelayTimeElapsed(RoutingStatus toStatus)
        {
            EndDwellTimer();

            // Passing null makes SetStatusForStops use the shared list as it stands after the tick
            // updates.
            SetStatusForStops(null, toStatus);
        }

        public void CancelAutoArrive(Stop statusedStop, bool singleStop = false)
        {
            // Cancelling only happens while a countdown is running.
            lock (autoStatusLock)
            {
                if (autoStatus)
                {
                    if (statusedStop != null)
                    {
                        // A stop that is being put en route and is already in the group, or a
                        // missed stop that is not in the group, leaves the countdown running.
                        if ((statusedStop.Status == RoutingStatus.ENROUTE && stopsToStatusContains(statusedStop)) ||
                            (statusedStop.HasMissedStatus && !stopsToStatusContains(statusedStop)))
                        {
                            return;
                        }
                    }

                    // With singleStop set, a group of two or more keeps running. A stop that is
                    // not in the list also ends here, which includes a null stop when the list has
                    // no null entry.
                    if ((stopsToStatus?.Count ?? 0) > 1 && singleStop ||
                        !stopsToStatusContains(statusedStop))
                    {
                        return;
                    }

                    // The end event is published with a null list, so it reports failure, and it
                    // also ends the dwell timer.
                    PublishAutoStatusEvent(null, RoutingStatus.ARRIVE);
                    Interlocked.Exchange(ref stopsToStatus, null);
                    autoStatus = false;
                }
            }
            bool stopsToStatusContains(Stop s) => stopsToStatus?.Contains(s) ?? false;
        }

        public void CancelAutoEnroute(Stop statusedStop)
        {
            // Unlike CancelAutoArrive, this cancels any running countdown without checking the
            // stop and without the lock.
            if (autoStatus)
            {
                PublishAutoStatusEvent(null, RoutingStatus.ENROUTE);
                Interlocked.Exchange(ref stopsToStatus, null);
                autoStatus = false;
            }
        }

        private void PublishAutoStatusEvent(List<Stop> statusedStops, RoutingStatus toStatus)
        {
            // A null list means the countdown was cancelled. Any list, even an empty one, counts
            // as success.
            var success = statusedStops != null;
            Logger.Information($"Publish auto {toStatus} end event -- success: {success}");

            EndDwellTimer();

            var e = new AutoStatusEndEventArgs
            {
                Success = success,
                StopsToStatus = statusedStops,
                StatusTime = autoStatusChangeTime,
                ToStatus = toStatus
            };

            AutoStatusEndEvent?.Invoke(this, e);
        }

        public bool IsStopToBeArrivedOrEnroutedAt(Stop possibleStop)
        {
            if (autoStatus)
            {
                return stopsToStatus?.Contains(possibleStop) ?? false;
            }
            return false;
        }

        /// <summary>
        /// A non-empty list publishes a successful end. An empty list, for example when every stop
        /// was dropped as canceled or missed during the ticks, publishes a failure. A null list
        /// publishes nothing and leaves autoStatus as it was. In all three cases the shared list is
        /// cleared afterwards.
        /// </summary>
        private void SetStatusForStops(List<Stop> stops, RoutingStatus toStatus)
        {
            try
            {
                var s = stops ?? stopsToStatus;
                if (s != null && s.Any())
                {
                    autoStatus = false;
                    PublishAutoStatusEvent(s, toStatus);
                }
                else if (s != null)
                {
                    autoStatus = false;
                    PublishAutoStatusEvent(null, toStatus);
                }
                Interlocked.Exchange(ref stopsToStatus, null);
            }
            catch (Exception e)
            {
                Logger.Error(e, "GeosenseService ArriveStops error");
            }
        }

        public void CancelAutoCompleteFinalDepot()
        {
            // This does nothing if no final depot countdown is running, because the publish is
            // guarded by the timer's presence.
            PublishAutoCompleteFinalDepotEvent(false);
        }

        private void PublishAutoCompleteFinalDepotEvent(bool success)
        {
            if (completeDwellTimer != null)
            {
                CancelAutoCompleteFinalDepotTask();
                EventUtil.PublishEvent<AutoCompleteFinalDepotEndEventArgs>(this, AutoCompleteFinalDepoEndEvent, new AutoCompleteFinalDepotEndEventArgs { Success = success });
            }
        }

        private void AutoCompleteAttempt(IRoute route, IPositionEntity position)
        {
            var toComplete = route.ServicedTrip.Stops.Where(s => IsAutoCompleteCandidate(s, position)).ToList();
            if (toComplete.Any())
            {
                // Each stop is flagged before the event is raised, so later fixes do not report it
                // again.
                toComplete.ForEach(s => s.AttemptedAutoComplete = true);
                AutoCompleteStopEvent?.Invoke(this, new AutoCompleteStopEventArgs { StopsToComplete = toComplete });
            }
        }

        public bool IsAutoCompleteCandidate(Stop stop, IPositionEntity position)
        {
            if (stop.Status != RoutingStatus.ARRIVE ||
                stop.AttemptedAutoComplete)
            {
                return false;
            }

            // The final depot is never completed here; it has its own countdown through
            // StartFinalDepotAutoComplete.
            if (stop.StopType == StopTypes.FINALDEPOT)
            {
                return false;
            }

            if (stop.LocationType == LocationType.Depo)
            {
                if (!Config.EnableAutoCompleteDepots)
                {
                    return false;
                }
            }
            else if (stop.LocationType == LocationType.Customer)
            {
                if (Config.EnableAutoCompleteCustomerStops == false)
                {
                    return false;
                }
            }

            if (!RouteConfigUtil.AllowCompleteStop(stop, Config))
            {
                return false;
            }

            // A stop is completed only once the driver is farther away than its geofence plus the
            // extra completion distance.
            return IsOutOfRange(stop, position);
        }

        public void StartFinalDepotAutoComplete(Stop finalDepot)
        {
            if (!Config.EnableAutoCompleteFinalDepot)
            {
                return;
            }
            AutoCompleteFinalDepoStartEvent?.Invoke(this, EventArgs.Empty);
            StartAutoCompleteFinalDepotTask(finalDepot);
        }

        /// <summary>
        /// Moves the stop to the given position and marks it as inside its geofence. It does
        /// nothing if either coordinate is missing.
        /// </summary>
        public void UpdateLocation(Stop stop, IPositionEntity position)
        {
            if (position.Latitude == null || position.Longitude == null)
            {
                return;
            }

            stop.Latitude = (decimal)position.Latitude;
            stop.Longitude = (decimal)position.Longitude;
            stop.IsInGeoFence = true;
        }

        [SubscribesTo("DeviceActivated", typeof(EventHandler<ActivationEventArgs>))]
        public void OnDeviceActivated(object sender, ActivationEventArgs e)
        {
            CancelAutoEnroute(null);
        }

        public bool IsInsideGeofence(Stop stop, IPositionEntity position)
        {
            if (stop != null)
            {
                if (position == null)
                {
                    // A null position is replaced by the current fix from IPositionService.
                    position = Container.Resolve<IPositionService>().GetPosition();
                }

                if (position.IsValid)
                {
                    var radius = stop.Geofence;
                    // A radius of zero or less means the stop has no geofence, so it is never
                    // inside. A distance of -1 from missing coordinates also falls through to
                    // false.
                    if (radius > 0)
                    {
                        var distance = DistanceTo(stop, position, stop.GeofenceUnits);
                        if (distance >= 0)
                        {
                            // The boundary counts as inside: at exactly the radius, this returns
                            // true.
                            return distance <= radius;
                        }
                    }
                }
            }

            return false;
        }

        public bool IsOutOfRange(Stop stop, IPositionEntity position)
        {
            if (stop.Geofence > 0 && position != null && position.IsValid)
            {
                var distance = DistanceTo(stop, position, stop.GeofenceUnits);
                if (distance >= 0)
                {
                    // AutoCompleteDistance is in meters and is converted into the geofence units
                    // before being added. With a 100 m geofence and an AutoCompleteDistance of 50,
                    // a stop is out of range beyond 150 m.
                    var radius = stop.Geofence + DistanceConverter.FromMeters(Config.AutoCompleteDistance, stop.GeofenceUnits);
                    return distance > radius;
                }
            }

            return false;
        }

        public double DistanceTo(Stop stop, IPositionEntity position, DistanceUnits units)
            => DistanceTo((double?)stop?.Latitude, (double?)stop?.Longitude, position?.Latitude, position?.Longitude, units);

        public double DistanceTo(double? lat1, double? lon1, double? lat2, double? lon2, DistanceUnits units)
        {
            if (lat1 == null || lon1 == null || lat2 == null || lon2 == null)
            {
                // -1 stands for an unknown distance; every caller checks for a distance of 0 or
                // more before comparing.
                return -1;
            }

            return DistanceTo((double)lat1, (double)lon1, (double)lat2, (double)lon2, units);
        }

        /// <summary>
        /// Haversine distance on a sphere of EARTH_RADIUS_METERS. For points one degree of latitude
        /// apart on the same meridian, dLat is 0.017453 rad, a is 7.615e-5, and c is 0.017453,
        /// giving about 111,230 m before unit conversion.
        /// </summary>
        public double DistanceTo(double lat1, double lon1, double lat2, double lon2, DistanceUnits units)
        {
            var dLat = ToRadians(lat1 - lat2);
            var dLon = ToRadians(lon1 - lon2);
            var sinOfdLat = Math.Sin(dLat / 2);
            var sinOfdLon = Math.Sin(dLon / 2);
            var a = sinOfdLat * sinOfdLat +
                    Math.Cos(ToRadians(lat1)) * Math.Cos(ToRadians(lat2)) *
                    sinOfdLon * sinOfdLon;
            // Clamping to 1 keeps Asin from getting an argument just above 1 from rounding, which
            // would give NaN.
            var c = 2 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
            return DistanceConverter.FromMeters(EARTH_RADIUS_METERS * c, units);
        }

        private double ToRadians(double val)
        {
            // Degrees to radians: for example, 180 becomes π.
            return (Math.PI / 180) * val;
        }
    }
}
