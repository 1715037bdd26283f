using System;

namespace Ralbebex.Mobile.Ui.Core.Utils
{
    public static class ActionUtil
    {
        public const double DefaultRepeatDelay = 2;

        /// <summary>
        /// When actions are repeated do not respond
        /// </summary>
        /// <returns><c>true</c>, if respond was caned, <c>false</c> otherwise.</returns>
        /// <param name="last">Last.</param>
        /// <param name="delay">Delay.</param>
        public static bool CanRespond(ref DateTime last, double delay = DefaultRepeatDelay)
        {
            // Uses local clock time, so a clock change can shorten or lengthen the wait.
            DateTime now = DateTime.Now;
            // Strictly later: with delay 2 and last at 10:00:00, a tap at exactly 10:00:02 is
            // still ignored.
            if (now > last.AddSeconds(delay))
            {
                // Only accepted taps move the window; ignored taps never extend it.
                last = now;
                return true;
            }

            return false;
        }
    }
}
