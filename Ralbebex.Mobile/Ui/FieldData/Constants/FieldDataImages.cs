/*
 * Holds the image file names for the field data icons, such as add, camera, gallery, remove,
 * signature, scan and follow-up; all but two start with FD_.
 */
namespace Ralbebex.Mobile.Ui.FieldData.Constants
{
    public class FieldDataImages
    {
        public const string Add = "FD_Add.png";
        public const string Camera = "FD_Camera.png";
        public const string FollowUp = "FD_FollowUp.png";
        public const string DashedForward = "FD_Forward.png";
        public const string Gallery = "FD_Gallery.png";
        public const string Remove = "FD_Remove.png";
        public const string Signature = "FD_Sign.png";
        public const string Scan = "Scan.png";
        public const string ViewFollowUp = "ic_action.png";
    }
}
