/*
 * Notification timing choices, written to XML as text. OnEnroute, OnArrival and OnDeparture appear
 * in XML as UponEnroute, UponArrival and UponDeparture, not under their member names.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum GlympseNotificationType
	{
		[System.Xml.Serialization.XmlEnumAttribute("Never")]
		Never = 0,
		[System.Xml.Serialization.XmlEnumAttribute("BeforeEnroute")]
		BeforeEnroute = 1,
		[System.Xml.Serialization.XmlEnumAttribute("UponEnroute")]
		OnEnroute = 2,
		[System.Xml.Serialization.XmlEnumAttribute("UponArrival")]
		OnArrival = 3,
		[System.Xml.Serialization.XmlEnumAttribute("UponDeparture")]
		OnDeparture = 4,
	}
}
