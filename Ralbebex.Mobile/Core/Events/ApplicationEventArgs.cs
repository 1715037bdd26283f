/*
 * Event data carrying an ApplicationStatus, which is given to the constructor and stays settable
 * afterwards.
 */
using System;
using Ralbebex.Mobile.Core.Enums;

namespace Ralbebex.Mobile.Core.Events
{
    public class ApplicationEventArgs : EventArgs
    {
        public ApplicationStatus Status { get; set; }

        public ApplicationEventArgs(ApplicationStatus status)
        {
            Status = status;
        }
    }
}
