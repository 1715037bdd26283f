/*
 * Declares a GPS listener that plugs into the event broker. Its three events are tagged as
 * publishers of the location-change, GPS-enabled and GPS-disabled topics. Its two handlers are
 * tagged as subscribers to the start-listening and stop-listening topics, with topic names taken
 * from GeolocationConst. A start request carries StartGpsEventArgs with a time interval and a
 * minimum distance.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Geolocation.Models;
using System;
using System.Threading.Tasks;

namespace GARVEVEX.Foundation.Geolocation.Interfaces
{
    public interface IGpsListener
    {
        #region Public Events

        [SimpleEventBroker.PublishesAttribute(GeolocationConst.LocationChangeEvent, typeof(System.EventHandler<LocationChangeEventArgs>))]
        event EventHandler<LocationChangeEventArgs> LocationChange;

        [SimpleEventBroker.PublishesAttribute(GeolocationConst.GpsEnabledEvent)]
        event EventHandler GpsEnabled;

        [SimpleEventBroker.PublishesAttribute(GeolocationConst.GpsDisabledEvent)]
        event EventHandler GpsDisabled;

        #endregion Public Events

        #region Public Methods

        [SimpleEventBroker.SubscribesToAttribute(GeolocationConst.StartGpsListeningEvent, typeof(System.EventHandler<StartGpsEventArgs>))]
        void OnStartListening(object sender, StartGpsEventArgs e);

        [SimpleEventBroker.SubscribesToAttribute(GeolocationConst.StopGpsListeningEvent)]
        void OnStopListening(object sender, EventArgs e);

        Task UpdatePosition();
        #endregion Public Methods

        #region Public Properties

        bool IsListening { get; }

        #endregion Public Properties
    }
}
