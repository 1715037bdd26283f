/*
 * Defines the numeric codes that identify each wireless message type, many alias names that share
 * those codes, and helpers that parse a command name and render its number as text.
 * WGlnCommHelper.IsValidResponse compares a reply's Type with ToIntString of the expected command,
 * so the numbers here decide which replies are accepted. The codes fall into bands: low numbers
 * for route and stop operations, 200-399 for scan and dispatch, 901-903 for alternate login,
 * 1001-1007 for inspections, 2001 for media and 9999 for unknown.
 */
using System;


namespace Ralbebex.Mobile.Communication.Enums
{
    /// <summary>
    /// GARVEVEX wGLN wireless commands
    /// </summary>
    /// <remarks>
    /// +1000 array command indexes considered reserved for MWDSG IV/V.
    /// Mobile V3 commands are mapped in the 1-500 array.
    /// Mobile V4 commands are mapped in the 2000 array.
    /// </remarks>
    public enum Commands
    {
        /// <summary>
        /// Each value is sent and compared as its decimal text, so changing any number changes what
        /// goes on the wire and which replies match.
        /// </summary>
        Login = 1,
        RequestRoute = 2,
        Poll = 3,
        Gps = 4,
        Depart = 5,
        Enroute = 6,
        Arrive = 7,
        Complete = 8,
        Missed = 9,
        Skip = 10,
        Begin = 11,
        Leave = 12,

        Signature = 13,

        Exception = 14,

        /// <summary>
        /// The values are not contiguous. 15-18, 22-23 and 34-35 are unused, so Enum.IsDefined is
        /// false for them, and Parse of such a number still returns the raw value.
        /// </summary>
        EndofTrip = 19,
        NewRouteAck = 20,
        NewRouteReadAck = 21,

        UnassignOrder = 24,
        TextMessage = 25,
        UnplannedStop = 26,
        UpdateResource = 27,

        Pending = 28,
        DeviceRegistration = 29,

        SkipJob = 30,
        MissJob = 31,
        Logout = 32,
        Acknowledgment = 33,

        TrackingGps = 36,
        WirelessStop = 37,

        AuthTicket = 40,
        Delay = 41,
        Sync = 42,

        Reconcile = 44,
        MissWithoutAttempt = 45,
        UpdateJob = 46,
        UpdateItem = 47,
        ManageStop = 48,
        SOS = 49,
        GetProfile = 50,
        SetTime = 51,

        DeviceConnect = 53,
        Glympse = 54,

        AbandonRoute = 57,
        VerifyPhoneNumber = 58,
        MissedDueToReconcile = 59,

        Image = 70,
        FieldData = 71,
        ScanRouteSubmit = 200,
        ScanRouteValidate = 201,
        VoidStop = 205,
        OffClock = 206,
        DriverActivity = 207,

        GroupStops = 301,
        AcceptStop = 302,
        VehicleChange = 303,
        ConfirmLoad = 304,
        RouteVerify = 305,
        AdHocPayment = 306,
        UngroupStop = 307,
        DepartStop = 308,
        StopResequence = 309,
        TransferStopsIn = 310,
        TransferStopsOut = 311,
        PaymentsReconcile = 312,
        RejectStop = 313,

        ReceiptDataReady = 399,

        /// <summary>
        /// Inspection commands take 1001-1007. The V3 logins at 901-903 are declared after them but
        /// sort below them.
        /// </summary>
        RequestInspectionAsset = 1001,
        SubmitInspection = 1002,
        RequestMultipleInspectionAsset = 1003,
        RequestPreviousAssetLifeCycle = 1004,
        SubmitUnsafeInspection = 1005,
        RequestAssetReviewInspection = 1006,
        SubmitReviewInspection = 1007,

        // V3
        AltLogin = 901,
        AltLogout = 902,

        // V4
        UploadImageMedia = 2001,

        /// <summary>
        /// CommandsUtil.Parse returns this value on failure. None, NONE, UNKNOWN, UnknownCommand,
        /// CMD_MSG_UNKNOWN and All are all this same 9999.
        /// </summary>
        Unknown = 9999,

