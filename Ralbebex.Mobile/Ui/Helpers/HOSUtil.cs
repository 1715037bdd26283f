/*
 * Sends login or logout commands for a driver to a separate HOS application through the
 * platform-specific service, in the background. Login and Logout differ only in the command string
 * they pass.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Core.Interfaces;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class HOSUtil
    {
        private readonly ILoggerService Logger = new PrefixLoggerProxy("HOSUtil");

        const string LOGIN_CMD = "LOGIN";
        const string LOGOUT_CMD = "LOGOUT";
        const string DRIVER_ID = "DRIVER_ID";

        private void SendCmdToHosApp(string cmd, string driverId)
        {
            // The task is not awaited, so Login and Logout return before the application is opened
            // and callers never see the outcome.
            Task.Run(() =>
            {
                Logger.Information(cmd);
                // The driver id is passed as a one-entry dictionary under DRIVER_ID, and the
                // service is resolved again on every call.
                Resolver.Resolve<IPlatformSpecificService>().OpenHOSApplication(cmd, new Dictionary<string, string> { { DRIVER_ID, driverId } });
            });
        }

        public void Login(string driverId)
        {
            SendCmdToHosApp(LOGIN_CMD, driverId);
        }

        public void Logout(string driverId)
        {
            SendCmdToHosApp(LOGOUT_CMD, driverId);
        }
    }
}
