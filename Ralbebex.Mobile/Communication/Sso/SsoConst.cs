/*
 * Shared names for building SSO URLs: redirect targets for the deepLink and notifyChange
 * parameters, the ticket query key, and the handler pages appended after /GlnSsoService/.
 */
namespace Ralbebex.Mobile.Communication.Sso
{
	public class SsoConst
	{
		public const string LoginRedirectTarget = "login";
		public const string LogoutRedirectTarget = "logout";

		public const string AuthTicketKey = "authTicket";

		public const string PreambleRequestHandler = "SsoPreamble.ashx";
		public const string LogoutRequestHandler = "SsoLogout.ashx";
		public const string AccountRequestHandler = "AccountService.ashx";
	}
}
