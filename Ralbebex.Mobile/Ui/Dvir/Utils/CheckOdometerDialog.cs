/*
 * A yes/no dialog preset with the odometer-check title key; Show posts the base Show to the main
 * thread so async callers can raise it.
 */
using GARVEVEX.Foundation.Ui.Dialogs;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Dvir.Utils
{
    public class CheckOdometerDialog : YesNoDialog
    {
        public CheckOdometerDialog()
        {
            Title = "Alert_CheckOdometerTitle";
        }

        public override void Show()
        {
            Device.BeginInvokeOnMainThread(() => { base.Show(); });
        }
    }
}
