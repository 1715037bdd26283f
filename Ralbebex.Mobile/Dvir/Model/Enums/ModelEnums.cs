/*
 * Holds the enums the inspection model uses for assets, defects, GPS, inspection kinds and
 * organisation settings, nested in one class. Most of them pair a canonical member with aliases
 * that share its number, so several spellings map to one value. Each implicit member takes the
 * previous member's value plus one.
 */
namespace Ralbebex.Mobile.Dvir.Model.Enums
{
    public class ModelEnums
    { 
        /// <summary>
        /// Codes are explicit: 0 is success, 1000 is a general application error, and 5000 to 5006
        /// are asset errors.
        /// </summary>
        public enum AssetErrorCode
        {
            OK = 0,
            APP_ERROR = 1000,
            ASSET_INACTIVE = 5000,
            ASSET_ID_NOT_VALID = 5001,
            NO_ASSET_FOUND_FOR_ORG = 5002,
            NO_ASSET_FOUND_FOR_SUBORG = 5003,
            ASSETSS_NOT_MODIFIED = 5004,
            ASSET_ADD_FAILED = 5005,
            ASSET_EDIT_FAILED = 5006
        }

        public enum AssetLifeCycleErrorCode
        {
            NO_PREVIOUS_INSPECTION_RECORD = 10001
        }

        public enum AssetState
        {
            /// <summary>
            /// Aliases reuse earlier values, and counting resumes from them: Pending is 0, which
            /// makes AVAILABLE 1, then SAFE 2, UNSAFE 3, COMPLETE 4 and REVIEWABLE 5. An alias with
            /// a different value placed just before an implicit member would shift every later
            /// implicit number.
            /// </summary>
            UNDETERMINED,
            UnDefined = UNDETERMINED,
            Pending = UNDETERMINED,
            AVAILABLE,
            Available = AVAILABLE,
            SAFE,
            Safe = SAFE,
            STANDARD = SAFE,
            UNSAFE,
            Unsafe = UNSAFE,
            Failed = UNSAFE,
            FAILURE = UNSAFE,
            OutOfService = UNSAFE,
            COMPLETE,
            Done = COMPLETE,
            REVIEWABLE,
            // Values that only callers name.
            Deleted = 6,
            /// <summary>
            /// These explicit values, from Deleted at 6 onward, continue from REVIEWABLE's 5. They
            /// stay fixed if the members above change, so the implicit members must stay below 6 to
            /// avoid collisions.
            /// </summary>
            FAILURE_REPAIR = 7,
            DriverDefectCorrected = 8,
            WarningOutOfService = 9,
            DefectCorrected = 10,
            DriverOutOfService = 11,
            Missing = 12,
            InUse = 13,
            Approved = 14,
            NotApproved = 15,
            PartiallyApproved = 16,
            Rejected = UNSAFE,
        }

        public enum AssetTypeEnum
        {
            TRUCK,
            Truck = TRUCK,
            Tractor = TRUCK,
            TRAILER,
            Trailer = TRAILER,
            DOLLY,
            Dolly = DOLLY,
        }


        public enum DefectState
        {
            /// <summary>
            /// Values run UNSELECTED 0, NODEFECT 1, DEFECT 2 and CRITICALDEFECT 3, so the explicit
            /// FIXED at 4 continues the sequence.
            /// </summary>
            UNSELECTED,
            Undefined = UNSELECTED,
            NoValueOrNA = UNSELECTED,
            NotChecked = UNSELECTED,
            Uninspected = UNSELECTED,
            NODEFECT,
            GOOD = NODEFECT,
            GoodStatus = NODEFECT,
            OK = NODEFECT,
            Ok = NODEFECT,
            NoDefect = NODEFECT,
            DEFECT,
            WarningStatus = DEFECT,
            Repair = DEFECT,
            CRITICALDEFECT,
            BadStatus = CRITICALDEFECT,
            Critical = CRITICALDEFECT,
            CRITICAL = CRITICALDEFECT,
            // Values that only callers name.
            FIXED = 4,
        }

        public enum GPSState
        {
            IGNORE,
            None = IGNORE,
            START,
            StartGPS = START,
            STOP,
            StopGPS = STOP,
            // Values that only callers name.
            NewInformal = 3,
            Required = 4,
        }

        public enum InspectionFormality
        {
            FORMAL,
            INFORMAL
        }

        public enum InspectionType
        {
            PRETRIP,
            PreTrip = PRETRIP,
            MIDTRIPHOOK,
            MidTripHook = MIDTRIPHOOK,
            POSTTRIP,
            PostTrip = POSTTRIP,
            MECHANICREPAIR,
            REVIEW,
            COMPLETE,
            /// <summary>
            /// MIDTRIPDROP is 6, so the explicit MIDTRIP at 7 follows without a gap.
            /// </summary>
            MIDTRIPDROP,
            MidTripDrop = MIDTRIPDROP,
            // Values that only callers name.
            MIDTRIP = 7,
            OutOfService = 8,
            DriverPreTrip = 9,
            INFORMAL = 10,
            Inspection = 11,
        }

        public enum OrgConfig
        {
            Unknown,
            NoDefects,
            DefaultZoneToNoDefects = NoDefects,
            FormalInspection,
            DefectPictureRequired,
            EnableDefectPics = DefectPictureRequired,
        }
    }
}
