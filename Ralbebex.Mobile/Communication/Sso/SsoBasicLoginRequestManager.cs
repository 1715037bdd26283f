/*
 * Logs a driver in with basic authentication and turns the response into a user profile.
 * SendRequest stores the event args first, because the GetUrl and AddGlnHeader overrides read the
 * URL, driver id and password from them while SendGlnRequest runs.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Ralbebex.Mobile.Communication.Helpers;
using Ralbebex.Mobile.Core.Events;

namespace Ralbebex.Mobile.Communication.Sso
{
    public class SsoBasicLoginRequestManager : SsoServiceRequestManager
    {
        protected SsoPasswordEventArgs Args { get; set; }

        public SsoBasicLoginRequestManager(HttpClientManager httpClientManager)
        {
            HttpClientManager = httpClientManager;
        }

        public async Task<SsoUserProfile> SendRequest(SsoPasswordEventArgs args)
        {
            SsoLogger.Debug("Send Basic Login request");
            // This must be set before SendGlnRequest, because both overrides dereference Args and
            // would fail on null.
            Args = args;

            var response = await SendGlnRequest(args.DriverId);

            SsoLogger.Debug("Basic Login response: " + response);
            return DeserializeUserProfile(response);
        }

        public override string GetUrl(string username)
        {
            return Args.AuthUrl;
        }

        protected override void AddGlnHeader(HttpRequestMessage request)
        {
            SsoLogger.Debug("AddGlnHeader for Basic Login");
            HttpHeaderUtil.AddBasicAuthHeader(request, Args.DriverId, Args.Password);
        }
    }
}
