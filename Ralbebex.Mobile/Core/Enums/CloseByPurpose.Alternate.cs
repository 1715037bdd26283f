/*
 * Close-by purpose choices, written to XML as the digits 0–4. NeverCloseBy is zero, so a field
 * that was never set reads as NeverCloseBy.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum CloseByPurpose
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		NeverCloseBy = 0,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		OpenStop = 1,
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		ClosedStop = 2,
		[System.Xml.Serialization.XmlEnumAttribute("3")]
		RequiredUnexpectedStop = 3,
		[System.Xml.Serialization.XmlEnumAttribute("4")]
		UnexpectedStop = 4,
	}
}
