/*
 * Event data pairing a stop with the routing status it changed to.
 */
using System;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Events
{
    public class StopStatusChangeEventArgs : EventArgs
    {
        public RoutingStatus Status { get; set; }
        public Stop Stop { get; set; }
    }
}
