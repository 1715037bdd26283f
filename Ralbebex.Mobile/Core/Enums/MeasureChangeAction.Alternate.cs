/*
 * Actions taken on a measure change, written to XML as the digits 0–4. Zero is NoChange, and
 * IConfiguration exposes this type next to the decimal MeasureMaximum.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum MeasureChangeAction
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		NoChange = 0,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		Warn = 1,
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		PreventAbove = 2,
		[System.Xml.Serialization.XmlEnumAttribute("3")]
		PreventBelow = 3,
		[System.Xml.Serialization.XmlEnumAttribute("4")]
		PreventAboveBelow = 4,
	}
}
