/*
 * Alert for a rejected duplicate barcode; it carries the barcode as message data and sets the
 * bad-beep flag.
 */
using GARVEVEX.Foundation.Ui.Dialogs;

namespace Ralbebex.Mobile.Ui.Dialogs
{
	public class DuplicateBarcodeDialog : AlertDialog
    {
        public DuplicateBarcodeDialog(string barcode) : base()
        {
            Message = "FD_DuplicateBarcodeNotPermitted";
            MessageData = barcode;
            PlayBadBeep = true;
        }
    }
}
