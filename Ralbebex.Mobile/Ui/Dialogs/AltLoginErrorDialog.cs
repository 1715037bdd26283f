/*
 * Shows a login or logout failure alert. A non-empty error from the caller is used as is; for null
 * or empty, the alternate login service's default alert is used, picked by isLoginCommand.
 */
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Ui.Dialogs
{
    public class AltLoginErrorDialog : AlertDialog
    {
        public AltLoginErrorDialog(string error, bool isLoginCommand)
        {
            if (string.IsNullOrEmpty(error))
            {
                Message = isLoginCommand ? Resolver.Resolve<IAlternateLoginService>().LoginFailedAlert : Resolver.Resolve<IAlternateLoginService>().LogoutFailedAlert; ;
            }
            else
            {
                Message = error;
            }
        }
    }
}
