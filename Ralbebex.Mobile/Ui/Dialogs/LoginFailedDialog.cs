/*
 * Alert shown after an unsuccessful login, with the message chosen from the failure details.
 * ShowIfNeeded shows nothing for SSO timeouts.
 */
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Core.Events;

namespace Ralbebex.Mobile.Ui.Dialogs
{
    public class LoginFailedDialog : AlertDialog
    {
        public static void ShowIfNeeded(LoginUnsuccessfulEventArgs args)
        {
            if (!args.IsSsoTimeout)
            {
                new LoginFailedDialog(args).Show();
            }
        }

        public LoginFailedDialog()
            : base()
        {
            Title = "Login_Fail";
        }

        /// <summary>
        /// An error message from the args wins first, then the internal-error flag, then a nonzero
        /// HTTP status (passed as message data). Otherwise the id-not-recognized text is used.
        /// </summary>
        public LoginFailedDialog( LoginUnsuccessfulEventArgs args )
            : this()
        {
            if ( args.ErrMsg != null )
            {
                Message = args.ErrMsg;
            }
            else if ( args.IsInternalError )
            {
                Message = "Common_InternalError";
            }
            else if ( args.HttpErrorStatusCode != 0 )
            {
                Message = "Common_CommunicationError";
                MessageData = args.HttpErrorStatusCode;
            }
            else
            {
                Message = "Login_IdNotRecognized";
            }
        }

        /// <summary>
        /// Error-code failures always use the default login text, with the numeric code as message
        /// data.
        /// </summary>
        public LoginFailedDialog ( Communication.Events.ErrorCodeEventArgs args )
            : this()
        {
            Message = "Login_DefaultError";
            MessageData = (int)args.ErrorCode;
        }
    }
}
