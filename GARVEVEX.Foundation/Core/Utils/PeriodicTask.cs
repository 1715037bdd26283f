using System;
using System.Threading;
using System.Threading.Tasks;

namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// Runs an action again and again, the period apart, until the token is cancelled; the action
    /// runs on the thread pool, as callers that block on their work (the message queue) or hand
    /// UI work to the main thread expect.
    /// </summary>
    public static class PeriodicTask
    {
        public static async Task Run(Action action, TimeSpan period, CancellationToken cancellationToken = default(CancellationToken))
        {
            await Run(() =>
            {
                action();
                return Task.CompletedTask;
            }, period, cancellationToken);
        }

        public static async Task Run(Func<Task> action, TimeSpan period, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                while (!cancellationToken.IsCancellationRequested)
                {
                    await Task.Delay(period, cancellationToken).ConfigureAwait(false);
                    if (!cancellationToken.IsCancellationRequested)
                        await action();
                }
            }
            catch (TaskCanceledException)
            {
            }
        }
    }
}
