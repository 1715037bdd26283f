/*
 * Forwards a URI string, logged as part of an SSO flow, to subscribers of the "BrowserRedirect"
 * event.
 */
using System;
using Unity;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Communication.Messages;
using GARVEVEX.Foundation.Core.Xml;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Events;
using System.Diagnostics;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Communication.Services
{
    public class BrowserRedirectService : IBrowserRedirectService
    {
        /// <summary>
        /// Resolved from Resolver on every access instead of being injected like the other
        /// services.
        /// </summary>
        private ILoggerService Logger => Resolver.Resolve<ILoggerService>();

        [Publishes("BrowserRedirect", typeof(EventHandler<BrowserRedirectEventArgs>))]
        public event EventHandler<BrowserRedirectEventArgs> BrowserRedirectEvent;

        /// <summary>
        /// Handlers run synchronously inside the try, so an exception from any of them is logged
        /// here and never reaches the caller. With no subscribers the call does nothing beyond the
        /// debug log.
        /// </summary>
        public void PublishUri(string uriString)
        {
            try
            {
                Logger.Debug("SSO -- uri: " + uriString);
                BrowserRedirectEvent?.Invoke(this, new BrowserRedirectEventArgs
                {
                    UriString = uriString,
                });
            }
            catch (Exception e)
            {
                Logger.Error(e, "BrowserRedirect -- exception publishing uri: " + uriString);
            }
        }
    }
}
