/*
 * Tracks synchronisation through two settable flags, IsSynced and FinalizeSyncInProgress, and
 * reports results as SyncSuccessful or SyncUnsuccessful events. It listens on the
 * CommMessageReceived and DeviceActivated topics. It also publishes the same StartGpsListening and
 * StopGpsListening topics as the poll service interface, so GPS listeners can receive signals from
 * either source.
 */
using System;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Geolocation.Models;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Core.Events;

namespace Ralbebex.Mobile.Communication.Interfaces
{
    public interface ISyncService
    {
        bool IsSynced { get; set; }
        bool FinalizeSyncInProgress { get; set; }
        
        [Publishes("SyncSuccessful")]
        event EventHandler SyncSuccessfulEvent;
        
        [Publishes("SyncUnsuccessful", typeof(EventHandler<MessageFailEventArgs>))]
        event EventHandler<MessageFailEventArgs> SyncUnsuccessfulEvent;
        
        [Publishes("StartGpsListening", typeof(EventHandler<StartGpsEventArgs>))]
        event EventHandler<StartGpsEventArgs> StartGpsListenerEvent;
        
        [Publishes("StopGpsListening")]
        event EventHandler StopGpsListenerEvent;
        
        [SubscribesTo("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
        void OnMessage(object sender, MessageEventArgs e);

        [SubscribesTo("DeviceActivated", typeof(EventHandler<ActivationEventArgs>))]
        void OnDeviceActivated(object sender, ActivationEventArgs e);

        void BypassStartupSync();
        /// <summary>
        /// Takes a plain code string rather than a MessageFailEventArgs.
        /// </summary>
        void PublishSyncUnsuccessfulEvent(string code);
    }
}
