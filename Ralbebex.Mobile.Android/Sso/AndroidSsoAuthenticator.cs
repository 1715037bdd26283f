/*
 * Starts single sign-on by opening the authorize URL in the auth library's login presenter, with
 * the app's custom-scheme path as the redirect target. The result therefore arrives later as a
 * deep link rather than from this call.
 */
using System;
using Ralbebex.Mobile.Communication.Util;
using Ralbebex.Mobile.Communication.Sso;
using Xamarin.Auth;
using Xamarin.Auth.Presenters;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Communication;
using Ralbebex.Mobile.Communication.Interfaces;

namespace Ralbebex.Mobile.Android.Sso
{

    public class AndroidSsoAuthenticator : ISsoAuthenticator
    {
        public void Authorize(string authorizeUrl)
        {
            var deviceId = Resolver.Resolve<IConfiguration>().DeviceInfo.DeviceId;
            // Both URLs are parsed before the try block, so a malformed authorize URL or redirect
            // path throws to the caller instead of being logged.
            var initialUrl = new Uri(authorizeUrl);
            var redirectUrl = new Uri(GARVEVEX.Foundation.Comms.Helpers.BrowserRedirect.SchemeDataPath);

            SsoLogger.Debug($"authenticator authorizeUrl: {authorizeUrl}");
            SsoLogger.Debug($"authenticator redirectUrl:  {GARVEVEX.Foundation.Comms.Helpers.BrowserRedirect.SchemeDataPath}");

            try
            {
                var authenticator = new SsoWebRedirectAuthenticator(initialUrl, redirectUrl);
                var presenter = new OAuthLoginPresenter();
                presenter.Login(authenticator);
            }
            catch (Exception ex)
            {
                SsoLogger.Error(ex, "SsoAuthenticator error: " + ex.Message);
            }
        }

        public class SsoWebRedirectAuthenticator : WebRedirectAuthenticator
        {
            public SsoWebRedirectAuthenticator (Uri initialUrl, Uri redirectUrl) : base(initialUrl, redirectUrl)
            {
                // Native UI mode and cookie clearing are set here so every login started by
                // Authorize uses them and carries no earlier session cookies.
                is_using_native_ui = true;
                ClearCookiesBeforeLogin = true;
            }
        }
    }
}
