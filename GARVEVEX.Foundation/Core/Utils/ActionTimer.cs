using System;
using System.Threading;
using System.Threading.Tasks;

namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// Runs an action once after a delay; starting it again or cancelling drops the pending run.
    /// </summary>
    public class ActionTimer
    {
        private readonly int _delayMilliseconds;
        private CancellationTokenSource _pending;

        public ActionTimer(int delayMilliseconds)
        {
            _delayMilliseconds = delayMilliseconds;
        }

        public void OneShot(Action action)
        {
            Cancel();
            var pending = _pending = new CancellationTokenSource();
            Task.Delay(_delayMilliseconds, pending.Token).ContinueWith(t => action(), pending.Token, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.Default);
        }

        public void Cancel()
        {
            _pending?.Cancel();
            _pending = null;
        }
    }
}
