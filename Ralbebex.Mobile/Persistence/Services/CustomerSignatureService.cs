/*
 * Stores customer signature images in SQLite through the injected database service, keyed by owner
 * id. Each read goes through one owner-id query. Adding first removes the owner's existing
 * signature and then inserts the new bytes. The scaled export shrinks the stored bytes and returns
 * them as Base64.
 */
using System.Linq;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Persistence.Entities;
using Ralbebex.Mobile.Persistence.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using Unity;

namespace Ralbebex.Mobile.Persistence.Services
{
    /// <summary>
    /// Provides a service for inserting and retrieving customer signatures, usually obtained by a signature canvas,
    /// into and from the sqlite database.
    /// </summary>
    public class CustomerSignatureService : ICustomerSignatureService
    {
        /// <summary>
        /// The owner id is bound to the ? placeholder, not written into the SQL text.
        /// </summary>
        public const string SelectSignatureByOwnerId = "select * from CustomerSignatureEntity where ownerId = ?";

        private const int MaxPixels = 225;

        [Dependency]
        public IDatabaseService DbService { get; set; }

        [Dependency]
        public IUnityContainer Container { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }

        public void AddCustomerSignature(byte[] signatureBytes, string ownerId)
        {
            //only one supported!
            ClearCustomerSignature(ownerId);

            var sigEntity = new CustomerSignatureEntity();
            sigEntity.InitializeDbIds(ownerId);
            sigEntity.ImageBytes = signatureBytes;
            DbService.InsertOrReplace(sigEntity);
        }

        public CustomerSignatureEntity GetSignature(string ownerId)
        {
            // Returns the first matching row, or null when the owner has none.
            var request = DbService.Query<CustomerSignatureEntity>(SelectSignatureByOwnerId, ownerId);
            return request.Any()
                ? request.First()
                : null;
        }

        public string GetScaledBase64Signature(string stopDbId)
        {
            var sigEntity = GetSignature(stopDbId);
            // Returns null when there is no signature or when its bytes are null or empty.
            if (sigEntity != null && sigEntity.HasImage)
            {
                // Scaling uses the 225 limit from MaxPixels before the bytes are Base64 encoded.
                byte[] scaled = SignatureScalingUtil.ScaledFoodModeSignature(sigEntity.ImageBytes, MaxPixels);
                return System.Convert.ToBase64String(scaled);
            }

            return null;
        }

        /// <summary>
        /// Deletes only the first row the owner query returns, and does nothing when there is none.
        /// </summary>
        public void ClearCustomerSignature(string ownerId)
        {
            var sigEntity = GetSignature(ownerId);
            if (sigEntity != null)
            {
                DbService.Delete(sigEntity);
            }
        }
    }
}
