/*
 * Message failure data extending CommEventArgs with response and text strings (optional in the
 * constructor), a retry callback, two flags and two error-code constants.
 */
using System;

namespace Ralbebex.Mobile.Core.Events
{
    public class MessageFailEventArgs : CommEventArgs
    {
        public const string MissingActivationConfigError = "MLX-NoConfig";
        public const string VersionMismatchError = "MLX-VersionMismatch";

        public string Res { get; set; }

        public string TextMsg { get; set; }

        public Action RetryAction { get; set; }

        public bool IsFinalizeSync { get; set; }

        public bool TrustException { get; set; }

        public MessageFailEventArgs(string res = null, string textMsg = null)
        {
            Res = res;
            TextMsg = textMsg;
        }
    }
}
