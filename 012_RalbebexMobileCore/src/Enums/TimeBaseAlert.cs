namespace Ralbebex.Mobile.Core.Enums
{
	/// <summary>
	/// Picks which pair of times drives time alerts: open/close, earliest/latest, projected or
	/// planned arrival/departure, or projected or planned begin/complete.
	/// </summary>
	public enum TimeBaseAlert
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		None = 0,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		OpenClose = 1,
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		EarliestLatest = 2,
		[System.Xml.Serialization.XmlEnumAttribute("3")]
		ProjArrDep = 3,
		[System.Xml.Serialization.XmlEnumAttribute("4")]
		PlanArrDep = 4,
		[System.Xml.Serialization.XmlEnumAttribute("5")]
		ProjBegComp = 5,
		[System.Xml.Serialization.XmlEnumAttribute("6")]
		PlanBegComp = 6,
	}
}
