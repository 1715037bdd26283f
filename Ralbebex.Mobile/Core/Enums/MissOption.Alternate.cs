/*
 * Miss choices, written to XML as the digits 0–2; the default zero is None.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum MissOption
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		None = 0,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		Miss = 1,
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		ClearAllQty = 2,
	}
}
