/*
 * Event data for route verification: the wireless response code, with the missing routes held in
 * one string.
 */
using System;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Routing.Events
{
	public class RouteVerifyArgs : EventArgs
	{
		public WirelessResponseCodes ResponseCode { get; set; }
		public string MissingRoutes { get; set; }
	}
}
