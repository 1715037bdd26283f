using System;
using System.Collections.Generic;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Events
{
    /// <summary>
    /// Result of an automatic status run: the stops, the status they move to, and the time applied.
    /// </summary>
    public class AutoStatusEndEventArgs : EventArgs
    {
        //This event is fired before the completion of the auto status state by a forced cancel or single stop status processing
        public bool Success { get; set; }
        public List<Stop> StopsToStatus { get; set; }
        public RoutingStatus ToStatus { get; set; }
        /// <summary>
        /// The time recorded for the status change.
        /// </summary>
        public DateTime StatusTime { get; set; }
    }
}
