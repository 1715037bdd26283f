using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker
{
    /// <summary>
    /// Joins [Publishes] events to [SubscribesTo] methods by event name, many to many. Objects
    /// are held until they are unregistered.
    /// </summary>
    public class EventBroker
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private readonly object _lock = new object();
        private readonly Dictionary<string, List<Subscription>> _subscriptions = new Dictionary<string, List<Subscription>>();
        private readonly Dictionary<object, List<Publication>> _registered = new Dictionary<object, List<Publication>>(ReferenceEqualityComparer.Instance);
        private static readonly ConcurrentDictionary<Type, BrokerMembers> MembersByType = new ConcurrentDictionary<Type, BrokerMembers>();

        /// <summary>
        /// Hooks the object's published events and subscribing methods; an object already
        /// registered is left as it is.
        /// </summary>
        public void Register(object obj)
        {
            var members = MembersByType.GetOrAdd(obj.GetType(), FindMembers);
            if (members.Events.Count == 0 && members.Methods.Count == 0)
                return;

            lock (_lock)
            {
                if (_registered.ContainsKey(obj))
                    return;

                var publications = new List<Publication>();
                foreach (var (evt, name) in members.Events)
                {
                    var forwarder = CreateForwarder(evt.EventHandlerType, name);
                    evt.AddEventHandler(obj, forwarder);
                    publications.Add(new Publication(evt, forwarder));
                }
                _registered.Add(obj, publications);

                foreach (var (method, name) in members.Methods)
                {
                    if (!_subscriptions.TryGetValue(name, out var list))
                        _subscriptions[name] = list = new List<Subscription>();
                    list.Add(new Subscription(obj, method));
                }
            }
        }

        /// <summary>
        /// Unhooks the object's events and drops its subscriptions.
        /// </summary>
        public void Unregister(object obj)
        {
            lock (_lock)
            {
                if (!_registered.Remove(obj, out var publications))
                    return;

                foreach (var publication in publications)
                    publication.Event.RemoveEventHandler(obj, publication.Forwarder);

                foreach (var list in _subscriptions.Values)
                    list.RemoveAll(s => ReferenceEquals(s.Subscriber, obj));
            }
        }

        /// <summary>
        /// Drops every subscription whose subscriber's type name starts with one of the prefixes.
        /// </summary>
        public void Unsubscribe(List<UnsubscribeInfo> unsubscribeInfos)
        {
            lock (_lock)
            {
                foreach (var list in _subscriptions.Values)
                    list.RemoveAll(s => unsubscribeInfos.Any(u => s.Subscriber.GetType().FullName.StartsWith(u.SubscriberNamePrefix, StringComparison.Ordinal)));
            }
        }

        /// <summary>
        /// Calls every subscriber of the event on the caller's thread.
        /// </summary>
        public void Fire(string eventName, object sender, object args)
        {
            Subscription[] subscribers;
            lock (_lock)
            {
                if (!_subscriptions.TryGetValue(eventName, out var list))
                    return;
                subscribers = list.ToArray();
            }

            foreach (var subscription in subscribers)
            {
                try
                {
                    subscription.Method.Invoke(subscription.Subscriber, new[] { sender, args });
                }
                catch (TargetInvocationException ex) when (ex.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                }
            }
        }

        /// <summary>
        /// A handler of the event's own delegate type that passes (sender, args) to Fire.
        /// </summary>
        private Delegate CreateForwarder(Type handlerType, string eventName)
        {
            var parameters = handlerType.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            var call = Expression.Call(Expression.Constant(this), nameof(Fire), null,
                Expression.Constant(eventName),
                Expression.Convert(parameters[0], typeof(object)),
                Expression.Convert(parameters[1], typeof(object)));
            return Expression.Lambda(handlerType, call, parameters).Compile();
        }

        /// <summary>
        /// The attributed members of a type, with those declared on its interfaces mapped to the
        /// implementing members.
        /// </summary>
        private static BrokerMembers FindMembers(Type type)
        {
            var members = new BrokerMembers();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var evt in t.GetEvents(Members | BindingFlags.DeclaredOnly))
                    foreach (var attr in evt.GetCustomAttributes<PublishesAttribute>())
                        members.Events.Add((evt, attr.EventName));

                foreach (var method in t.GetMethods(Members | BindingFlags.DeclaredOnly))
                    foreach (var attr in method.GetCustomAttributes<SubscribesToAttribute>())
                        members.Methods.Add((method, attr.EventName));
            }

            foreach (var iface in type.GetInterfaces())
            {
                var map = type.GetInterfaceMap(iface);
                for (var i = 0; i < map.InterfaceMethods.Length; i++)
                {
                    foreach (var attr in map.InterfaceMethods[i].GetCustomAttributes<SubscribesToAttribute>())
                        members.Methods.Add((map.TargetMethods[i], attr.EventName));
                }

                foreach (var ifaceEvent in iface.GetEvents())
                {
                    var add = map.TargetMethods[Array.IndexOf(map.InterfaceMethods, ifaceEvent.GetAddMethod())];
                    var evt = EventsOf(type).First(e => e.GetAddMethod(true)?.MethodHandle == add.MethodHandle);
                    foreach (var attr in ifaceEvent.GetCustomAttributes<PublishesAttribute>())
                        members.Events.Add((evt, attr.EventName));
                }
            }

            members.Events = members.Events.Distinct().ToList();
            members.Methods = members.Methods.Distinct().ToList();
            return members;
        }

        private static IEnumerable<EventInfo> EventsOf(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
                foreach (var evt in t.GetEvents(Members | BindingFlags.DeclaredOnly))
                    yield return evt;
        }

        private class BrokerMembers
        {
            public List<(EventInfo, string)> Events = new List<(EventInfo, string)>();
            public List<(MethodInfo, string)> Methods = new List<(MethodInfo, string)>();
        }

        private class Publication
        {
            public Publication(EventInfo evt, Delegate forwarder)
            {
                Event = evt;
                Forwarder = forwarder;
            }

            public EventInfo Event { get; }
            public Delegate Forwarder { get; }
        }

        private class Subscription
        {
            public Subscription(object subscriber, MethodInfo method)
            {
                Subscriber = subscriber;
                Method = method;
            }

            public object Subscriber { get; }
            public MethodInfo Method { get; }
        }
    }
}
