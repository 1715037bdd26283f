using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Enums
{
    /// <summary>
    /// Wire values for XmlSerializer come from the XmlEnum strings, while casts from int use the
    /// member values. Members 0 to 20 are numbered by position, so inserting or reordering one of
    /// them shifts every later implicit value. From 90 on, values are explicit, and 21 to 89 are
    /// unassigned.
    /// </summary>
    public enum RoutingStatus
    {

        /// <summary>
        /// Item is unknown.
        /// </summary>
        [XmlEnum("0")]
        UNKNOWN,

        /// <summary>
        /// Item is pending.
        /// </summary>
        [XmlEnum("1")]
        PENDING,

        /// <summary>
        /// Driver is enroute to the item.
        /// </summary>
        [XmlEnum("2")]
        ENROUTE,

        /// <summary>
        /// Driver has arrived to the item.
        /// </summary>
        [XmlEnum("3")]
        ARRIVE,

        /// <summary>
        /// Item has been performed.
        /// </summary>
        [XmlEnum("4")]
        COMPLETE,

        /// <summary>
        /// Item is delayed (this is not changed to complete when the status changes).
        /// </summary>
        [XmlEnum("5")]
        DELAYED,

        /// <summary>
        /// Driver has missed the item.
        /// </summary>
        [XmlEnum("6")]
        MISSED,

        /// <summary>
        /// Driver has skipped the item.
        /// </summary>
        [XmlEnum("7")]
        SKIP,

        /// <summary>
        /// No freight available for the item.
        /// </summary>
        [XmlEnum("8")]
        NOFREIGHT,

        /// <summary>
        /// Customer has refused the item.
        /// </summary>
        [XmlEnum("9")]
        REFUSED,

        /// <summary>
        /// Item has been returned (to the depot).
        /// </summary>
        [XmlEnum("10")]
        RETURNED,

        /// <summary>
        /// Item has an exception.
        /// </summary>
        [XmlEnum("11")]
        EXCEPTION,

        /// <summary>
        /// Driver has temporarily stopped along the route.
        /// </summary>
        [XmlEnum("12")]
        SPOT,

        /// <summary>
        /// Driver has dropped off a trailer.
        /// </summary>
        [XmlEnum("13")]
        DROP,

        /// <summary>
        /// Driver has picked up a trailer.
        /// </summary>
        [XmlEnum("14")]
        HOOK,

        /// <summary>
        /// Driver has departed the item.
        /// </summary>
        [XmlEnum("15")]
        DEPART,

        /// <summary>
        /// Driver has completed the route.
        /// </summary>
        [XmlEnum("16")]
        ENDOFTRIP,

        /// <summary>
        /// Driver has or marks that he is beginning a route.
        /// </summary>
        [XmlEnum("17")]
        BEGIN,

        /// <summary>
        /// Driver has left the item.
        /// </summary>
        [XmlEnum("18")]
        LEAVE,

        /// <summary>
        /// Driver has missed the item without making an attempt.
        /// </summary>
        [XmlEnum("19")]
        MISSWITHOUTATTEMPT,

        /// <summary>
        /// Driver has departed a pickup stop leaving the job incomplete.
        /// </summary>
        [XmlEnum("20")]
        DEPPICKUPNOTCOMPLETE,

        /// <summary>
        /// Driver has entered a geofence.
        /// </summary>
        [XmlEnum("90")]
        INGEOFENCE = 90,

        /// <summary>
        /// Driver has exited a geofence.
        /// </summary>
        [XmlEnum("91")]
        OUTGEOFENCE = 91,
        /// <summary>
        /// The stop status manually changed to delivered.
        /// </summary>
        [XmlEnum("92")]
        MANUALDEL = 92,

        /// <summary>
        /// An unplanned stop was added to the device via an HHC.
        /// </summary>
        [XmlEnum("93")]
        ADDED = 93,

        /// <summary>
        /// The stop has a signature.
        /// </summary>
        [XmlEnum("94")]
        SIGNATURE = 94,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        [XmlEnum("95")]
        MISSED_RETURN_TO_STORE = 95,

        /// <summary>
        /// The freight is loaded and ready to be delivered.
        /// </summary>
        [XmlEnum("96")]
        LOADED_IN_DEVICE = 96,

        /// <summary>
        /// The stop is inactive.
        /// </summary>
        [XmlEnum("97")]
        INACTIVE = 97,
        /// <summary>
        /// The stop is unplanned.
        /// </summary>
        [XmlEnum("98")]
        UNPLANNED = 98,
        /// <summary>
        /// The stop is unscheduled (the time of the stop is unknown).
        /// </summary>
        [XmlEnum("99")]
        UNSCHEDULED = 99,
        /// <summary>
        /// The trip failed through the routing service.
        /// </summary>
        [XmlEnum("100")]
        FAILEDROUTE = 100,
        /// <summary>
        /// DEPRECATED
        /// </summary>
        [XmlEnum("101")]
        RESCHEDULED = 101,
        /// <summary>
        /// DEPRECATED
        /// </summary>
        [XmlEnum("102")]
        DELAYCOMPLETE = 102,
        /// <summary>
        /// DEPRECATED
        /// </summary>
        [XmlEnum("103")]
        ABANDONED = 103,
        /// <summary>
        /// Tells the server to recompute the address of this stop.
        /// </summary>
        [XmlEnum("104")]
        NEWGEOCODE = 104,
        /// <summary>
        /// DEPRECATED
        /// </summary>
        [XmlEnum("111")]
        GROUPED = 111,
        /// <summary>
        /// The mobile application has kept this stop open after reaching its geofence.
        /// </summary>
        [XmlEnum("201")]
        KEPT_OPEN = 201,
        /// <summary>
        /// No longer used as a trip report. (ie REOPENED is now only sent as an event/array-result)
        /// </summary>
        [XmlEnum("202")]
        REOPENED = 202,
        /// <summary>
        /// The mobile application paused the trip, or trip pause was supported and executed by the mobile application.  
        /// </summary>
        [XmlEnum("203")]
        PAUSED = 203,
        /// <summary>
        /// The mobile application represents a brand new trip to the server (probably rarely used)
        /// 	 
        /// </summary>
        [XmlEnum("204")]
        NEW = 204,
        /// <summary>
        /// No longer used as a trip report. (ie TRANSFERRED is now only sent as an event/array-result)
        /// </summary>
        [XmlEnum("205")]
        TRANSFERRED = 205,
        /// <summary>
        /// The storage unit/location was found 
        /// </summary>
        [XmlEnum("301")]
        FOUND = 301,
        /// <summary>
        /// The storage unit/location was not found 
        /// </summary>
        [XmlEnum("302")]
        NOT_FOUND = 302,
        /// <summary>
        /// The pallet/trupak was assigned 
        /// </summary>
        [XmlEnum("303")]
        ASSIGNED = 303,
        // Values that only callers name.
        Accepted = 1000,
        Actual = 1002,
        Attempted = 1003,
        BackToPending = 1004,
        BadAddress = 1005,
        BreakDelivery = 1007,
        Canceled = 1009,
        Cancelled = 1010,
        CancelStop = 1011,
        Closed = 1012,
        ClosedDuringJob = 1013,
        CloseException = 1014,
        COMPLETE_WITH_EXCEPTION = 1015,
        CompleteCancelStop = 1016,
        CompleteFinaldepot = 1017,
        Created = 1019,
        Deferred = 1020,
        DelayEnded = 1021,
        delivered = 1022,
        Delivered = 1023,
        DeliveredWorkflowCompletion = 1024,
        DepartedDeferred = 1025,
        DepartedEnRoute = 1026,
        DepartedFromTravel = 1027,
        Dependency = 1028,
        Drep = 1030,
        ExceptionInComplete = 1032,
        ExceptionItem = 1033,
        ExceptionSavedByDriver = 1035,
        Failure = 1036,
        FutureExceptionOnAttempt = 1038,
        GEO = 1039,
        Incomplete = 1041,
        InComplete = 1042,
        INCOMPLETE = 1043,
        InService = 1045,
        InTransit = 1046,
        InYard = 1047,
        JobAndItemBegin = 1048,
        ManuallyModified = 1049,
        MERCH = 1050,
        MerchArrived = 1051,
        MerchAtWork = 1052,
        MissedWarning = 1053,
        MissedWithArrival = 1054,
        MWA = 1055,
        NA = 1056,
        Na = 1057,
        NONMANIFEST = 1058,
        NotVisited = 1059,
        OnBreak = 1060,
        OnLightActivity = 1061,
        OnRoute = 1062,
        OnSite = 1063,
        OnTrip = 1064,
        Open = 1065,
        OUT_LOADING = 1066,
        PartialSuccess = 1067,
        Planned = 1070,
        PreTrip = 1071,
        R4 = 1072,
        Ready = 1073,
        Reject = 1074,
        RejectSavedByDriver = 1075,
        Remaining = 1076,
        ReopenedSent = 1077,
        RequiredPendingActivity = 1078,
        Resumed = 1079,
        RunOut = 1080,
        SavedByDriver = 1081,
        Scheduled = 1082,
        SCHEDULED = 1083,
        Serving = 1084,
        ShippedOnDelivery = 1085,
        Short = 1086,
        Standby = 1087,
        Started = 1088,
        StartedService = 1089,
        Success = 1090,
        TRIP_STARTED = 1092,
        TROUT = 1093,
        Unassigned = 1094,
        Undeliverable = 1095,
        Undelivered = 1096,
        Updated = 1098,
        Validated = 1099,
        Verified = 1100,
        Visited = 1101,
        Voided = 1102,
        WorkComplete = 1104,
        WrongAddress = 1105,
        COLLECTED_AS_LOOSE = 1106,
    }
}
