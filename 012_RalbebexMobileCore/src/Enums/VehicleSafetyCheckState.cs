namespace Ralbebex.Mobile.Core.Enums
{
	/// <summary>
	/// Has no XmlEnum attributes, so it is not part of the digit-string XML settings.
	/// </summary>
	public enum VehicleSafetyCheckState
	{
		None = 0,
		PreTripInProgress = 1,
		PreTripCompleted = 2,
		MidTripHookInProgress = 3,
		MidTripDropInProgress = 4,
		PostTripInProgress = 5,
	}
}
