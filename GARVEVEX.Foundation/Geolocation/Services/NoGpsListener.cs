/*
 * A do-nothing IGpsListener. It carries the same broker attributes as the interface, so it can be
 * wired like any other listener. Starting and stopping change nothing, IsListening stays false,
 * and UpdatePosition completes at once without reading a position.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using GARVEVEX.Foundation.Geolocation.Models;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace GARVEVEX.Foundation.Geolocation.Services
{
    public class NoGpsListener : IGpsListener
    {
        #region Public Properties

        /// <summary>
        /// Fixed at false, so a caller checking it sees a listener that is not running, even right
        /// after a start request.
        /// </summary>
        public bool IsListening => false;

        #endregion Public Properties

        #region Public Events

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [SimpleEventBroker.PublishesAttribute(GeolocationConst.LocationChangeEvent, typeof(System.EventHandler<LocationChangeEventArgs>))]
        public event EventHandler<LocationChangeEventArgs> LocationChange;

        [SimpleEventBroker.PublishesAttribute(GeolocationConst.GpsEnabledEvent)]
        public event EventHandler GpsEnabled;

        [SimpleEventBroker.PublishesAttribute(GeolocationConst.GpsDisabledEvent)]
        public event EventHandler GpsDisabled;

        #endregion Public Events

        #region Public Methods

        /// <summary>
        /// Empty: a start request is accepted and ignored, and no state changes.
        /// </summary>
        [SimpleEventBroker.SubscribesToAttribute(GeolocationConst.StartGpsListeningEvent, typeof(System.EventHandler<StartGpsEventArgs>))]
        public void OnStartListening(object sender, StartGpsEventArgs e)
        {
        }

        [SimpleEventBroker.SubscribesToAttribute(GeolocationConst.StopGpsListeningEvent)]
        public void OnStopListening(object sender, EventArgs e)
        {
        }

        public Task UpdatePosition()
        {
            // Task.Delay(0) returns an already completed task, so awaiting callers continue
            // immediately.
            return Task.Delay(0);
        }

        #endregion Public Methods
    }
}
