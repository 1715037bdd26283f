/*
 * Sends the logout GET with the auth token as the authTicket query value, and turns the reply into
 * an SsoLogoutResponse. A reply that does not deserialize is parsed as a GLN SOAP fault. A fault
 * whose error text says the session was already closed becomes a flagged response rather than a
 * null.
 */
using System;
using System.Threading.Tasks;
using Ralbebex.Mobile.Communication.Helpers;
using GARVEVEX.Foundation.Core.Xml;

namespace Ralbebex.Mobile.Communication.Sso
{
	public class SsoLogoutRequestManager : SsoServiceRequestManager
	{
		private const string GlnSessionAlreadyClosedMsg = "session was already closed";

		public SsoLogoutRequestManager(HttpClientManager httpClientManager)
		{
			HttpClientManager = httpClientManager;
		}

		public async Task<SsoLogoutResponse> SendRequest(string authToken)
		{
			SsoLogger.Debug("Send Logout request");
			var respStr = await SendGlnRequest(authToken);
			SsoLogger.Debug("Logout response: " + respStr);
			return Deserialize(respStr);
		}


		//
		// Parse a Logout response into an SsoLogoutResponse object.
		//
		private SsoLogoutResponse Deserialize(string respStr)
		{
			// Stays null when there is no reply, or on any fault other than an already-closed
			// session.
			SsoLogoutResponse obj = null;

			if (respStr != null)
			{
				try
				{
					obj = Serializer.Deserialize<SsoLogoutResponse>(respStr);
				}
				catch (Exception ex)
				{
					// do not take this exception too seriously. this error may happen if session is already closed.
					if (ProcessGlnSoapError(respStr, ex)?.Error?.Contains(GlnSessionAlreadyClosedMsg) == true)
					{
						obj = new SsoLogoutResponse
						{
							SessionAlreadyClosed = true
						};
					}
				}
			}

			return obj;
		}

		public override string GetUrl(string authTicket)
		{
			var url = new System.Text.StringBuilder(GetServiceUrl(SsoConst.LogoutRequestHandler));
			// The token is URL-encoded here, unlike the user-profile URL, which takes the ticket
			// already encoded.
			url.Append("?" + SsoConst.AuthTicketKey + "=" + System.Web.HttpUtility.UrlEncode(authTicket));
			return url.ToString();
		}
	}
}
