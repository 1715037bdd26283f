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
        /// Numeric values are the wire codes sent as decimal strings; renumbering breaks server
        /// compatibility.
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

        RequestInspectionAsset = 1001,
        SubmitInspection = 1002,
        RequestMultipleInspectionAsset = 1003,
        RequestPreviousAssetLifeCycle = 1004,
        SubmitUnsafeInspection = 1005,
        RequestAssetReviewInspection = 1006,
        SubmitReviewInspection = 1007,

        // V3
        AltLogin = 901,
        /// <summary>
        /// Client-side command numbers that fall outside the server ranges.
        /// </summary>
        AltLogout = 902,

        // V4
        UploadImageMedia = 2001,

        /// <summary>
        /// Returned by Parse for anything unrecognized.
        /// </summary>
        Unknown = 9999
    }

    public static class CommandsUtil
    {
        public static Commands Parse(string cmdStr)
        {
            try
            {
                // Enum.Parse accepts names and numbers; a number not listed here still parses to
                // an undefined value rather than Unknown.
                return (Commands)Enum.Parse(typeof(Commands), cmdStr);
            }
            catch (Exception)
            {
                return Commands.Unknown;
            }
        }

        /// <summary>
        /// Gives the decimal code, e.g. Gps becomes "4".
        /// </summary>
        public static string ToIntString(this Commands cmd)
        {
            return Convert.ToString((int)cmd);
        }
    }
}
