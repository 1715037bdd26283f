using Ralbebex.Mobile.Communication.Perform.Helpers;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// Type ids of the ScheduleEntryStatus records written for a stop, under the names the
    /// schedule manager uses for the codes of ScheduleEntryStatusType.
    /// </summary>
    public static class ScheduleEntryStatus
    {
        public const int Enroute = ScheduleEntryStatusType.Enroute;
        public const int Arrival = ScheduleEntryStatusType.Arrived;
        public const int Departure = ScheduleEntryStatusType.Departed;
        public const int Miss = ScheduleEntryStatusType.Missed;
        public const int Skip = ScheduleEntryStatusType.Skipped;
        public const int StopKeptOpen = ScheduleEntryStatusType.KeptOpen;
    }

    /// <summary>
    /// Schedule entry type 6 is a stop (RouteResponseBuilder, NewStopManager).
    /// </summary>
    public enum ScheduleEntryTypeId
    {
        MLX = ScheduleEntryType.Stop
    }

    /// <summary>
    /// The codes of TransferStatusType, ServiceRecordActionType and ServiceLevelType under the
    /// names the managers use.
    /// </summary>
    public enum TransferStatus
    {
        In = TransferStatusType.In,
        Out = TransferStatusType.Out
    }

    public enum ServiceAction
    {
        Accepted = ServiceRecordActionType.Accepted,
        Rejected = ServiceRecordActionType.Rejected
    }

    public enum LevelServicedType : ushort
    {
        Piece = ServiceLevelType.Item,
        Pallet = ServiceLevelType.Pallet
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
