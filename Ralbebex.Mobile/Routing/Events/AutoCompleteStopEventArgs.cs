/*
 * Event data carrying the list of stops that automatic completion should complete.
 */
using System;
using System.Collections.Generic;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Events
{
    public class AutoCompleteStopEventArgs : EventArgs
    {
        public List<Stop> StopsToComplete { get; set; }
    }
}
