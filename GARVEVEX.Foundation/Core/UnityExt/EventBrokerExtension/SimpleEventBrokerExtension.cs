using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Unity.Builder;
using Unity.Extension;
using Unity.Strategies;

namespace GARVEVEX.Foundation.Core.UnityExt.EventBrokerExtension
{
    /// <summary>
    /// Container extension that registers with the event broker every object the container
    /// builds, builds up or is given as an instance.
    /// </summary>
    public class SimpleEventBrokerExtension : UnityContainerExtension
    {
        public EventBroker Broker { get; } = new EventBroker();

        protected override void Initialize()
        {
            Context.Strategies.Add(new EventBrokerStrategy(Broker), UnityBuildStage.PostInitialization);
            Context.RegisteringInstance += (sender, e) => Broker.Register(e.Instance);
        }

        private class EventBrokerStrategy : BuilderStrategy
        {
            private readonly EventBroker _broker;

            public EventBrokerStrategy(EventBroker broker)
            {
                _broker = broker;
            }

            public override void PostBuildUp(ref BuilderContext context)
            {
                if (context.Existing != null)
                    _broker.Register(context.Existing);
            }
        }
    }
}
