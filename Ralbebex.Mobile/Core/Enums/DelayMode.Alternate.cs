/*
 * Delay levels; unlike most enums here, the XML text is the member name, not a digit.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum DelayMode
	{
		[System.Xml.Serialization.XmlEnumAttribute("None")]
		None = 0,
		[System.Xml.Serialization.XmlEnumAttribute("Optional")]
		Optional = 1,
		[System.Xml.Serialization.XmlEnumAttribute("Required")]
		Required = 2,
	}
}
