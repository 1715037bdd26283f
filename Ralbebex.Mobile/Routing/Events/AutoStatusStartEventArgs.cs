using System;
using System.Collections.Generic;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Events
{
	/// <summary>
	/// Published when automatic status processing begins for the listed stops.
	/// </summary>
	public class AutoStatusStartEventArgs : EventArgs
	{
        // This is the full stop list minus the next arrive, so it contains depos, 
        // the status will at this point already be Arrived for arrive and Enroute for enroute, 
        // it is not possible to use midtrip enroute to initiate an enroute to arrive

        public List<Stop> StopsToStatus { get; set; }

    }
}
