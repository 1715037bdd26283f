/*
 * Exception menu choices, written to XML as the digits 0–3. Each alias takes the value of the
 * member just above it, so StopLevel is 1 like JobOnly, and JobLevel is 2 like ItemOnly.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum ShowExceptionMenu
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		None = 0,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		JobOnly = 1,
		StopLevel = JobOnly,
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		ItemOnly = 2,
		JobLevel = ItemOnly,
		[System.Xml.Serialization.XmlEnumAttribute("3")]
		JobAndItem = 3,
		BothLevels = JobAndItem,
		// Values that only callers name.
		ShowMenu = 4,
		ShowButton = 5,
		RECONCILE = 6,
	}
}
