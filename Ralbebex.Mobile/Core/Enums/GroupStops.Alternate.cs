/*
 * Stop grouping choices, written to XML as the digits 0–2; zero, the default, is NoGroup.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum GroupStops
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		NoGroup = 0,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		GroupByAddressView = 1,
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		GroupByAddressDrop = 2,
	}
}
