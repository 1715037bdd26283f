/*
 * Same as XamBusyIndicator; it declares no members of its own.
 */
namespace GARVEVEX.Foundation.Ui.Dialogs.XamForms
{
    public class XamProgressIndicator : XamBusyIndicator
    {

    }
}
