/*
 * Declares a service that announces URIs through the BrowserRedirect broker event. Its
 * BrowserRedirectEventArgs carry the URI string.
 */
using System;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Communication.Events;

namespace Ralbebex.Mobile.Communication.Interfaces
{
	public interface IBrowserRedirectService
	{
		[Publishes("BrowserRedirect", typeof(EventHandler<BrowserRedirectEventArgs>))]
		event EventHandler<BrowserRedirectEventArgs> BrowserRedirectEvent;

		void PublishUri(string uriString);
	}
}
