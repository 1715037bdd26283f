/*
 * Requests the user profile with an auth ticket instead of the device header. SendRequest stores
 * the ticket, and GetUrl appends it verbatim, so it must already be URL-encoded. The username
 * argument does not appear in the URL. DeserializeUserProfile parses the reply.
 */
using System.Threading.Tasks;
using Ralbebex.Mobile.Communication.Helpers;
using Ralbebex.Mobile.Communication.Util;
using GARVEVEX.Foundation.Core;

namespace Ralbebex.Mobile.Communication.Sso
{
	class SsoUserProfileRequestManager : SsoServiceRequestManager
	{
		public string AuthTicket { get; set; }

		public SsoUserProfileRequestManager(HttpClientManager httpClientManager)
		{
			HttpClientManager = httpClientManager;
		}

		public async Task<SsoUserProfile> SendRequest(string username, string authTicket)
		{
			SsoLogger.Debug("Send UserProfile request");
			AuthTicket = authTicket;
			var respStr = await SendGlnRequest(username);
			SsoLogger.Debug("UserProfile response: " + respStr);
			return DeserializeUserProfile(respStr);
		}

		public override string GetUrl(string username)
		{
			var url = new System.Text.StringBuilder(GetServiceUrl(SsoConst.AccountRequestHandler));
			url.Append("?" + SsoConst.AuthTicketKey + "=" + AuthTicket);
			// notifyChange carries a redirect path built for the logout target.
			url.Append("&notifyChange=" + GARVEVEX.Foundation.Comms.Helpers.BrowserRedirect.BuildRedirectPath(SsoConst.LogoutRedirectTarget));
			return url.ToString();
		}

		/// <summary>
		/// Overridden to send no Authorization header, so the request carries only the ticket in
		/// its query.
		/// </summary>
		protected override void AddGlnHeader(System.Net.Http.HttpRequestMessage request)
		{
			SsoLogger.Debug("Do NOT add GLN header");
		}
	}
}
