/*
 * Front end for the SSO exchange: each call wraps one shared HttpClientManager in a request
 * manager for the preamble, user profile, basic login or logout. SendPreambleRequest records the
 * username, which the later user-profile request passes along. ProcessAuthTicket URL-encodes the
 * ticket and fetches the profile with it. On success it stores the raw ticket, the auth type and
 * the profile XML through ISsoAuthTicketService.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Ralbebex.Mobile.Communication.Helpers;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Communication.Sso
{
	public class SsoCommunicator
	{
		private HttpClientManager HttpClientManager { get; set; }

		private string Username { get; set; }

		public SsoCommunicator()
		{
			// One client configuration serves every request: a 30-second timeout, with redirects
			// followed.
			HttpClientManager = new HttpClientManager("SSO", false)
			{
				TimeoutMsecs = 30000,
				AllowAutoRedirect = true
			};
		}

		public async Task<SsoPreambleResponse> SendPreambleRequest(string username)
		{
			Username = username;

			var manager = new SsoPreambleRequestManager(HttpClientManager);
			return await manager.SendRequest(username);
		}

		public async Task<SsoLogoutResponse> SendLogoutRequest(string authToken)
		{
			var manager = new SsoLogoutRequestManager(HttpClientManager);
			return await manager.SendRequest(authToken);
		}

		internal class SsoAuthTicketInfo : ISsoAuthTicketInfo
		{
			public int AuthType { get; set; }
			public string AuthTicket { get; set; }
			public string UserProfileSoapXml { get; set; }
		}

		public async Task<SsoUserProfile> ProcessAuthTicket(string authTicket, int authType)
		{
			// Encoded here because the user-profile URL appends the ticket verbatim.
			var authTicketUrlEncoded = System.Web.HttpUtility.UrlEncode(authTicket);
			SsoLogger.Debug($"authTicket length: {authTicket?.Length}");
			SsoLogger.Debug($"authTicketUrlEncoded length: {authTicketUrlEncoded?.Length}");

			var userProfile = await SendUserProfileRequest(authTicketUrlEncoded);

			if (userProfile != null)
			{
				SsoLogger.Debug($"UserProfile -- user: {userProfile.UserName}");
				var service = Resolver.Resolve<ISsoAuthTicketService>();
				// The unencoded ticket is stored, not the encoded form sent on the wire.
				service.SaveInfoToDb(new SsoAuthTicketInfo
				{
					AuthType = authType,
					AuthTicket = authTicket,
					UserProfileSoapXml = userProfile.SoapXml
				});
				return userProfile;
			}

			// Null means no network, a request failure, an empty reply or a parse error; nothing
			// is saved in that case.
			return null;
		}

		public async Task<SsoUserProfile> SendUserProfileRequest(string authTicket)
		{
			var manager = new SsoUserProfileRequestManager(HttpClientManager);
			return await manager.SendRequest(Username, authTicket);
		}

		public async Task<SsoUserProfile> SendBasicLoginRequest(SsoPasswordEventArgs args)
		{
			var manager = new SsoBasicLoginRequestManager(HttpClientManager);
			return await manager.SendRequest(args);
		}
	}
}
