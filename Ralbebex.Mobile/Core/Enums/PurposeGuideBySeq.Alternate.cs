/*
 * Purpose guidance modes, written to XML as the digits 0–2; zero, the default, is Automatic.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum PurposeGuideBySeq
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		Automatic = 0,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		PurposeCategory = 1,
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		Discrete = 2,
	}
}
