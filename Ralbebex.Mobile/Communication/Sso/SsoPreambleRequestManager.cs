/*
 * Sends the first SSO request for a username and parses the reply into an SsoPreambleResponse. It
 * returns null when the request fails or the reply does not deserialize. The URL carries the
 * username, a fixed app symbol, the major.minor app version, a test indicator outside production,
 * and a deep link built for the login target. Failed parses go to ProcessGlnSoapError only for
 * logging.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralbebex.Mobile.Communication.Helpers;
using Ralbebex.Mobile.Communication.Util;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Xml;
using IPlatformSpecificService = Ralbebex.Mobile.Core.Interfaces.IPlatformSpecificService;

namespace Ralbebex.Mobile.Communication.Sso
{
	public class SsoPreambleRequestManager : SsoServiceRequestManager
	{
		public SsoPreambleRequestManager(HttpClientManager httpClientManager)
		{
			HttpClientManager = httpClientManager;
		}

		public async Task<SsoPreambleResponse> SendRequest(string username)
		{
			SsoLogger.Debug("Send Preamble request");
			var respStr = await SendGlnRequest(username);
			SsoLogger.Debug("Preamble response: " + respStr);
			return Deserialize(respStr);
		}

		//
		// Parse a Preamble response into an SsoPreammbleResponse object.
		//
		private SsoPreambleResponse Deserialize(string respStr)
		{
			if (respStr != null)
			{
				try
				{
					return Serializer.Deserialize<SsoPreambleResponse>(respStr);
				}
				catch (Exception ex)
				{
					ProcessGlnSoapError(respStr, ex);
				}
			}
			return null;
		}

		public override string GetUrl(string username)
		{
			string[] versionParts = Resolver.Resolve<IPlatformSpecificService>().MLVersionFull().Split('.');
			var shortVersion = String.Join(".", versionParts.Take(2));
			var url = new System.Text.StringBuilder(GetServiceUrl(SsoConst.PreambleRequestHandler));
			// The username is URL encoded before it is appended.
			url.Append("?username=" + Uri.EscapeDataString(username ?? string.Empty));
			url.Append("&appSymbol=mlx");
			url.Append("&appVersion=" + shortVersion);
			// Production omits the indicator. Elsewhere P is sent when EnableProductionSSO is
			// true, and T otherwise.
			if (!IsProduction)
			{
				url.Append(Resolver.Resolve<IConfiguration>().EnableProductionSSO == true
					? "&testIndicator=P"
					: "&testIndicator=T");
			}
			url.Append("&" + "deepLink" + "=" + GARVEVEX.Foundation.Comms.Helpers.BrowserRedirect.BuildRedirectPath(SsoConst.LoginRedirectTarget));
			return url.ToString();
		}

		private bool IsProduction => Resolver.Resolve<IConfiguration>().ApplicationInfo.IsProduction;
	}
}
