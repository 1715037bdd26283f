using System;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt.EventBrokerExtension;
using Unity;

namespace GARVEVEX.Foundation.Core.Services
{
    /// <summary>
    /// Fires events through the broker of the container's SimpleEventBrokerExtension.
    /// </summary>
    public class EventBrokerService : IEventBrokerService
    {
        [Dependency]
        public IUnityContainer Container { get; set; }

        public void PublishEvent(object sender, string eventName, EventArgs args = null)
        {
            Container.Configure<SimpleEventBrokerExtension>().Broker.Fire(eventName, sender, args ?? EventArgs.Empty);
        }
    }
}
