using System;
using System.Threading;
using System.Threading.Tasks;

namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// Runs an action again and again, the period apart, until the token is cancelled.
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
                    await Task.Delay(period, cancellationToken);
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
