/*
 * Integer and string code tables for schedule entries, statuses, scans, contacts, transfers and
 * service actions, plus small converters from Core.Enums.ReconcileType into these codes. The
 * values are not contiguous, and several names are aliases that share a value with another name,
 * so a switch cannot list a name and its alias as separate cases. Because these are const fields,
 * C# copies their values into the code that uses them, so changing a value takes effect only after
 * that code is rebuilt.
 */
namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    /// <summary>
    /// The codes have gaps (3, 7, 8, 10 and others are unused here), and SafetyInspection (14) is
    /// declared after OffClock (15).
    /// </summary>
    public class ScheduleEntryType
    {
        public const int Logon = 1;
        public const int CheckOut = 2;
        public const int DepartCenter = 4;
        public const int Transit = 5;
        public const int Stop = 6;
        public const int ArriveCenter = 9;
        public const int CheckIn = 11;
        public const int Logout = 12;
        public const int OffClock = 15;
        public const int SafetyInspection = 14;
        public const int ExtendedStop = 16;
        public const int DepartureReconcile = 17;
        public const int ArrivalReconcile = 18;
        public const int Activity = 19;
        public const int Transfer = 20;
        public const int LoadCart = 21;
        public const int Init = 25;
        public const int QuickTurn = 27;
        public const int Layover = 28;
        public const int QuickTurnArrivalReconcile = 29;
        public const int QuickTurnDepartureReconcile = 30;

        // Other names the schedule manager uses for the codes above.
        public const int StartTrip = DepartCenter;
        /// <summary>
        /// One declaration defines two aliases that both equal 14.
        /// </summary>
        public const int PretripInspection = SafetyInspection, PreTrip = SafetyInspection;
        public const int Traveling = Transit;
        public const int StopSimple = Stop;
        public const int ExtStop = ExtendedStop;
        public const int ReturnToBase = ArriveCenter;
        public const int EndTrip = CheckIn;
        public const int EndDepot = Logout;
        public const int BreakOffDuty = OffClock;
        public const int DriverActivity = Activity;
        /// <summary>
        /// ReconcileAdHoc equals the quick-turn arrival code 29, not the departure code 30.
        /// </summary>
        public const int ReconcileAdHoc = QuickTurnArrivalReconcile;

        /// <summary>
        /// isAdHoc picks the quick-turn pair (29/30) or the ordinary pair (18/17). Any type other
        /// than Arrival yields the departure code, so (Arrival, true) gives 29 and (Departure,
        /// false) gives 17.
        /// </summary>
        static public int Convert(Core.Enums.ReconcileType type, bool isAdHoc)
        {
            if (isAdHoc)
            {
                return type == Core.Enums.ReconcileType.Arrival ? ScheduleEntryType.QuickTurnArrivalReconcile : ScheduleEntryType.QuickTurnDepartureReconcile;
            }
            else
            {
                return type == Core.Enums.ReconcileType.Arrival ? ScheduleEntryType.ArrivalReconcile : ScheduleEntryType.DepartureReconcile;
            }
        }

        /// <summary>
        /// True only for 6 or 16, so the StopSimple and ExtStop aliases also count.
        /// </summary>
        static public bool IsStopOrExtendedStop(int typeId)
        {
            return typeId == ScheduleEntryType.Stop || typeId == ScheduleEntryType.ExtendedStop;
        }
    }

    /// <summary>
    /// The use of a stop's location as the route reply gives it.
    /// </summary>
    public class LocationUse
    {
        public const int Stop = 1;
    }

    /// <summary>
    /// Entry status codes run from 1 to 8 with no gaps.
    /// </summary>
    public class ScheduleEntryStatusType
    {
        public const int Schedule = 1;
        public const int Enroute = 2;
        public const int Skipped = 3;
        public const int Arrived = 4;
        public const int Completed = 5;
        public const int Missed = 6;
        public const int KeptOpen = 7;
        public const int Departed = 8;

    }

    public class ServiceLevelType
    {
        public const int Item = 1;
        public const int Pallet = 2;
    }

    public class ReconcileType
    {
        public const int Arrival = 1;
        public const int Departure = 2;

        /// <summary>
        /// Every value other than Arrival, not just Departure, maps to Departure (2).
        /// </summary>
        static public int Convert(Core.Enums.ReconcileType reconcileType)
        {
            return reconcileType == Core.Enums.ReconcileType.Arrival ? ReconcileType.Arrival : ReconcileType.Departure;
        }

    }

    public class ScanType
    {
        public const int NoData = 1;
        public const int Invalid = 2;
        public const int Error = 3;
        public const int OrderEntry = 4;
        public const int NextStop = 5;
        public const int Select = 6;
        public const int ServiceStop = 7;
        public const int Add = 8;
        public const int ManageSchedule = 9;
        public const int ReviewService = 10;
        public const int Load = 11;
        public const int Receive = 12;
    }

    public class ScanObjectType
    {
        public const int OrderItem = 1;
    }

    public class ContactEmailType
    {
        /// <summary>
        /// Contact type codes are strings, so they are compared as text rather than as numbers.
        /// </summary>
        public const string Primary = "1";
        public const string Secondary = "2";
        public const string Work = "3";
        public const string Personal = "4";
        public const string Other = "5";
    }

    public class ContactPhoneType
    {
        public const string Primary = "1";
        public const string Secondary = "2";
        public const string Work = "3";
        public const string Home = "4";
        public const string Mobile = "5";
        public const string Other = "6";
        /// <summary>
        /// Cell uses "1000", outside the 1 to 6 range of the other phone types.
        /// </summary>
        public const string Cell = "1000";

    }

    public class UnexpectedEntryRecordType
    {
        public const int Unknown = 0;
        public const int Service = 1;
        public const int Departure = 2;
        public const int Arrival = 3;
        /// <summary>
        /// Standard is an alias of Service and equals 1.
        /// </summary>
        public const int Standard = Service;

        /// <summary>
        /// Unlike ReconcileType.Convert, a value that is neither Arrival nor Departure maps to
        /// Unknown (0) instead of being treated as a departure.
        /// </summary>
        static public int Convert(Core.Enums.ReconcileType reconcileType)
        {
            switch (reconcileType)
            {
                case Core.Enums.ReconcileType.Arrival:
                    return UnexpectedEntryRecordType.Arrival;

                case Core.Enums.ReconcileType.Departure:
                    return UnexpectedEntryRecordType.Departure;

                default:
                    return UnexpectedEntryRecordType.Unknown;
            }
        }
    }

    public class TransferStatusType
    {
        /// <summary>
        /// Zero is the unknown transfer state, and OutPartial (3) is kept distinct from a full Out
        /// (2).
        /// </summary>
        public const int Unknown = 0;
        public const int In = 1;
        public const int Out = 2;
        public const int OutPartial = 3;

    }

    public class ServiceRecordActionType
    {
        public const int Fulfilled = 1;
        public const int Closed = 2;
        public const int Accepted = 3;
        public const int Rejected = 4;
    }
}
