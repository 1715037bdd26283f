/*
 * Declares the device and driver identity record. Plain identifiers such as asset, device, group,
 * org and driver ids, the center key and the phone number carry no attribute. The region,
 * credentials, hardware identifiers, screen metrics and demo path are marked JsonIgnore for
 * Json.NET to skip.
 */
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace Ralbebex.Mobile.Core.Interfaces.Models
{
	public interface IDeviceInfo
	{
        [JsonIgnore]
        RegionInfo CurrentRegion { get; set; }
        string AssetId { get; set; }
        string DeviceId { get; set; }
        string DeviceType { get; set; }
        string DeviceName { get; set; }
        string DriverId { get; set; }
        [JsonIgnore]
        string ESN { get; set; }
        string GroupId { get; set; }
        string GroupName { get; set; }
        string OrgId { get; set; }
        string OrgName { get; set; }
        /// <summary>
        /// The device password and both driver password members are kept out of JSON.
        /// DriverPasswordSet is typed as a string, not a bool.
        /// </summary>
        [JsonIgnore]
        string Password { get; set; }
        [JsonIgnore]
        string SIM { get; set; }
        [JsonIgnore]
        string DriverPassword { get; set; }
        [JsonIgnore]
        string DriverPasswordSet { get; set; }
        string DriverName { get; set; }
        string CenterKey { get; set; }
        /// <summary>
        /// Screen height, width and DPI are marked JsonIgnore, so they stay out of JSON.
        /// </summary>
        [JsonIgnore]
        int ScreenHeight { get; set; }
        [JsonIgnore]
        int ScreenWidth { get; set; }
        [JsonIgnore]
        double ScreenDPI { get; set; }
        string PhoneNumber { get; set; }
        [JsonIgnore]
        string DemoWebPath { get; set; }

	}
}
