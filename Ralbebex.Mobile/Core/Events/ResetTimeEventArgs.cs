/*
 * Event data carrying the date to reset to, passed to the constructor.
 */
using System;

namespace Ralbebex.Mobile.Core.Events
{
    public class ResetTimeEventArgs : EventArgs
    {
        public DateTime CorrectDate { get; set; }

        public ResetTimeEventArgs(DateTime correctDate)
        {
            CorrectDate = correctDate;
        }
    }
}
