/*
 * Holds the image file names that the inspection screens use for menu icons, asset-type icons,
 * defect-status icons and action buttons, all as compile-time string constants. AssetStateUtil,
 * AvailableStatusesForInspectionForm and the tier models write many of the same file names as
 * string literals rather than referencing these constants, so renaming a file here alone does not
 * reach those callers.
 */
namespace Ralbebex.Mobile.Ui.Dvir.Constants
{
    public class DvirImages
    {
        #region MainMenu
        /// <summary>
        /// Main-menu icons share a "MainMenu_" prefix in both the constant name and the file name.
        /// </summary>
        public const string MainMenu_Activate = "MainMenu_Activate.png";
        public const string MainMenu_Login = "MainMenu_Login.png";
        public const string MainMenu_Gps = "MainMenu_Gps.png";
        public const string MainMenu_Comm = "MainMenu_Comm.png";
        public const string MainMenu_About = "MainMenu_About.png";
        public const string MainMenu_Dotts = "MainMenu_Dotts.png";
        #endregion MainMenu

        //General
        public const string RalbebexLogo = "ralbebex_logo.png";
        public const string Key = "key_icon.png";
        public const string Application_Icon = "AppIcon.png";

        //Expanded PreTrips
        public const string AssetTruck = "asset_tractor.png";
        public const string AssetTrailer = "asset_trailer.png"; 
        public const string AssetDolly = "asset_dolly.png";
        /// <summary>
        /// blank.png is what the previous-state images fall back to, while empty.png marks a
        /// current state with no value, so the two are not interchangeable.
        /// </summary>
        public const string NoIcon = "blank.png";
        public const string BadStatus = "bad.png";
        /// <summary>
        /// The "_last" files are the greyed variants that AssetStateUtil picks when its
        /// disableImage flag is true, one for each of good, warning and bad.
        /// </summary>
        public const string BadStatusDisabled = "bad_last.png";
        public const string BadStatusSimple = "bad_simple.png";
        public const string EmptyStatus = "empty.png";
        /// <summary>
        /// The "_simple" set covers bad, empty and good, but there is no simple variant for the
        /// warning state apart from the one below.
        /// </summary>
        public const string EmptyStatusSimple = "empty_simple.png";
        public const string GoodStatus = "good.png";
        public const string GoodStatusDisabled = "good_last.png";
        public const string GoodStatusSimple = "good_simple.png";
        public const string WarningStatus = "warning.png";
        public const string WarningStatusDisabled = "warning_last.png";
        public const string WarningStatusSimple = "warning_simple.png";
        public const string Signature = "FD_Sign.png";
        public const string Delete = "delete.png";
        public const string Odometer = "dashboard.png";
        public const string Note = "note.png";
        public const string GreenNote = "note_green.png";

        public const string ScanImage = "Scan.png";

        //Actions
        public const string Back = "ic_action_previous_item.png";
        public const string Cancel = "ic_action_cancel.png";
        public const string Next = "ic_action_next_item.png";
        public const string Done = "ic_action_accept.png";
        public const string Settings = "ic_action_settings.png";
        public const string Undo = "ic_action_undo.png";
        public const string Drop = "ic_action_drop_icon.png";
        /// <summary>
        /// The white variants pair with Back, Next and Cancel only.
        /// </summary>
        public const string BackWhite = "ic_action_previous_item_white.png";
        public const string NextWhite = "ic_action_next_item_white.png";
        public const string CancelWhite = "ic_action_cancel_white.png";
    }
}
