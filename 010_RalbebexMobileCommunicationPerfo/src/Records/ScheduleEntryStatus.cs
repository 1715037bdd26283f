namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// Type ids of the ScheduleEntryStatus records written for a stop.
    /// </summary>
    public static class ScheduleEntryStatus
    {
        public const int Enroute = 1;
        public const int Arrival = 2;
        public const int Departure = 3;
        public const int Miss = 4;
        public const int Skip = 5;
        public const int StopKeptOpen = 6;
    }

    /// <summary>
    /// Schedule entry type 6 is a stop (RouteResponseBuilder, NewStopManager).
    /// </summary>
    public enum ScheduleEntryTypeId
    {
        MLX = 6
    }

    /// <summary>
    /// A transferred-in record carries 1 (NewStopManager); a transferred-out one 2.
    /// </summary>
    public enum TransferStatus
    {
        In = 1,
        Out = 2
    }

    public enum ServiceAction
    {
        Accepted = 1,
        Rejected = 2
    }

    /// <summary>
    /// Serviced by piece (1) or on a pallet (2), as ReconcileUtil writes it.
    /// </summary>
    public enum LevelServicedType : ushort
    {
        Piece = 1,
        Pallet = 2
    }

    /// <summary>
    /// One digit of the odometer setting: the start, end and per-stop digits of
    /// Start/End/StopOdometer that each calculation stands for.
    /// </summary>
    public enum OdometerCalculation
    {
        FromPrevious = 1,
        ToCenter = 2,
        FromCenter = 3
    }

    /// <summary>
    /// The application mode a 2020 login reply sets: the app stays in T2020 mode.
    /// </summary>
    public enum ApplicationModes
    {
        EOT = (int)Core.Enums.ApplicationMode.T2020
    }

    /// <summary>
    /// Scan type of a ScanHistoryRecord.
    /// </summary>
    public enum ScanCode
    {
        OrderServiced = 1
    }
}
