/*
 * Signature capture modes, written to XML as the digits 0–4. None (0) and Disabled (1) are
 * distinct values, while Never aliases Disabled and JobDependent aliases SetByOrder.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum SignatureCaptureMode
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		None = 0,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		Disabled = 1,
		Never = Disabled,
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		Required = 2,
		[System.Xml.Serialization.XmlEnumAttribute("3")]
		Optional = 3,
		[System.Xml.Serialization.XmlEnumAttribute("4")]
		SetByOrder = 4,
		JobDependent = SetByOrder,
	}
}
