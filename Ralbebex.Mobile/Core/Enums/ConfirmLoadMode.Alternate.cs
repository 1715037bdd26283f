/*
 * Confirm-load levels, written to XML as the digits 0–2; the default zero is Off.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum ConfirmLoadMode
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		Off = 0,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		Optional = 1,
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		Required = 2,
	}
}
