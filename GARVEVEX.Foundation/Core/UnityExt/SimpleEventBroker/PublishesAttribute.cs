using System;

namespace GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker
{
    /// <summary>
    /// Marks an event whose raises go to every [SubscribesTo] method of the same event name, on
    /// any object that the container built, built up or was given.
    /// </summary>
    [AttributeUsage(AttributeTargets.Event, AllowMultiple = true)]
    public class PublishesAttribute : Attribute
    {
        public PublishesAttribute(string eventName, Type handlerType = null)
        {
            EventName = eventName;
            HandlerType = handlerType ?? typeof(EventHandler);
        }

        public string EventName { get; }

        public Type HandlerType { get; }
    }
}
