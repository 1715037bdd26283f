/*
 * Chooses which job service times get captured, and is written to XML as the digits 0–3.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum CaptureJobServiceTime
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		None = 0,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		StartTime = 1,
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		CompleteTime = 2,
		[System.Xml.Serialization.XmlEnumAttribute("3")]
		StartAndCompleteTime = 3,
	}
}
