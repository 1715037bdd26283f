/*
 * Alert whose message is chosen from WirelessResponseCode just before display, so the code can be
 * set at any time before Show.
 */
using Ralbebex.Mobile.Communication.Enums;
using GARVEVEX.Foundation.Ui.Dialogs;

namespace Ralbebex.Mobile.Ui.Dialogs
{
    public class RespErrorAlertDialog : AlertDialog
    {
        public WirelessResponseCodes WirelessResponseCode { get; set; }

        /// <summary>
        /// Canceled and timeout codes get their own text, and every other code falls back to the
        /// internal-error text. The message is set before base.PreShow runs.
        /// </summary>
        protected override void PreShow()
        {
            switch ( WirelessResponseCode )
            {
                case WirelessResponseCodes.AmCanceled :
                    Message = "Common_RequestCanceled";
                    break;

                case WirelessResponseCodes.AmTimeout :
                    Message = "Common_RequestTimeout";
                    break;

                default :
                    Message = "Common_InternalError";
                    break;
            }

            base.PreShow();
        }
    }
}
