using GARVEVEX.Foundation.Core.Models;
using SQLite;

namespace Ralbebex.Mobile.Persistence.Entities
{
    /// <summary>
    /// Entity for containing signature canvas recordings, takes the byte array of the image after the signature has been drawn.
    /// </summary>
    public class CustomerSignatureEntity : OwnedEntityBase
    {
        #region Properties

        /// <summary>
        /// Raw image bytes as captured; scaling happens only when read out for Base64.
        /// </summary>
        public byte[] ImageBytes { get; set; }

        /// <summary>
        /// Does this signature entity have valid image bytes?
        /// </summary>
        [Ignore]
        public bool HasImage => ImageBytes != null && ImageBytes.Length > 0;

        #endregion
    }
}
