using System;

namespace Ralbebex.Mobile.Core.Events
{
    /// <summary>
    /// Carries the estimated length of a mandatory break, in milliseconds.
    /// </summary>
    public class BreakTimerEventArgs : EventArgs
    {
        public long EstimatedTimeInMs { get; set; }

        public BreakTimerEventArgs(long estimatedTimeInMs)
        {
            EstimatedTimeInMs = estimatedTimeInMs;
        }
    }
}
