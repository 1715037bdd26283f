using System;

namespace GARVEVEX.Foundation.Core.Interfaces
{
    public interface IEventUtil
    {
        void PublishEvent(object sender, EventHandler evt);
        void PublishEvent<TArgs>(object sender, EventHandler<TArgs> evt, TArgs args);
    }
}
