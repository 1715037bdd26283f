/*
 * Shows a confirm dialog with up to three buttons, built and shown on the main thread. Text1 calls
 * OnConfirm1 and CancelText calls OnCancel, while a neutral Text2 button calling OnConfirm2 is
 * added only when Text2 is non-empty. Each callback gets a result with only its own flag set.
 */
using Android.App;
using Android.Content;
using GARVEVEX.Foundation.Ui.ThirdParty.Extensions;

namespace GARVEVEX.Foundation.AcrExt.UserDialogs.Droid
{
    public partial class ExtUserDialogService : ExtAbstractUserDialogService
    {

        public override void TriConfirm(ExtTriConfirmConfig config)
        {
            Utils.RequestMainThread(() => {
                var builder = new AlertDialog.Builder(Utils.GetActivityContext())
                    .SetMessage(config.Message)
                    .SetTitle(config.Title)
                    .SetPositiveButton(config.Text1, (o, e) => config.OnConfirm1(new ExtTriConfirmResult { Ok1 = true }))
                    .SetNegativeButton(config.CancelText, (o, e) => config.OnCancel(new ExtTriConfirmResult { Cancel = true }))
                    .SetCancelable(false);
                if (!string.IsNullOrEmpty(config.Text2))
                {
                    builder.SetNeutralButton(config.Text2, (o, e) => config.OnConfirm2(new ExtTriConfirmResult { Ok2 = true }));
                }

                var dialog = builder.Show();
                // Together with SetCancelable(false), this leaves the buttons as the only way out
                // of the dialog.
                dialog.SetCanceledOnTouchOutside(false);
            });
        }
    }
}
