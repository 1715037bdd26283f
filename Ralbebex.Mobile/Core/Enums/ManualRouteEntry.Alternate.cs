/*
 * Manual route entry choices, written to XML as the digits 0–2; the default zero is Disabled.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum ManualRouteEntry
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		Disabled = 0,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		ManualOnly = 1,
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		ManualAndScan = 2,
	}
}
