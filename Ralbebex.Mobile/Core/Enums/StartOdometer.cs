/*
 * Start odometer settings, written to XML as the digits 0–3. Each upper-case alias takes the value
 * just above it, so ON_ARRIVE_CUSTOMER_STOP is 3, matching CompleteStartDepo.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum StartOdometer
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		Disabled = 0,
		NEVER_REQUEST = Disabled,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		StartTrip = 1,
		ON_START_ROUTE = StartTrip,
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		ArriveStartDepo = 2,
		ON_DEPART_DEPOT = ArriveStartDepo,
		[System.Xml.Serialization.XmlEnumAttribute("3")]
		CompleteStartDepo = 3,
		ON_ARRIVE_CUSTOMER_STOP = CompleteStartDepo,
	}
}
