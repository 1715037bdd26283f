/*
 * Contract for the location-driven service that automates stop status. Through event broker
 * attributes it subscribes to location changes and route updates. It publishes topics for auto
 * status start, tick and end, stop auto-completion, final depot auto-completion and multi-geofence
 * arrivals. Its methods cancel or pause these actions, start final depot completion, and measure a
 * position against a stop by distance, range and geofence.
 */
using System;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using GARVEVEX.Foundation.Core.Enums;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using GARVEVEX.Foundation.Geolocation.Models;
using Ralbebex.Mobile.Routing.Events;

namespace Ralbebex.Mobile.Routing.Interfaces
{
	public interface IGeosenseService
	{
        [SubscribesTo("LocationChange", typeof(EventHandler<LocationChangeEventArgs>))]
        void OnLocationChange( object sender, LocationChangeEventArgs e );
        [SubscribesTo("RouteUpdated")]
        void OnRouteUpdate(object sender, EventArgs e);

        [Publishes("AutoStatusStart", typeof(EventHandler<AutoStatusStartEventArgs>))]
        event EventHandler<AutoStatusStartEventArgs> AutoStatusStartEvent;

        /// <summary>
        /// Declared as a plain EventHandler, so the start topic carries no event data beyond
        /// EventArgs.
        /// </summary>
        [Publishes("AutoCompleteFinalDepoStart")]
        event EventHandler AutoCompleteFinalDepoStartEvent;

        [Publishes("AutoCompleteFinalDepoEnd", typeof(EventHandler<AutoCompleteFinalDepotEndEventArgs>))]
        event EventHandler<AutoCompleteFinalDepotEndEventArgs> AutoCompleteFinalDepoEndEvent;

        [Publishes("AutoCompleteFinalDepoTick", typeof(EventHandler<AutoCompleteFinalDepotTickEventArgs>))]
        event EventHandler<AutoCompleteFinalDepotTickEventArgs> AutoCompleteFinalDepoTickEvent;

        /// <summary>
        /// Published under the topic AutoArriveEnd, not AutoStatusEnd, so subscribers must use that
        /// name.
        /// </summary>
        [Publishes("AutoArriveEnd", typeof(EventHandler<AutoStatusEndEventArgs>))]
        event EventHandler<AutoStatusEndEventArgs> AutoStatusEndEvent;

        [Publishes("AutoCompleteStop", typeof(EventHandler<AutoCompleteStopEventArgs>))]
        event EventHandler<AutoCompleteStopEventArgs> AutoCompleteStopEvent;

        [Publishes("AutoStatusTick", typeof(EventHandler<AutoStatusTickEventArgs>))]
        event EventHandler<AutoStatusTickEventArgs> AutoStatusTickEvent;

        [Publishes("AutoArriveMultiGeofence")]
        event EventHandler<AutoCompleteStopEventArgs> AutoArriveMultiGeofenceEvent;

        /// <summary>
        /// singleStop is false when the argument is left out.
        /// </summary>
        void CancelAutoArrive(Stop statusedStop, bool singleStop = false);
        void CancelAutoEnroute(Stop statusedStop);
        void CancelAutoCompleteFinalDepot();
        void AllowAutoEnroutePendingStops();
        void PauseProgressTimer(bool pause);
        void StartFinalDepotAutoComplete(Stop finalDepo);
        bool IsOutOfRange(Stop stop, IPositionEntity position );
        void UpdateLocation(Stop stop, IPositionEntity position );
        double DistanceTo(Stop stop, IPositionEntity position, DistanceUnits unit);
        /// <summary>
        /// This overload takes nullable coordinates for both points instead of a stop and a
        /// position.
        /// </summary>
        double DistanceTo(double? lat1, double? lon1, double? lat2, double? lon2, DistanceUnits unit);
        bool IsInsideGeofence(Stop stop, IPositionEntity position );
        bool IsStopToBeArrivedOrEnroutedAt(Stop possibleStop);

        void SafeAutoArrive(IRoute route);
    }
}
