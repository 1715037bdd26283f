/*
 * Declares a service with SendPosition for handing over a position, and a ReportedLocationChange
 * event tagged as publisher of its own broker topic, distinct from the LocationChange topic of
 * IGpsListener. Its handlers subscribe to the same start and stop topics as the GPS listener, so
 * one request on either topic can reach both.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Geolocation.Models;
using System;

namespace GARVEVEX.Foundation.Geolocation.Interfaces
{
    public interface ILocationService
    {
        void SendPosition(IPositionEntity position);

        #region Public Events

        [SimpleEventBroker.PublishesAttribute(GeolocationConst.ReportedLocationChange, typeof(System.EventHandler<LocationChangeEventArgs>))]
        event EventHandler<LocationChangeEventArgs> ReportedLocationChange;

        #endregion Public Events

        #region Public Methods

        [SimpleEventBroker.SubscribesToAttribute(GeolocationConst.StopGpsListeningEvent)]
        void OnStopListening(object sender, EventArgs e);

        [SimpleEventBroker.SubscribesToAttribute(GeolocationConst.StartGpsListeningEvent, typeof(System.EventHandler<StartGpsEventArgs>))]
        void OnStartListening(object sender, StartGpsEventArgs e);

        #endregion Public Methods
    }
}
