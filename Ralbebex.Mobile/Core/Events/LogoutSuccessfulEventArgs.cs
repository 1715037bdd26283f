/*
 * Logout data with the driver ID, which the constructor requires, and two flags that default to
 * false when omitted.
 */
using System;

namespace Ralbebex.Mobile.Core.Events
{
    public class LogoutSuccessfulEventArgs : EventArgs
    {
        public bool IsFromOutside { get; set; }

        public string DriverId { get; set; }

        public bool Offline { get; set; }

        public LogoutSuccessfulEventArgs(string driverId, bool isFromOutside = false, bool offline = false)
        {
            DriverId = driverId;
            IsFromOutside = isFromOutside;
            Offline = offline;
        }
    }
}
