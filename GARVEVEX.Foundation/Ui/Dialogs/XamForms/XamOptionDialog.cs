/*
 * Shows an OptionDialog as a three-way confirm with two buttons plus cancel. Each choice is routed
 * back to the matching invoke method on the dialog.
 */
using GARVEVEX.Foundation.AcrExt.UserDialogs;

namespace GARVEVEX.Foundation.Ui.Dialogs.XamForms
{
    public class XamOptionDialog : XamDialogWithCancelBase
    {
        private OptionDialog Dialog { get; set; }

        public XamOptionDialog(OptionDialog dialog)
        {
            Dialog = dialog;
        }

        public override void Show()
        {
            var button1Text = Localization.GetString(Dialog.Button1Text);
            // A null Button2Text stays null rather than going to localization, while the other
            // texts are always localized.
            var button2Text = Dialog.Button2Text != null ? Localization.GetString(Dialog.Button2Text) : null;
            var cancelText = Localization.GetString(Dialog.CancelText);
            // Each callback ignores its result argument and only calls back into the OptionDialog.
            ExtDialogService.TriConfirm(new ExtTriConfirmConfig
            {
                Message = Dialog.BuildMessage(true),
                Title = Localization.GetString(Dialog.Title),
                Text1 = button1Text,
                Text2 = button2Text,
                CancelText = cancelText,
                OnConfirm1 = (result) => Dialog.InvokeConfirm1Action(),
                OnConfirm2 = (result) => Dialog.InvokeConfirm2Action(),
                OnCancel = (result) => Dialog.InvokeCancelAction(),
            });
        }
    }
}
