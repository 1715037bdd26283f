/*
 * Skip choices, written to XML as the digits 0–3. FlagForLater, ShowMenu and ShowButton (4–6)
 * carry no XmlEnum text, and ShowMenu here is 5, not ShowExceptionMenu's 4.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum SkipOption
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		None = 0,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		StopOnly = 1,
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		JobOnly = 2,
		[System.Xml.Serialization.XmlEnumAttribute("3")]
		StopAndJob = 3,
		// Values that only callers name.
		FlagForLater = 4,
		ShowMenu = 5,
		ShowButton = 6,
	}
}
