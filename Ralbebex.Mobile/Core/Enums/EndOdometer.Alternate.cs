/*
 * End-odometer settings, written to XML as the digits 0–4. Zero, the value of a field that was
 * never set, is Disabled, and IConfiguration.EndOdometerSetup returns this type.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum EndOdometer
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		Disabled = 0,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		DepartMoveToNext = 1,
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		DepartLastStop = 2,
		[System.Xml.Serialization.XmlEnumAttribute("3")]
		ArriveFinalDepot = 3,
		[System.Xml.Serialization.XmlEnumAttribute("4")]
		CompleteFinalDepot = 4,
	}
}
