using System;
using System.Threading;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Core.Constants;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Core.Interfaces;

namespace Ralbebex.Mobile.Core.Util
{
    /// <summary>
    /// Runs the driver's mandatory break: its end time is kept in the key-value store, so Resume
    /// picks a break up again after the app restarts. Start and end are published as
    /// "MandatoryBreakStart" (with the remaining time) and "MandatoryBreakStop".
    /// </summary>
    public class MandatoryBreakTimer : IBreakTimer
    {
        private const string BREAK_END_KEY = "MandatoryBreakEndTicks";

        private CancellationTokenSource running;

        [Publishes(GlobalEventNames.MandatoryBreakStartEvent, typeof(EventHandler<BreakTimerEventArgs>))]
        public event EventHandler<BreakTimerEventArgs> MandatoryBreakStart;

        [Publishes(GlobalEventNames.MandatoryBreakStopEvent)]
        public event EventHandler MandatoryBreakStop;

        private static IKeyValueStoreService Store => Resolver.Resolve<IKeyValueStoreService>();

        public bool StartTimer(long durationInMs)
        {
            if (durationInMs <= 0)
            {
                return false;
            }
            Store.SaveString(BREAK_END_KEY, DateTime.UtcNow.AddMilliseconds(durationInMs).Ticks.ToString());
            Run(durationInMs);
            return true;
        }

        /// <summary>
        /// False when no break was running; a break whose time ran out while the app was stopped
        /// just ends.
        /// </summary>
        public bool Resume()
        {
            if (running != null || !long.TryParse(Store.GetString(BREAK_END_KEY), out long endTicks))
            {
                return false;
            }
            // Whole seconds, as the dashboard counts the break down a second at a time.
            long remaining = (endTicks - DateTime.UtcNow.Ticks) / TimeSpan.TicksPerSecond * 1000;
            if (remaining <= 0)
            {
                CancelTimer();
                return false;
            }
            Run(remaining);
            return true;
        }

        public void CancelTimer()
        {
            bool wasOn = running != null || Store.GetString(BREAK_END_KEY) != null;
            running?.Cancel();
            running = null;
            Store.SaveString(BREAK_END_KEY, null);
            if (wasOn)
            {
                MandatoryBreakStop?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Run(long durationInMs)
        {
            running?.Cancel();
            var timer = running = new CancellationTokenSource();
            MandatoryBreakStart?.Invoke(this, new BreakTimerEventArgs(durationInMs));
            Task.Delay(TimeSpan.FromMilliseconds(durationInMs), timer.Token).ContinueWith(t =>
            {
                if (!t.IsCanceled)
                {
                    CancelTimer();
                }
            });
        }
    }
}
