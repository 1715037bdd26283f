/*
 * Event data for a received route, with field data of any type, a rejection flag and the rejection
 * error text.
 */
using System;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Interfaces;

namespace Ralbebex.Mobile.Routing.Events
{
	public class RouteReceivedArgs : EventArgs
	{
	    public Route Route { get; set; }
	    public object FieldData { get; set; }
		public bool RouteRejected { get; set; }
		public string RouteRejectedErrorMessage { get; set; }
	}
}
