/*
 * Holds the action keys that name the events which trigger field-data forms, such as route, stop,
 * scan and geocode events and mobile-form steps. It also holds helpers that switch an action to or
 * from its summary-form variant, whose key is the plain key plus "SF". The alias block near the
 * end only renames keys defined above or in MobileFormActions, so several names share one string.
 * All keys are const, so the compiler copies their values into calling code, and changing a value
 * means rebuilding the code that uses it.
 */
namespace Ralbebex.Mobile.FieldData.Constants {
	/// <summary>
	/// The class has to be static and top-level because IsSummaryForm is an extension method.
	/// </summary>
	public static class FormActions {
		public const string NONE = "On_None";
		/// <summary>
		/// View and OptionalSent have no "On_" prefix, unlike the event keys around them.
		/// </summary>
		public const string View = "View";
		public const string OptionalSent = "OptionalSent";
		public const string RequestRoute = "On_RequestRoute";
		public const string Depart = "On_Depart";
		public const string StartOfTrip = "On_StartOfTrip";
		public const string Enroute = "On_Enroute";
		public const string Arrive = "On_Arrive";
		public const string ArriveLate = "On_LateArrival";
		public const string Delivery = "On_Delivery";
		public const string SvcPickup = "On_SvcPickup";
        public const string Exception = "On_Exception";
		public const string ManualComplete = "On_ManualComplete";
		/// <summary>
		/// This equals ToSummaryFormAction(ManualComplete), which is "On_ManualComplete" plus "SF".
		/// CompleteSF and BeginSF pair with Complete and Begin in the same way.
		/// </summary>
		public const string ManualCompleteSF = "On_ManualCompleteSF";
		public const string Complete = "On_Complete";
		public const string CompleteSF = "On_CompleteSF";
		public const string CompleteLate = "On_LateComplete";
		public const string Delay = "On_Delay";
		public const string Skip = "On_Skip";
		public const string Miss = "On_Miss";
		public const string MissedWithoutAttempt = "On_MissedWithoutAttempt";
		public const string EndOfTrip = "On_EndOfTrip";
		public const string ForceEndOfTrip = "On_ForceEOT";
		public const string ManualArrive = "On_ManualArrive";
        public const string NewRouteRecv = "On_NewRouteRecv";
        public const string Break = "On_Break";
        public const string UnAssign = "On_UnAssign";
        public const string ManualDeliver = "On_ManualDeliver";
        public const string ManualSVCPu = "On_ManualSvcPu";

		//Mobile Forms
		public const string Begin = "On_Begin";
		public const string BeginSF = "On_BeginSF";
		public const string Leave = "On_Leave";
		public const string AddLineItem = "On_AddLineItem";
        public const string MeasureChange = "On_MeasureChange";


        /// <summary>
        /// Appends "SF", e.g. "On_Complete" becomes "On_CompleteSF".
        /// </summary>
        public static string ToSummaryFormAction(string formAction)
		{
			// A null input gives just "SF", because C# concatenation treats null as an empty
			// string.
			return (formAction + SF_Suffix);
		}

		/// <summary>
		/// Being an extension, it can be called as action.IsSummaryForm(). A null action throws
		/// NullReferenceException at Trim.
		/// </summary>
		public static bool IsSummaryForm(this string action)
		{
			// The test ignores case and surrounding spaces, e.g. " on_beginsf " counts as a
			// summary form.
			return (action.Trim().ToUpper().EndsWith(SF_Suffix));
		}

        /// <summary>
        /// Non-summary actions gain the suffix, so "On_Begin" becomes "On_BeginSF" and back again.
        /// Calling it twice returns the start value only when the suffix is an uppercase "SF" and
        /// the base key doesn't end in 'S' or 'F'.
        /// </summary>
        public static string SFOppositeAction(string action) {
		    // TrimEnd removes any trailing run of 'S' and 'F' characters, not just one suffix,
		    // e.g. "On_CompleteSF" becomes "On_Complete". The removal is case-sensitive, so a
		    // lowercase suffix passes the check but stays on.
		    return IsSummaryForm(action) ? action.TrimEnd(SF_Suffix.ToCharArray()) : ToSummaryFormAction(action);
		}

