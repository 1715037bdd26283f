namespace Ralbebex.Mobile.Core.Enums
{
	/// <summary>
	/// ArriveFirstAndLastStop prompts only at the first and last stop arrival, not at every stop.
	/// </summary>
	public enum StopOdometer
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		Disabled = 0,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		ArriveStop = 1,
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		CompleteStop = 2,
		[System.Xml.Serialization.XmlEnumAttribute("3")]
		ArriveFirstAndLastStop = 3,
	}
}
