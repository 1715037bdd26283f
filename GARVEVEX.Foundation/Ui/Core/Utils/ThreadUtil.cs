using System;
using System.Threading;
using Xamarin.Forms;

namespace GARVEVEX.Foundation.Ui.Core.Utils
{
    public static class ThreadUtil
    {
        private static int mainThreadId = -1;

        /// <summary>Called on the main thread at start, to know it later.</summary>
        public static void Initialize()
        {
            mainThreadId = Thread.CurrentThread.ManagedThreadId;
        }

        public static bool IsOnMainThread => Thread.CurrentThread.ManagedThreadId == mainThreadId;

        /// <summary>Runs the action at once on the main thread, else posts it there (callers such as
        /// the busy indicator wait for it from the main thread).</summary>
        public static void BeginInvokeOnMainThread(Action action)
        {
            if (IsOnMainThread)
                action();
            else
                Device.BeginInvokeOnMainThread(action);
        }

        /// <summary>
        /// A pair of actions for handing work to another thread: the second waits until the first
        /// has been called.
        /// </summary>
        public static Tuple<Action, Action> CreateWaitingActions()
        {
            var done = new ManualResetEventSlim();
            return Tuple.Create<Action, Action>(done.Set, done.Wait);
        }
    }

    public static class Timer
    {
        /// <summary>Runs the action once on the main thread after the given milliseconds.</summary>
        public static void OneShot(int milliseconds, Action action)
        {
            Device.StartTimer(TimeSpan.FromMilliseconds(milliseconds), () =>
            {
                action();
                return false;
            });
        }
    }
}