        /// <summary>
        /// It is private and used only by the helpers above, so callers can't depend on the suffix
        /// text directly.
        /// </summary>
        private const string SF_Suffix = "SF";
        public const string ExceedTripDistance = "On_ExceedTripDistance";
        public const string BadScan = "On_BadScan";
        public const string DuplicateScan = "On_DuplicateScan";

		// GeoCodes
		public const string GeoEnroute = "On_GeoEnroute";
		public const string GeoArrive = "On_GeoArrive";
		public const string GeoMiss = "On_GeoMiss";
		public const string GeoSkip = "On_GeoSkip";
		public const string GeoDelay = "On_GeoDelay";
		public const string GeoLateArrival = "On_GeoLateArrival";
		public const string GeoMWA = "On_GeoMissedWithoutAttempt";
		public const string GeoComplete = "On_GeoComplete";
        public const string UnloadCartComplete = "On_UnloadcartComplete";

		// Names callers use for the actions above (route, stop and job events, and the mobile-form
		// actions of stops).
		public const string OnNone = NONE;
		/// <summary>
		/// Aliases share strings, so OnArrive and StopOnArrive are both "On_Arrive". A comparison
		/// can't tell which name a caller used.
		/// </summary>
		public const string OnArrive = Arrive;
		public const string OnManualArrive = ManualArrive;
		public const string OnExceedTripDistance = ExceedTripDistance;
		public const string OnGeoEnroute = GeoEnroute;
		public const string OnGeoArrive = GeoArrive;
		public const string OnGeoComplete = GeoComplete;
		public const string JobOnBegin = Begin;
		public const string JobOnComplete = Complete;
		public const string RouteOnDelay = Delay;
		public const string RouteOnEndOfTrip = EndOfTrip;
		public const string RouteOnForceEot = ForceEndOfTrip;
		/// <summary>
		/// This has the same value as OnExceedTripDistance, "On_ExceedTripDistance".
		/// </summary>
		public const string RouteExceedTripDistance = ExceedTripDistance;
		public const string StopOnEnroute = Enroute;
		public const string StopOnArrive = Arrive;
		public const string StopOnLateArrival = ArriveLate;
		public const string StopOnManualArrive = ManualArrive;
		public const string StopOnBegin = Begin;
		public const string StopOnBreak = Break;
		public const string StopOnDelay = Delay;
		public const string StopOnComplete = Complete;
		public const string StopOnSkip = Skip;
		public const string StopOnMiss = Miss;
		public const string StopOnMissedWithoutAttempt = MissedWithoutAttempt;
		public const string StopOnGeoEnroute = GeoEnroute;
		public const string StopOnGeoArrive = GeoArrive;
		public const string StopOnGeoLateArrival = GeoLateArrival;
		public const string StopOnGeoDelay = GeoDelay;
		public const string StopOnGeoComplete = GeoComplete;
		public const string StopOnGeoSkip = GeoSkip;
		public const string StopOnGeoMiss = GeoMiss;
		/// <summary>
		/// These take their values from MobileFormActions, so those members must be constants there
		/// for this class to compile.
		/// </summary>
		public const string StopBegin = MobileFormActions.StopBegin;
		public const string CustomerStopDone = MobileFormActions.StopDone;
		public const string CustomerStopEnd = MobileFormActions.StopEnd;
		public const string DepartCenter = MobileFormActions.DepartCenter;
		public const string ArriveCenter = MobileFormActions.ArriveAtFinalDepot;
		public const string StopOnReceipt = MobileFormActions.ReceiveBegin;
		public const string StopOnReceiptEnd = MobileFormActions.ReceiveEnd;
	}
}
