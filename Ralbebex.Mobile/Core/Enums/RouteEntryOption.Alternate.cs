/*
 * Route entry choices, written to XML as the digits 0–4, with zero as Disabled. ManualRouteEntry
 * is a separate enum with its own 0–2 range.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum RouteEntryOption
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		Disabled = 0,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		Optional = 1,
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		Required = 2,
		[System.Xml.Serialization.XmlEnumAttribute("3")]
		ManualOnly = 3,
		[System.Xml.Serialization.XmlEnumAttribute("4")]
		OptionalRequireManual = 4,
	}
}
