/*
 * Captures the first GPS fix after listening starts. StartGpsListening publishes a start event
 * only when GPS is enabled in the configuration, then turns listening on and clears FirstPosition.
 * OnLocationChanged stores the first position it receives while listening, and in DVSC
 * configuration stops listening at once by publishing the stop event. FirstPosition is static, so
 * all instances share it and it keeps its value until the next start.
 */
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Dvir.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using GARVEVEX.Foundation.Geolocation.Models;
using System;
using Unity;

namespace Ralbebex.Mobile.Dvir.Services
{
    public class DvscLocationService: IDvscLocationService
    {
        IConfiguration Config => Resolver.Resolve<IConfiguration>();

        /// <summary>
        /// OnLocationChanged ignores location events while this is false.
        /// </summary>
        bool ListenForGPSEvents { get; set; } = false;

        [Dependency]
        public IUnityContainer Container
        {
            get; set;
        }

        public static IPositionEntity FirstPosition
        {
            get; set;
        }

        [Dependency]
        public IEventUtil EventUtil
        {
            get;set;
        }

        [Publishes("StartGpsListening", typeof(EventHandler<StartGpsEventArgs>))]
        public event EventHandler<StartGpsEventArgs> StartGpsListenerEvent;
        [Publishes("StopGpsListening")]
        public event EventHandler StopGpsListeningEvent;

        public void StartGpsListening()
        {
            if (Config.GpsEnabled)
            {
                StartGpsListenerEvent?.Invoke(this, new StartGpsEventArgs());
                ListenForGPSEvents = true;
                // Cleared on each start so that the next fix becomes the first position.
                FirstPosition = null;
            }
        }

        public void StopGPSListening()
        {
            EventUtil.PublishEvent(this, StopGpsListeningEvent);
            ListenForGPSEvents = false;
        }

        [SubscribesTo("LocationChange",typeof(EventHandler<LocationChangeEventArgs>))]
        public void OnLocationChanged(object sender, LocationChangeEventArgs e)
        {
            if (ListenForGPSEvents)
            {
                if (FirstPosition == null)
                {
                    FirstPosition = e.Position;
                }
                // In DVSC configuration one fix is enough; otherwise listening goes on, but later
                // fixes never overwrite FirstPosition.
                if (Config.IsDVSC)
                {
                    StopGPSListening();
                }
            }
        }

    }
}
