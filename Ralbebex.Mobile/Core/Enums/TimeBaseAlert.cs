/*
 * Time-based alert settings. Values 0–6 carry digit text for XML, and each alias shares the value
 * of the member above it: Late and Backwards are both 2, and Early is 3 like ProjArrDep. Values
 * 7–15, 22 and 23 carry no XmlEnum text. Because several names share one value, Enum.ToString on
 * such a value may return any of those names, so logs can show an alias rather than the member
 * that was set.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum TimeBaseAlert
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		None = 0,
		NONE = None,
		Disabled = None,
		Off = None,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		OpenClose = 1,
		TimeWindow = OpenClose,
		Closed = OpenClose,
		NoFlexibility = OpenClose,
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		EarliestLatest = 2,
		Late = EarliestLatest,
		Backwards = EarliestLatest,
		[System.Xml.Serialization.XmlEnumAttribute("3")]
		ProjArrDep = 3,
		Projected = ProjArrDep,
		ProjectedStop = ProjArrDep,
		Early = ProjArrDep,
		[System.Xml.Serialization.XmlEnumAttribute("4")]
		PlanArrDep = 4,
		Planned = PlanArrDep,
		PlannedTime = PlanArrDep,
		PlannedVsActual = PlanArrDep,
		NoGeoLocation = PlanArrDep,
		[System.Xml.Serialization.XmlEnumAttribute("5")]
		ProjBegComp = 5,
		[System.Xml.Serialization.XmlEnumAttribute("6")]
		PlanBegComp = 6,
		// Values that only callers name.
		Arrive = 7,
		Depart = 8,
		ArriveOrDepart = 9,
		ConfiguredHoursAfter = 10,
		ConfiguredHoursBeforeOrAfter = 11,
		BORDER_CHANGE = 12,
		BORDER_BOLD_CHANGE = 13,
		INLINE = 14,
		INLINE_BOLD = 15,
		FpTime = 22,
		PpTime = 23,
	}
}
