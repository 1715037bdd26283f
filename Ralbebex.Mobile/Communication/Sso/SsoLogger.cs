/*
 * Static logging facade that sends every SSO message through one shared PrefixLoggerProxy created
 * with "SSO", so callers need no logger instance. Each method forwards to the matching
 * ILoggerService level.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Communication.Sso
{
	public class SsoLogger
	{
		private static ILoggerService Logger = new PrefixLoggerProxy("SSO");

		public static void Error(string msg)
		{
			Logger.Error(msg);
		}

		public static void Error(System.Exception ex, string msg)
		{
			Logger.Error(ex, msg);
		}

		public static void Info(string msg)
		{
			Logger.Information(msg);
		}

		public static void Warning(string msg)
		{
			Logger.Warning(msg);
		}

		public static void Debug(string msg)
		{
			Logger.Debug(msg);
		}
	}
}
