/*
 * Projected distance units, written to XML as the digits 0–2. All aliases rename None,
 * InKilometers or InMiles, so a switch can't list two aliases of the same value as separate cases.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum ShowProjectDistance
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		None = 0,
		NONE = None,
		No = None,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		InKilometers = 1,
		ShowMetric = InKilometers,
		Kilometer = InKilometers,
		Kilometers = InKilometers,
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		InMiles = 2,
		ShowImperial = InMiles,
		Mile = InMiles,
		Miles = InMiles,
	}
}
