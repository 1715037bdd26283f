/*
 * Arrive action choices; XML serialization reads and writes them as the digit text 0–2.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum ArriveOperation
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		None = 0,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		Arrive = 1,
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		ArriveAndComplete = 2,
	}
}
