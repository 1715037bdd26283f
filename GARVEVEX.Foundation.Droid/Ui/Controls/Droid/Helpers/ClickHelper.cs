using System;
using System.Threading;
using Android.App;

namespace GARVEVEX.Foundation.Ui.Controls.Droid.Helpers
{
    public static class ClickHelper
    {
        /// <summary>
        /// Two clicks on the same id within this time make a double click.
        /// </summary>
        public const int DoubleClickMs = 300;

        private static string lastId;
        private static DateTime lastClick;
        private static int clickVersion;
        private static Timer pendingSingleClick;

        /// <summary>
        /// A touch that moved less than minDistance both ways is a click.
        /// </summary>
        public static bool IsClick(float startX, float endX, float startY, float endY, int minDistance)
        {
            return Math.Abs(startX - endX) < minDistance && Math.Abs(startY - endY) < minDistance;
        }

        /// <summary>
        /// Runs doubleClick when this is the second click on the same id in time, otherwise runs
        /// singleClick once the double-click time has passed with no second click (on the main
        /// thread).
        /// </summary>
        public static void CheckClick(Action singleClick, Action doubleClick, string id)
        {
            var now = DateTime.UtcNow;
            var version = Interlocked.Increment(ref clickVersion);
            if (id == lastId && (now - lastClick).TotalMilliseconds < DoubleClickMs)
            {
                lastId = null;
                doubleClick?.Invoke();
                return;
            }

            lastId = id;
            lastClick = now;
            pendingSingleClick?.Dispose();
            pendingSingleClick = new Timer(_ =>
            {
                if (version == clickVersion)
                    ActivityThread.Post(() => singleClick?.Invoke());
            }, null, DoubleClickMs, Timeout.Infinite);
        }
    }
}
