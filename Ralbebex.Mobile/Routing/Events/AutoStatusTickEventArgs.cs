/*
 * Tick progress data for automatic status changes: the stops involved, a display message, and
 * flags for a depot status and for changed stops.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Events
{
    public class AutoStatusTickEventArgs : TickEventArgs
    {
        public List<Stop> StopsToStatus { get; set; }
        public string Message { get; set; }
        public bool IsDepotStatus { get; set; }
        public bool StopsChanged { get; set; }
    }
}
