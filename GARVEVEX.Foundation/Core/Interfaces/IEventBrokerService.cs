using System;

namespace GARVEVEX.Foundation.Core.Interfaces
{
    /// <summary>
    /// Publishes a broker event by its name to every [SubscribesTo] handler of it.
    /// </summary>
    public interface IEventBrokerService
    {
        void PublishEvent(object sender, string eventName, EventArgs args = null);
    }
}
