/*
 * ETA type choices, written to XML by member name rather than by digit. Route is zero, so a value
 * that was never set reads as Route.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum GlympseETAType
	{
		[System.Xml.Serialization.XmlEnumAttribute("Route")]
		Route = 0,
		[System.Xml.Serialization.XmlEnumAttribute("First")]
		First = 1,
		[System.Xml.Serialization.XmlEnumAttribute("Completed")]
		Completed = 2,
		[System.Xml.Serialization.XmlEnumAttribute("OnEnroute")]
		OnEnroute = 3,
		[System.Xml.Serialization.XmlEnumAttribute("JobComplete")]
		JobComplete = 4,
		[System.Xml.Serialization.XmlEnumAttribute("StopComplete")]
		StopComplete = 5,
	}
}
