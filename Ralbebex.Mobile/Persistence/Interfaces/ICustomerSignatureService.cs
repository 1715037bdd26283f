/*
 * Contract for saving, reading and clearing customer signature images keyed by owner id, and for
 * returning a scaled Base64 copy.
 */
using Ralbebex.Mobile.Persistence.Entities;

namespace Ralbebex.Mobile.Persistence.Interfaces
{
    /// <summary>
    /// Stores, retrieves and clears customer signatures.
    /// </summary>
    public interface ICustomerSignatureService
    {
        void AddCustomerSignature(byte[] signatureBytes, string ownerId);

        CustomerSignatureEntity GetSignature(string ownerId);

        string GetScaledBase64Signature(string stopDbId);

        void ClearCustomerSignature(string ownerId);
    }
}
