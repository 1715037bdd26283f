/*
 * Publishes redirect URIs through BrowserRedirectEvent. The Publishes attribute links that event
 * to the DSGF-BrowserRedirect broker name.
 */
using System;
using GARVEVEX.Foundation.Comms.Events;
using GARVEVEX.Foundation.Comms.Interfaces;
using GARVEVEX.Foundation.Comms.Utils;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;

namespace GARVEVEX.Foundation.Comms.Services
{
    public class BrowserRedirectService : IBrowserRedirectService
    {
        [Publishes("DSGF-BrowserRedirect", typeof(EventHandler<BrowserRedirectEventArgs>))]
        public event EventHandler<BrowserRedirectEventArgs> BrowserRedirectEvent;
        
        public void PublishUri (string uriString)
        {
            try
            {
                CommsLogger.Debug($"SSO -- uri: {uriString}");
                // Handlers run synchronously, and with no subscribers nothing happens. A handler
                // exception is logged and not rethrown, and the handlers after it in the
                // invocation list do not run.
                BrowserRedirectEvent?.Invoke(this, new BrowserRedirectEventArgs() {UriString = uriString});
            }
            catch (Exception e)
            {
                CommsLogger.Error(e, $"BrowserRedirect -- exception publishing uri: {uriString}");
            }
        }
    }
}
