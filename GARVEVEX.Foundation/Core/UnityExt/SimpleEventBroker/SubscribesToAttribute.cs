using System;

namespace GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker
{
    /// <summary>
    /// Marks a method (object sender, TArgs e) that is called whenever a [Publishes] event of the
    /// same name is raised.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class SubscribesToAttribute : Attribute
    {
        public SubscribesToAttribute(string eventName, Type handlerType = null)
        {
            EventName = eventName;
            HandlerType = handlerType ?? typeof(EventHandler);
        }

        public string EventName { get; }

        public Type HandlerType { get; }
    }
}
