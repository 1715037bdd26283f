/*
 * Builds the alert shown when activation fails, choosing its message from the failure event. A
 * trust failure takes precedence over everything else. Otherwise the response text in args.Res is
 * parsed as a WirelessResponseCodes value and mapped to one of five specific messages or a general
 * fallback. Only the HTTP error case also fills MessageData.
 */
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Core.Events;
using System;

namespace Ralbebex.Mobile.Ui.Dialogs
{
    public class ActivationFailedDialog : AlertDialog
    {
        public ActivationFailedDialog(MessageFailEventArgs args)
        {
            Title = "Activation_Fail";

            // This is checked before Res is parsed, so a trust failure shows the SSL policy
            // message whatever the response code is, and leaves MessageData unset.
            if (args.TrustException)
            {
                Message = "Dashboard_SSLPolicyAlert";
                return;
            }

            // Enum.TryParse accepts a member name or a numeric string. A null, empty or unparsable
            // Res becomes GenerallyUndefinedError, which reaches the default branch, as does any
            // number outside the cases below.
            var code = (Enum.TryParse(args.Res, out WirelessResponseCodes codeTemp)) 
                ? codeTemp : WirelessResponseCodes.GenerallyUndefinedError;
            switch (code)
            {
                case WirelessResponseCodes.InvalidOrg:
                    Message = "Activation_WrongOrganization";
                    break;

                case WirelessResponseCodes.InvalidCredentials:
                    Message = "Activation_Incorrect";
                    break;

                case WirelessResponseCodes.NotActivated:
                    Message = "Activation_InternalError";
                    break;

                case WirelessResponseCodes.NoConnection:
                    Message = "Activation_NoConnection";
                    break;

                case WirelessResponseCodes.HttpError:
                    // The cast requires args to be a CommEventArgs whenever the code is HttpError;
                    // any other MessageFailEventArgs throws InvalidCastException here.
                    var eventArgs = (CommEventArgs)args;
                    Message = "Common_CommunicationError";
                    MessageData = eventArgs.HttpErrorStatusCode;
                    break;

                default:
                    Message = "Activation_Error";
                    break;

            }
        }
    }
}
