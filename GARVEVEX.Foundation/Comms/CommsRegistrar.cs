/*
 * Static setup entry points: Initialize stores the URI scheme that BrowserRedirect builds its
 * paths from. RegiserServices registers BrowserRedirectService as the singleton
 * IBrowserRedirectService with the resolver.
 */
using GARVEVEX.Foundation.Comms.Helpers;
using GARVEVEX.Foundation.Comms.Interfaces;
using GARVEVEX.Foundation.Comms.Services;
using GARVEVEX.Foundation.Core.UnityExt;

namespace GARVEVEX.Foundation.Comms
{
    public class CommsRegistrar
    {
        public static void Initialize(string schemeName)
        {
            BrowserRedirect.SetSchemeName(schemeName);
        }

        public static void RegiserServices()
        {
            Resolver.RegisterSingleton<IBrowserRedirectService, BrowserRedirectService>();

        }
    }
}