        // Other names the code uses for the commands above; each is the same wire value, so a
        // request and its reply meet.
        Request = 0,
        /// <summary>
        /// An alias compares equal to its target: Commands.ARRIVED == Commands.Arrive, since both
        /// are 7. Enum.ToString on a shared value may print any of its names, so the printed name
        /// cannot tell aliases apart. A switch also cannot list two names with the same value as
        /// separate cases.
        /// </summary>
        Connect = Login, ConnectedLogon = AltLogin, CMD_MSG_LOGIN = Login,
        INFO = RequestRoute, RouteRequest = RequestRoute, CMD_MSG_REQUESTROUTE = RequestRoute,
        Routing_ReportRoute = RequestRoute, GetMobileConfigsResponse = RequestRoute, GetSummaryForms = RequestRoute,
        CMD_MSG_POLL = Poll,
        SENDGPS = Gps, WGlnGPSReq = Gps, SENDGPSON = TrackingGps,
        TRIP_STATUS = Enroute, En_Route = Enroute,
        ARRIVED = Arrive, ARRIVESTOP = Arrive, ArriveStop = Arrive, Stop_Arrive = Arrive,
        MCMD_STOPOPEN = Arrive, STARTWORKTIMERCHANDISER = Arrive,
        COMPLETE_STOP = Complete, COMPLETESTOP = Complete, MCMD_MDONE = Complete,
        StopCarrierComplete = Complete, IntentComplete = Complete, BROADCASTSTATUSUPDATE = Complete,
        Status = Complete,
        MISS = Missed, MCMD_MSTOP = Missed, MissStop = Missed, MISSSC_RQST = Missed,
        ARRIVEGEOSTOP = Missed,
        MCMD_SKIP = Skip, OnSkip = Skip,
        STARTROUTE = Begin, StartTrip = Begin, BEGIN_EXP_TRACK = Begin,
        LEAVE_STOP = Leave, LeaveStop = Leave,
        END_OF_TRIP = EndofTrip, EndOfTrip = EndofTrip, SendEot = EndofTrip, CMD_MSG_ENDOFTRIP = EndofTrip,
        WGlnTextMessage = TextMessage, CommIncommingTextMesseges = TextMessage, CMD_MSG_TEXT_MESSAGE = TextMessage,
        CMD_MSG_LOGOUT = Logout,
        WGlnAck = Acknowledgment,
        WIRELESS_STOP = WirelessStop, STOPSTATUS = WirelessStop,
        DelayRouteException = Delay,
        SyncReq = Sync, CMD_MSG_SYNC = Sync, GetMobileConfigsBeginDayResponse = Sync,
        RECONCILE = Reconcile,
        MISS_BY_WILL_PICKUP = MissWithoutAttempt, MCMD_MWA = MissWithoutAttempt,
        UPDATE_JOB = UpdateJob, UPD_JOB = UpdateJob, UpdateJobStatus = UpdateJob, Goods = UpdateJob,
        CompleteJob = UpdateJob, JOBCMPL = UpdateJob,
        ADD_STOP = ManageStop, ADDSTOPONROUTE = ManageStop, UpdateStopStatus = ManageStop,
        CMD_MSG_GETPROFILE = GetProfile, WglnProfileResponse = GetProfile,
        DeviceConnectReq = DeviceConnect, CMD_MSG_DEVICE_CONNECT = DeviceConnect,
        CMD_MSG_VERIFY_PHONE_NUMBER = VerifyPhoneNumber,
        MISS_DUE_TO_RECONCIILE = MissedDueToReconcile, MCMD_MDR = MissedDueToReconcile,
        ReconcileStop = MissedDueToReconcile,
        WGlnImageRequest = Image,
        SENDROUTEFIELDDATA = FieldData, INCOMPLETEGEOSTOPWITHFIELDDATA = FieldData,
        LOADLISTSCAN = ScanRouteSubmit, CMD_MSG_SCAN_ROUTE_JOB = ScanRouteSubmit,
        LOADLISTSCAN_VALIDATE = ScanRouteValidate, CMD_MSG_SCAN_ROUTE_SUBMIT_JOB = ScanRouteValidate,
        STOP_VOIDED = VoidStop, NOTIFYVOID = VoidStop, Void = VoidStop,
        DispatchAcceptStop = AcceptStop, INITSC_RQST = AcceptStop,
        DispatchRejectStop = RejectStop,
        CHNGVH = VehicleChange,
        CLRPRERFCAUTH = RouteVerify, CMD_MSG_ROUTE_VERIFY = RouteVerify,
        AdhocPayment = AdHocPayment,
        UNGRP = UngroupStop,
        RESEQUENCE = StopResequence, CMD_MSG_STOP_RESEQUENCE = StopResequence,
        TRFR = TransferStopsIn, TransferStops = TransferStopsIn, StopAddOnTransfer = TransferStopsIn,
        TRANSFER_REQUEST = TransferStopsIn,
        UNDOCOMPLETENOTICE = TransferStopsOut, TRAILER_MOVED = TransferStopsOut,
        ReceiptDataAvailable = ReceiptDataReady,
        CT_DVIR_GET_ASSET = RequestInspectionAsset, AssetScanAndLock = RequestInspectionAsset,
        CT_DVIR_POST_INSPECTION_RECORD = SubmitInspection, SendInspectionRecord = SubmitInspection,
        CT_DVIR_POST_ASSET_LIFECYCLE = RequestPreviousAssetLifeCycle,
        AssetGetLifecycleInspectionInfo = RequestPreviousAssetLifeCycle,
        CT_DVIR_POST_UNSAFE_INSPECTION_RECORD = SubmitUnsafeInspection,
        LifecycleInspectionRecord = SubmitUnsafeInspection,
        CT_DVIR_POST_ASSET_REVIEW_LIFECYCLE = RequestAssetReviewInspection,
        ReviewInspectionRecord = RequestAssetReviewInspection,
        CT_DVIR_POST_ASSET_REVIEWED_RCD = SubmitReviewInspection,
        SendReviewedInspectionRecord = SubmitReviewInspection,
        LoginAlt = AltLogin, DriverLogin = AltLogin, CT_DVSC_ALT_DRIVER_LOGIN = AltLogin,
        LogoutAlt = AltLogout, DriverLogout = AltLogout, CT_DVSC_ALT_DRIVER_LOGOUT = AltLogout,
        ImageMedia = UploadImageMedia,
        /// <summary>
        /// All is 9999, not a combination of bits, so it equals only Unknown.
        /// </summary>
        None = Unknown, NONE = Unknown, UNKNOWN = Unknown, UnknownCommand = Unknown,
        CMD_MSG_UNKNOWN = Unknown, All = Unknown,

        /// <summary>
        /// The device's own alternate logout, answered with nothing.
        /// </summary>
        LogoutAlt_Device = 903
    }

    public static class CommandsUtil
    {
        /// <summary>
        /// Accepts a name such as "ARRIVED" or a number such as "7". Enum.Parse is case-sensitive
        /// and trims surrounding spaces. It ORs a comma list, so "Login, Poll" gives 1|3 = 3, which
        /// is Poll.
        /// </summary>
        public static Commands Parse(string cmdStr)
        {
            try
            {
                // A numeric string with no matching member, such as "600", parses without error to
                // (Commands)600 rather than Unknown.
                return (Commands)Enum.Parse(typeof(Commands), cmdStr);
            }
            catch (Exception)
            {
                // Null, empty, overflowing and unknown-name input all throw inside Enum.Parse and
                // end up here.
                return Commands.Unknown;
            }
        }

        /// <summary>
        /// Gives the decimal value, for example Commands.ARRIVED gives "7". IsValidResponse and
        /// UploadImageRequest.Cmd both use it.
        /// </summary>
        public static string ToIntString(this Commands cmd)
        {
            return Convert.ToString((int)cmd);
        }
    }
}
