/*
 * Names vehicle safety check stages as plain integers, with several aliases per stage; comparisons
 * go by value, so any alias matches the others.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	/// <summary>
	/// Has no XmlEnum attributes, so it is not part of the digit-string XML settings.
	/// </summary>
	public enum VehicleSafetyCheckState
	{
		/// <summary>
		/// Zero is also the default for an unset field of this type.
		/// </summary>
		None = 0,
		NONE = None,
		Empty = None,
		/// <summary>
		/// Because aliases share a value, ToString on 1 may return any of these names, so do not
		/// rely on the text.
		/// </summary>
		PreTripInProgress = 1,
		PRETRIP = PreTripInProgress,
		PreTripStarted = PreTripInProgress,
		SafetyServices = PreTripInProgress,
		Normal = PreTripInProgress,
		InProgress = PreTripInProgress,
		PreTripCompleted = 2,
		COMPLETE = PreTripCompleted,
		InProgressPreTrip = PreTripCompleted,
		SafetyCheckStarted = PreTripCompleted,
		CheckComplete = PreTripCompleted,
		MidTripHookInProgress = 3,
		MIDTRIP_HOOK = MidTripHookInProgress,
		MidTripHooking = MidTripHookInProgress,
		MidTripHook = MidTripHookInProgress,
		HookCapCheck = MidTripHookInProgress,
		MidtripDVSINormal = MidTripHookInProgress,
		MidTripDropInProgress = 4,
		MIDTRIP_DROP = MidTripDropInProgress,
		MidTripDropping = MidTripDropInProgress,
		MidTripDrop = MidTripDropInProgress,
		SelectiveHookCapOverride = MidTripDropInProgress,
		MidtripDVSIWOD = MidTripDropInProgress,
		PostTripInProgress = 5,
		POSTTRIP = PostTripInProgress,
		PostTripStarted = PostTripInProgress,
		InProgressPostTrip = PostTripInProgress,
		// Values that only callers name.
		Completed = 6,
		/// <summary>
		/// Values 7 and 9 to 12 have no name; casting them still compiles, but Enum.IsDefined
		/// reports false.
		/// </summary>
		InProgressMidTrip = 8,
		OptionalStart = 13,
		Informal = 14,
		Summary = 15,
	}
}
