/*
 * Login failure data that adds internal-error and SSO-timeout flags and an error message to the
 * inherited HTTP status code; each constructor sets at most one of them.
 */
namespace Ralbebex.Mobile.Core.Events
{
    public class LoginUnsuccessfulEventArgs: CommEventArgs
    {
        public bool IsInternalError { get; set; }

        public bool IsSsoTimeout { get; set; }

        public string ErrMsg { get; set; }

        public LoginUnsuccessfulEventArgs()
        {

        }

        public LoginUnsuccessfulEventArgs(bool isInternalError)
        {
            IsInternalError = isInternalError;
        }

        public LoginUnsuccessfulEventArgs(string errMsg)
        {
            ErrMsg = errMsg;
        }
    }
}
