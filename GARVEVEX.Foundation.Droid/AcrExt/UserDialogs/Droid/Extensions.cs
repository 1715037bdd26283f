/*
 * Builder extensions that create an alert dialog which asks for the soft keyboard to be visible
 * and does not close on an outside touch. ShowExt also shows the dialog, while CreateExt returns
 * it unshown so the caller can keep it.
 */
using Android.App;
using Android.Views;

namespace GARVEVEX.Foundation.AcrExt.UserDialogs.Droid
{
    public static class Extensions
    {
        public static void ShowExt(this AlertDialog.Builder builder)
        {
            var dialog = builder.Create();
            dialog.Window.SetSoftInputMode(SoftInput.StateVisible);
            dialog.SetCanceledOnTouchOutside(false);
            dialog.Show();
        }

        public static AlertDialog CreateExt(this AlertDialog.Builder builder)
        {
            var dialog = builder.Create();
            dialog.Window.SetSoftInputMode(SoftInput.StateVisible);
            dialog.SetCanceledOnTouchOutside(false);

            return dialog;
        }
    }
}
