/*
 * Carries the URI string sent on the BrowserRedirect event.
 */
namespace Ralbebex.Mobile.Communication.Events
{
	using System;

	public class BrowserRedirectEventArgs : EventArgs
	{
		public string UriString { get; set; }
	}
}
