using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Messages;

namespace Ralbebex.Mobile.Communication.Rest.Messages
{
    /// <summary>
    /// Class that represent the ALT Auhthentication Request.
    /// </summary>
    public class AltDriverAuthenticationRequest : BaseRequest
    {
        /// <summary>
        /// App version property
        /// </summary>
        public string AppV { get; set; }
        /// <summary>
        /// Default Contructor
        /// </summary>
        public AltDriverAuthenticationRequest()
        {
        }
        /// <summary>
        /// Contructor with cmd
        /// </summary>
        /// <param name="cmd"></param>
        public AltDriverAuthenticationRequest(Commands cmd) : base(cmd)
        {
        }
    }
}
