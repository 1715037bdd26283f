/*
 * Static logging facade that passes each message, with its level, to one shared PrefixLoggerProxy
 * created with "SSO".
 */
using GARVEVEX.Foundation.Core.Utils;
using System;
using GARVEVEX.Foundation.Core.Interfaces;

namespace GARVEVEX.Foundation.Comms.Utils
{
    public class CommsLogger
    {
        /// <summary>
        /// Created once during static initialization and shared by every call through this class.
        /// </summary>
        static ILoggerService Logger = new PrefixLoggerProxy("SSO");

        public static void Error(string msg)
        {
            Logger.Error(msg);
        }

        public static void Error( Exception ex, string msg)
        {
            Logger.Error(ex, msg);
        }

        /// <summary>
        /// Info forwards to the logger's Information level, and the other methods keep their own
        /// level names.
        /// </summary>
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
