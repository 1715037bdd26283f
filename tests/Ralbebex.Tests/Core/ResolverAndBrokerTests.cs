using System;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.EventBrokerExtension;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using Unity;
using Xunit;

namespace Ralbebex.Tests.Core
{
    public interface IPinger
    {
        [Publishes("Ping", typeof(EventHandler<string>))]
        event EventHandler<string> Pinged;
        void Ping(string text);
    }

    public class Pinger : IPinger
    {
        public event EventHandler<string> Pinged;
        public void Ping(string text) => new EventUtil().PublishEvent(this, Pinged, text);
    }

    public class PingListener
    {
        public List<string> Heard { get; } = new List<string>();

        [SubscribesTo("Ping", typeof(EventHandler<string>))]
        protected void OnPing(object sender, string text) => Heard.Add(text);
    }

    public class BuiltPingListener : PingListener { }

    public interface IChannel { }
    public class WGlnChannel : IChannel { }
    public class DemoChannel : IChannel { }

    [Collection("Resolver")]
    public class ResolverAndBrokerTests
    {
        [Fact]
        public void PublishedEventReachesSubscribersUntilTheyAreRemoved()
        {
            var container = CoreTestContainer.Create();
            Resolver.RegisterSingleton<IPinger, Pinger>();
            var registered = new PingListener();
            Resolver.RegisterSingleton(registered);
            var built = Resolver.Resolve<BuiltPingListener>();

            Resolver.Resolve<IPinger>().Ping("one");
            Resolver.RemoveDependencies(registered);
            Resolver.Resolve<IPinger>().Ping("two");
            container.Configure<SimpleEventBrokerExtension>().Broker.Unsubscribe(new List<UnsubscribeInfo> { new UnsubscribeInfo { SubscriberNamePrefix = "Ralbebex.Tests" } });
            Resolver.Resolve<IPinger>().Ping("three");

            Assert.Equal(new[] { "one" }, registered.Heard);
            Assert.Equal(new[] { "one", "two" }, built.Heard);
        }

        [Fact]
        public void NamedRegistrationsResolveByNameAndUnknownGivesNull()
        {
            var container = CoreTestContainer.Create();
            Resolver.RegisterSingleton<IChannel, WGlnChannel>("WGlnChannel");
            Resolver.RegisterSingletonByName<IChannel, DemoChannel>();
            Resolver.RegisterType<IChannel, DemoChannel>("TEXT");

            Assert.IsType<WGlnChannel>(Resolver.Resolve<IChannel>("WGlnChannel"));
            Assert.Same(Resolver.Resolve<IChannel>("DemoChannel"), Resolver.Resolve<IChannel>("DemoChannel"));
            Assert.NotSame(Resolver.Resolve<IChannel>("TEXT"), Resolver.Resolve<IChannel>("TEXT"));
            Assert.Equal(3, container.ResolveAll<IChannel>().Count());
            Assert.Null(Resolver.Resolve<IChannel>());
            Assert.Null(Resolver.Resolve<IChannel>("COMBO"));
            Assert.Null(Resolver.Resolve<ILoggerService>());
            Assert.NotNull(Resolver.Resolve<PingListener>());
        }
    }
}
