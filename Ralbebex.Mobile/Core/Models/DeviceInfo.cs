/*
 * Holds device, driver, organisation and screen details as settable properties behind IDeviceInfo,
 * with no validation or behaviour; every property except CurrentRegion starts as null or zero
 * until a caller assigns it.
 */
using System.Globalization;
using Ralbebex.Mobile.Core.Interfaces.Models;

namespace Ralbebex.Mobile.Core.Models
{
    public class DeviceInfo : IDeviceInfo
    {

        public string AssetId { get; set; }
        public string DeviceId { get; set; }
        public string DeviceType { get; set; }
        public string DeviceName { get; set; }
        public string DriverId { get; set; }
        public string ESN { get; set; }
        public string GroupId { get; set; }
        public string GroupName { get; set; }
        public string OrgId { get; set; }
        public string OrgName { get; set; }
        public string Password { get; set; }
        public string SIM { get; set; }
        public string DriverPassword { get; set; }
        public string DriverPasswordSet { get; set; }
        public string DriverName { get; set; }
        /// <summary>
        /// Captured from RegionInfo.CurrentRegion once, when the object is constructed, so later
        /// culture changes on the thread do not alter it unless it is reassigned.
        /// </summary>
        public RegionInfo CurrentRegion { get; set; } = RegionInfo.CurrentRegion;
        public string CenterKey { get; set; }
        public int ScreenHeight { get; set; }
        public int ScreenWidth { get; set; }
        public double ScreenDPI { get; set; }
        public string PhoneNumber { get; set; }
        public string DemoWebPath { get; set; }
    }
}
