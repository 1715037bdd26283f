namespace Ralbebex.Mobile.Dvir.Model.Enums
{
    /// <summary>
    /// Several of these enums are stored as their name strings, so renaming a member changes stored
    /// values.
    /// </summary>
    public class ModelEnums
    { 
        public enum AssetErrorCode
        {
            /// <summary>
            /// Explicit numbers keep codes stable; reordering members does not change them.
            /// </summary>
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
            /// UNDETERMINED is first, so it is the default value (0) and the state a reset form
            /// gets.
            /// </summary>
            UNDETERMINED,
            AVAILABLE,
            SAFE,
            UNSAFE,
            COMPLETE,
            REVIEWABLE
        }

        public enum AssetTypeEnum
        {
            TRUCK,
            TRAILER,
            DOLLY
        }


        public enum DefectState
        {
            /// <summary>
            /// UNSELECTED is the default (0) and the state every reset point gets.
            /// </summary>
            UNSELECTED,
            NODEFECT,
            DEFECT,
            CRITICALDEFECT
        }

        public enum GPSState
        {
            IGNORE,
            START,
            STOP
        }

        public enum InspectionFormality
        {
            FORMAL,
            INFORMAL
        }

        public enum InspectionType
        {
            PRETRIP,
            MIDTRIPHOOK,
            POSTTRIP,
            MECHANICREPAIR,
            REVIEW,
            COMPLETE,
            MIDTRIPDROP
        }

        public enum OrgConfig
        {
            Unknown,
            NoDefects,
            FormalInspection,
            DefectPictureRequired
        }
    }
}
