/*
 * Plain container for device identity and OS details behind ISystemInfo, with no logic of its own;
 * the static manufacturer and model strings let callers compare DeviceManufacturer and DeviceModel
 * against known names.
 */
using System;

using Ralbebex.Mobile.Core.Interfaces.Models;


namespace Ralbebex.Mobile.Core.Models
{
    /// <summary>
    /// System information Container class
    /// </summary>
    public class SystemInfo : ISystemInfo
    {
        /// <summary>
        /// These are mutable static fields, not constants, so any code can change them for every
        /// caller.
        /// </summary>
        public static string DEVICE_MANUFACTURER_HONEYWELL = "Honeywell";
        public static string DEVICE_MANUFACTURER_ZEBRA = "Zebra Technologies";
        public static string DEVICE_ZEBRA_TC75 = "TC75";
        public static string DEVICE_MANUFACTURER_PANASONIC = "PANASONIC";


        public string ESN { get; set; }

        public string HardwareId { get; set; }

        public string IMEI { get; set; }

        public string MacAddress { get; set; }

        public string SIM { get; set; }

        public string DeviceModel { get; set; }

        public String DeviceManufacturer { get; set; }

        public string OSVersion { get; set; }

        public int OSSdkInt { get; set; }
    }
}
