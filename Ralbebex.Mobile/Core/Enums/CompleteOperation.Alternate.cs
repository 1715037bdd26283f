/*
 * Complete action choices, stored in XML as the digits 0–2; the default zero is None.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum CompleteOperation
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		None = 0,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		Complete = 1,
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		CompleteAndArrive = 2,
	}
}
