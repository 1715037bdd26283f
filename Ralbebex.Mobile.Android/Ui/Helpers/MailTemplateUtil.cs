using System;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Interfaces.Models;

namespace Ralbebex.Mobile.Android.Ui.Helpers
{
    public class MailTemplateUtil
    {
        /// <summary>
        /// Fills the log mail template ({DEVICE}, {USER}, {ROUTE}, {DATE}) and gives the mail's
        /// subject: the device and, when there is one, the route.
        /// </summary>
        public string CreateLogMessageMailContent(string routeId, string template, string user, ref string subject)
        {
            var deviceId = Resolver.Resolve<IDeviceInfo>()?.DeviceId ?? string.Empty;
            var date = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            subject = string.IsNullOrEmpty(routeId) ? $"Logs - device {deviceId} - {date}" : $"Logs - device {deviceId} - route {routeId} - {date}";
            return (template ?? string.Empty)
                .Replace("{DEVICE}", deviceId)
                .Replace("{USER}", user ?? string.Empty)
                .Replace("{ROUTE}", routeId ?? string.Empty)
                .Replace("{DATE}", date);
        }
    }
}
