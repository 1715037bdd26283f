/*
 * Adds nothing to XamDialogBase; option and popup-list dialogs derive from it.
 */
namespace GARVEVEX.Foundation.Ui.Dialogs.XamForms
{
    public abstract class XamDialogWithCancelBase : XamDialogBase
    {

    }
}
