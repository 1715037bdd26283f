/*
 * Drives polling and route requests. It starts and stops polling; requests, updates, restores and
 * abandons a route; sends read and receive acknowledgements; and saves and returns the last logged
 * driver and center key. Its three events are tagged with broker topic names, so GPS start and
 * stop signals and route request timeouts reach listeners by topic rather than through direct
 * references.
 */
using System;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Geolocation.Models;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Core.Interfaces.Models;

namespace Ralbebex.Mobile.Communication.Interfaces
{
    public interface IPollService
    {
        [Publishes("StartGpsListening", typeof(EventHandler<StartGpsEventArgs>))]
        event EventHandler<StartGpsEventArgs> StartGpsListenerEvent;
        [Publishes("StopGpsListening")]
        event EventHandler StopGpsListeningEvent;
        [Publishes("RouteRequestTimeOut", typeof(EventHandler<RouteRequestTimeOutArgs>))]
        event EventHandler<RouteRequestTimeOutArgs> RouteRequestTimeOutEvent;
        Task RequestRoute();
        void RequestRouteUpdate();
        void RestoreRoute();
        void AbandonRoute();
        void SendDriverReadAckMessage();
        void SendDeviceReceiveTextMessageAckMessage(string wGlnGuid, string key);
        void SendDriverReadTextMessageAckMessage(string wGlnGuid, string key);
        void SaveDriverInfo(IDeviceInfo deviceInfo);
        string GetLastLoggedDriverId();
        string GetLastLoggedDriverName();

        string GetLastCenterKey();

        bool AdminSyncRequired { get; }

        int StartDepot2020PollIntervalSecs { get; }

        void StartPolling();

        /// <summary>
        /// Returns a bool, unlike StartPolling, so callers can tell the outcome of the stop.
        /// </summary>
        bool StopPolling();
    }
}
