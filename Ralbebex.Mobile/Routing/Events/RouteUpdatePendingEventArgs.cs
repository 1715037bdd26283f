/*
 * Event data saying whether a pending route update should be applied at the depot.
 */
using System;

namespace Ralbebex.Mobile.Routing.Events
{
	public class RouteUpdatePendingEventArgs : EventArgs
	{
		public bool ApplyUpdateOnDepot { get; set; }
	}
}
