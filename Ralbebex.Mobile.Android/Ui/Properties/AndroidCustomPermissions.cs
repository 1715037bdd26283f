/*
 * Custom permission names, each the package name plus a suffix, e.g.
 * com.ralbebex.mobilelink.RECEIVE_STOP_STATUS.
 */
namespace Ralbebex.Mobile.Android.Ui.Properties
{
    public class AndroidCustomPermissions
    {
        public const string PAYMENT_COMPLETED_PERMISSION = PACKAGE_NAME + ".PAYMENT_CUSTOMER_COMPLETED";
        public const string RECEIVE_STOP_STATUS_PERMISSION = PACKAGE_NAME + ".RECEIVE_STOP_STATUS";
        public const string PACKAGE_NAME = "com.ralbebex.mobilelink";
    }
}
