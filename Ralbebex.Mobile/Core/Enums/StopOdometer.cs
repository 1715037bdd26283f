/*
 * Stop odometer settings, written to XML as the digits 0–3. The upper-case aliases share values,
 * so ON_COMPLETE_FIRST_STOP is 3 like ArriveFirstAndLastStop, and ON_ARRIVE_CUSTOMER_STOP here is
 * 1, not StartOdometer's 3.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum StopOdometer
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		Disabled = 0,
		NEVER_REQUEST = Disabled,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		ArriveStop = 1,
		ON_ARRIVE_CUSTOMER_STOP = ArriveStop,
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		CompleteStop = 2,
		ON_COMPLETE_CUSTOMER_STOP = CompleteStop,
		[System.Xml.Serialization.XmlEnumAttribute("3")]
		ArriveFirstAndLastStop = 3,
		ON_COMPLETE_FIRST_STOP = ArriveFirstAndLastStop,
	}
}
