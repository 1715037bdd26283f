using System;
using System.IO;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Core.Util
{
    /// <summary>
    /// The id the device is known by, kept in a file of the private folder. It is made on first
    /// use and replaced by the id the server assigns at activation.
    /// </summary>
    public static class DeviceIdUtil
    {
        private const string DEVICE_ID_FILE_NAME = "DeviceId.txt";

        private static string FileName => Path.Combine(Resolver.Resolve<IFileService>().GetPrivatePath(), DEVICE_ID_FILE_NAME);

        public static string GetDeviceId()
        {
            var id = File.Exists(FileName) ? File.ReadAllText(FileName).Trim() : null;
            if (string.IsNullOrEmpty(id))
            {
                id = Guid.NewGuid().ToString("N");
                UpdateDeviceId(id);
            }
            return id;
        }

        /// <summary>
        /// False when there is no id or it could not be saved.
        /// </summary>
        public static bool UpdateDeviceId(string deviceId)
        {
            if (string.IsNullOrEmpty(deviceId))
            {
                return false;
            }
            try
            {
                File.WriteAllText(FileName, deviceId);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
