using System;

namespace GARVEVEX.Foundation.Ui.Dialogs.Interfaces
{
    /// <summary>
    /// Shows the dialogs of this namespace; the platform back end (XamDialogService) implements it.
    /// </summary>
    public interface IDialogService
    {
        void Show(DialogBase dialog);
        void ShowOnUI(DialogBase dialog);
        Action ShowWithDismissal(AlertDialog dialog);
        void HideToast();
    }
}
