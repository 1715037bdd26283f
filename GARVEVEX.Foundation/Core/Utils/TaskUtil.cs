using System;
using System.Threading.Tasks;

namespace GARVEVEX.Foundation.Core.Utils
{
    public static class TaskUtil
    {
        public static Task<bool> CompletedTaskReturnTrue => Task.FromResult(true);

        public static Task<bool> CompletedTaskReturnFalse => Task.FromResult(false);

        /// <summary>
        /// Waits for the task at most the given time; when the time runs out first, onTimeout
        /// runs and the task is left to itself.
        /// </summary>
        public static async Task TimeoutAfter(Task task, int timeoutMilliseconds, Action onTimeout)
        {
            if (await Task.WhenAny(task, Task.Delay(timeoutMilliseconds)) == task)
                await task;
            else
                onTimeout?.Invoke();
        }

        /// <summary>
        /// The task runs on and nothing waits for it; a fault it ends with is observed, so it is
        /// not raised again as unobserved.
        /// </summary>
        public static void RunAndForget(this Task task)
        {
            task.ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
