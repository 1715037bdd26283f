namespace Ralbebex.Mobile.UiControls.Constants
{
    /// <summary>
    /// Contains constant values for images used for the uicontrols.
    /// </summary>
    public class ControlImages
    {
        /// <summary>
        /// The image name for the delete button.
        /// </summary>
        public const string Delete = "delete.png";


        /// <summary>
        /// The asset truck
        /// </summary>
        public const string AssetTruck = "asset_tractor.png";

        /// <summary>
        /// The asset trailer
        /// </summary>
        public const string AssetTrailer = "asset_trailer.png";

        /// <summary>
        /// The asset dolly
        /// </summary>
        public const string AssetDolly = "asset_dolly.png";

        /// <summary>
        /// The arrive arrow
        /// </summary>
        public const string ArriveArrow = "BlueRightArrow.png";

        /// <summary>
        /// The depart arrow
        /// </summary>
        public const string DepartArrow = "BlueLeftArrow.png";

        /// <summary>
        /// The bad status
        /// </summary>
        public const string BadStatus = "bad.png";

        /// <summary>
        /// The empty asset status
        /// </summary>
        public const string EmptyStatus = "empty.png";

        /// <summary>
        /// The good asset status
        /// </summary>
        public const string GoodStatus = "good.png";

        /// <summary>
        /// add item cancel
        /// </summary>
        public const string Cancel = "ic_action_cancel.png";

        /// <summary>
        /// undo action
        /// </summary>
        public const string Undo = "ic_action_undo.png";

        /// <summary>
        /// Up and down arrows each come in three states: disabled, active and inactive. A caller
        /// picks one name of the matching pair, so a rename has to keep all six file names in step
        /// with the bundled images.
        /// </summary>
        public const string UpDisabled = "up_disabled.png";

        public const string DownDisabled = "down_disabled.png";

        /// <summary>
        /// Active state of the up arrow. It pairs with DownActive.
        /// </summary>
        public const string UpActive = "up_active.png";

        public const string DownActive = "down_active.png";

        /// <summary>
        /// Inactive state, as distinct from UpDisabled. Both names are kept, so callers can show
        /// the two states with different images.
        /// </summary>
        public const string UpInActive = "up_inactive.png";

        public const string DownInActive = "down_inactive.png";

        /// <summary>
        /// This value differs from ImageNames.CameraPlus, which points at "FD_Camera.png". Code
        /// that references one class or the other gets a different image.
        /// </summary>
        public const string CameraPlus = "CameraPlus.png";

    }
}
