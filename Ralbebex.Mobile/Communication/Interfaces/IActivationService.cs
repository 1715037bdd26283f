/*
 * Declares the device activation service. It publishes activation results, a stop-GPS request and
 * a reactivation start as named broker events, and subscribes to received comm messages and
 * application status. The Publishes and SubscribesTo attributes bind each member to an event name
 * string, so publisher and subscriber must use the same string.
 */
using System;

using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;

using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Core.Events;

namespace Ralbebex.Mobile.Communication.Interfaces
{
    public interface IActivationService
    {
        [Publishes("DeviceActivated", typeof(EventHandler<ActivationEventArgs>))]
        event EventHandler<ActivationEventArgs> DeviceActivatedEvent;

        [Publishes("DeviceActivationFailed", typeof(EventHandler<MessageFailEventArgs>))]
        event EventHandler<MessageFailEventArgs> DeviceActivationFailedEvent;

        /// <summary>
        /// Receives every exchange that ICommunicator publishes under CommMessageReceived.
        /// </summary>
        [SubscribesTo("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
        void OnMessage(object sender, MessageEventArgs e);

        [SubscribesTo("ApplicationStatus", typeof(EventHandler<ApplicationEventArgs>))]
        void OnApplicationStatus(object sender, ApplicationEventArgs e);

        [Publishes("StopGpsListening")]
        event EventHandler StopGpsEvent;

        [Publishes("StartReactivation")]
        event EventHandler SttartReactivationEvent;

        void PublishStartReactivationEvent();

        void ActivateDevice();
        /// <summary>
        /// skipDeviceName defaults to false when omitted.
        /// </summary>
        void ReactivateDevice(bool skipDeviceName = false);
        bool IsDeviceActivated();
        bool GetActivatedDetails();
        DateTime GetSplashTStampFromFile();
        DateTime GetFieldDataTStampFromFile();

        string GetActivationVersion();
        void UpdateActivationFileContent();
    }
}
