/*
 * Declares settable hardware and OS identifiers. OSSdkInt is the only numeric member, and the rest
 * are strings. No member carries a serialization attribute.
 */
namespace Ralbebex.Mobile.Core.Interfaces.Models
{
	public interface ISystemInfo
	{
        string HardwareId { get; set; }
        string MacAddress { get; set; }
        string ESN { get; set; }
        string IMEI { get; set; }
        string SIM { get; set; }
        string DeviceModel { get; set; }
        string DeviceManufacturer { get; set; }
        string OSVersion { get; set; }
        int OSSdkInt { get; set; }
	}
}
