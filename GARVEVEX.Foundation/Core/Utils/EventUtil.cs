using System;
using GARVEVEX.Foundation.Core.Interfaces;

namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// Raises an event that may have no handlers; the delegate is read once, so a handler removed
    /// on another thread meanwhile does no harm.
    /// </summary>
    public class EventUtil : IEventUtil
    {
        public void PublishEvent(object sender, EventHandler evt)
        {
            evt?.Invoke(sender, EventArgs.Empty);
        }

        public void PublishEvent<TArgs>(object sender, EventHandler<TArgs> evt, TArgs args)
        {
            evt?.Invoke(sender, args);
        }
    }
}
