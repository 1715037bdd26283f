using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Persistence.Interfaces;

namespace Ralbebex.Mobile.Routing.MessageBuilders
{
    /// <summary>
    /// Creates a messages to send to the server
    /// </summary>
    public class SignatureBuilder
    {
        /// <summary>
        /// Not read in this class; scaling happens inside the signature service.
        /// </summary>
        private const int MaxPixels = 225;

        /// <summary>
        /// Returns whatever the resolved signature service produces for this stop's local database
        /// id.
        /// </summary>
        public static string GetSignature(string stopDbId)
        {
            return Resolver.Resolve<ICustomerSignatureService>().GetScaledBase64Signature(stopDbId);
        }
    }
}
