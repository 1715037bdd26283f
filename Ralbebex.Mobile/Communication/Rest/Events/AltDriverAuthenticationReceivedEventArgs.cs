using Ralbebex.Mobile.Communication.Rest.Messages;
using System;

namespace Ralbebex.Mobile.Communication.Rest.Events
{
    /// <summary>
    ///  Model class for Alternative Driver Authentication received Event.
    /// </summary>
    public class AltDriverAuthenticationReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Error Description for an error.
        /// NULL = OK.
        /// </summary>
        public string ErrorDescription { get; set; }

        /// <summary>
        ///  Response from server.
        /// </summary>
        public AltResponse DvscResponse { get; set; }
    }
}
