using System;
using GARVEVEX.Foundation.Ui.Core.Utils;
using GARVEVEX.Foundation.Ui.Dialogs.Interfaces;

namespace GARVEVEX.Foundation.Ui.Dialogs.XamForms.Services
{
    public class XamDialogService : IDialogService
    {
        public void Show(DialogBase dialog)
        {
            // Dialog types not listed here are dropped without any error.
            switch (dialog)
            {
                case AlertDialog alertDialog:
                    new XamAlertDialog(alertDialog).Show();
                    break;
                case InputDialog inputDialog:
                    new XamInputDialog(inputDialog).Show();
                    break;
                case OptionDialog optionDialog:
                    new XamOptionDialog(optionDialog).Show();
                    break;
                case PopupListDialog popupListDialog:
                    new XamPopupListDialog(popupListDialog).Show();
                    break;
                case Toast toast:
                    new XamToast(toast).Show();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Run a dialog while on main thread to ensure that it's displayed immediately.
        /// </summary>
        /// <param name="dialog">The dialog to display</param>
        public void ShowOnUI(DialogBase dialog)
        {
            // The dialog is queued and shown later, so this returns before it is displayed.
            ThreadUtil.BeginInvokeOnMainThread(() =>
            {
                Show(dialog);
            });
        }

        /// <summary>
        /// Modal dialog with an OK button.
        /// A Disimiss Action that can be invoked to close the dialog
        /// </summary>
        /// <param name="dialog">Dialog info</param>
        /// <returns></returns>
        public Action ShowWithDismissal(AlertDialog dialog)
        {
            // Runs on the calling thread; it is not moved to the main thread the way ShowOnUI is.
            return new XamAlertDialog(dialog).ShowWithDismissal();
        }

        public void HideToast()
        {
            XamToast.DismissLastToast();
        }
    }
}
