/*
 * Runs a seconds counter on a one-second PeriodicTask. On each callback it adds the real elapsed
 * whole seconds to Ticks and calls OnTickUpdate, until Ticks exceeds MaxTime; then it calls OnDone
 * and cancels itself. Start cancels any earlier run and resets Ticks. Cancel swaps out the shared
 * token source, so later callbacks from the old run are stopped.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Routing.Helpers
{
    public class TickProgressTimer
    {
        public delegate void OnTickUpdateDelegate(int ticks, int maxTime);

        private CancellationTokenSource TokenSource;
        public int Ticks { get; set; }
        public int MaxTime { get; set; }
        public bool IsPaused { get; set; }
        public Action OnDone { get; set; }
        public OnTickUpdateDelegate OnTickUpdate { get; set; }
        public ILoggerService Logger { get; set; }

        public Task Start()
        {
            Cancel();
            // The local copy holds the token for this run, because the TokenSource field is
            // cleared by Cancel.
            var source = TokenSource = new CancellationTokenSource();
            var last = DateTime.Now;
            Ticks = 0;

            return PeriodicTask.Run(() =>
            {
                try
                {
                    // A paused callback takes one tick off and leaves last unchanged.
                    if (IsPaused)
                    {
                        Ticks--;
                        return;
                    }

                    // Elapsed whole seconds since the last counted callback, with at least one
                    // added per callback. For example, a callback 2.4 s late adds 2.
                    int delta = (int)Math.Floor((DateTime.Now - last).TotalSeconds);
                    last = DateTime.Now;
                    Ticks += delta > 0 ? delta : 1;
                    Logger.Debug("TickProgressTimer - Ticks[{0}] Interval[{1}]", Ticks, delta);

                    // The test is strictly greater than, so with MaxTime 10, OnDone fires on tick
                    // 11 and tick 10 still reports an update.
                    if (Ticks > MaxTime)
                    {
                        OnDone?.Invoke();
                        Cancel();
                    }
                    else
                    {
                        OnTickUpdate?.Invoke(Ticks, MaxTime);
                    }
                }
                catch (AggregateException aex)
                {
                    // Cancellation exceptions are expected when the timer stops and are not
                    // logged.
                    foreach (Exception ex in aex.InnerExceptions)
                    {
                        if (!(ex is TaskCanceledException))
                        {
                            Logger?.Error(ex, "TickProgressTimer exception");
                        }
                    }
                }
            }, new TimeSpan(0, 0, 1), source.Token);
        }

        public void Cancel()
        {
            // Interlocked.Exchange lets only one of several concurrent calls cancel and dispose a
            // given source.
            var source = Interlocked.Exchange(ref TokenSource, null);
            if (source != null)
            {
                if (!source.IsCancellationRequested)
                    source.Cancel();
                source.Dispose();
            }
        }
    }
}
