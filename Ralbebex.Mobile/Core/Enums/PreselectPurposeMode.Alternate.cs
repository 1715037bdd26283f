/*
 * Purpose preselection modes, written to XML as the digits 0–8. Values 1–4 are the Full variants
 * and 5–8 the Partial ones. Each group runs pickup stop, drop stop, pickup always, drop always, so
 * a Full mode and its Partial partner always differ by exactly 4; for example,
 * FullPreselectDropStop is 2 and PartialPreselectDropStop is 6.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum PreselectPurposeMode
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		NoPreselect = 0,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		FullPreselectPickupStop = 1,
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		FullPreselectDropStop = 2,
		[System.Xml.Serialization.XmlEnumAttribute("3")]
		FullPreselectPickupAlways = 3,
		[System.Xml.Serialization.XmlEnumAttribute("4")]
		FullPreselectDropAlways = 4,
		[System.Xml.Serialization.XmlEnumAttribute("5")]
		PartialPreselectPickupStop = 5,
		[System.Xml.Serialization.XmlEnumAttribute("6")]
		PartialPreselectDropStop = 6,
		[System.Xml.Serialization.XmlEnumAttribute("7")]
		PartialPreselectPickupAlways = 7,
		[System.Xml.Serialization.XmlEnumAttribute("8")]
		PartialPreselectDropAlways = 8,
	}
}
