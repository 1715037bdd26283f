using System;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Services;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Util;
using Unity;
using Xunit;

namespace Ralbebex.Tests.Core
{
    [Collection("Resolver")]
    public class BreakTimerTests
    {
        class Dashboard
        {
            public long Started = -1;
            public int Stopped;

            [SubscribesTo("MandatoryBreakStart", typeof(EventHandler<BreakTimerEventArgs>))]
            public void OnStart(object sender, BreakTimerEventArgs e) => Started = e.EstimatedTimeInMs;

            [SubscribesTo("MandatoryBreakStop")]
            public void OnStop(object sender, EventArgs e) => Stopped++;
        }

        [Fact]
        public void ABreakOutlivesARestartInWholeSecondsUntilCancelled()
        {
            var container = CoreTestContainer.Create(CoreTestContainer.NewFolder());
            Resolver.RegisterSingleton<IKeyValueStoreService, KeyValueStoreService>();
            var dashboard = container.BuildUp(new Dashboard());

            Assert.True(container.BuildUp(new MandatoryBreakTimer()).StartTimer(90000));
            Assert.Equal(90000, dashboard.Started);

            var restarted = container.BuildUp(new MandatoryBreakTimer());
            Assert.True(restarted.Resume());
            Assert.InRange(dashboard.Started, 85000, 89000);
            Assert.Equal(0, dashboard.Started % 1000);

            restarted.CancelTimer();
            Assert.Equal(1, dashboard.Stopped);
            Assert.False(container.BuildUp(new MandatoryBreakTimer()).Resume());
        }
    }
}
