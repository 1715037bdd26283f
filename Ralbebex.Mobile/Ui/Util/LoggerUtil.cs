/*
 * Builds and logs a one-line description of the app version and the device. LogAppVersionInfo
 * writes GetVersion's text through the resolved logger, and GetVersion never throws.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces.Models;

namespace Ralbebex.Mobile.Ui.Util
{
    public class LoggerUtil
    {
        public static void LogAppVersionInfo()
        {
            var logger = Resolver.Resolve<ILoggerService>();
            // If no logger resolves, nothing is written and no error is raised.
            logger?.Information(GetVersion());
        }

        public static string GetVersion()
        {
            try
            {
                var version = Resolver.Resolve<IPlatformSpecificService>().MLVersionFull();
                ISystemInfo systemInfo = Resolver.Resolve<IConfiguration>()?.SystemInfo;
                // For example, version "5.1", OS "14", manufacturer "" and model " X1 " give
                // "Version: 5.1   OS: 14   Device: UNKNOWN/X1". An empty model after trimming adds
                // no slash.
                string versionInfo = "Version: " + version + "   OS: " + systemInfo?.OSVersion;
                string manufacturer = systemInfo?.DeviceManufacturer;
                if (string.IsNullOrEmpty(manufacturer)) manufacturer = "UNKNOWN";
                versionInfo += "   Device: " + manufacturer;
                string model = systemInfo?.DeviceModel?.Trim();
                if (!string.IsNullOrEmpty(model)) versionInfo += "/" + model;
                return versionInfo;
            }
            catch
            {
                // Any exception while resolving services or reading system info ends up here, so
                // callers always get a string.
                return "Could not determine app version";
            }
        }
    }
}
