/*
 * Points the field-encryption service at the configured URL and keeps a shared client handler
 * built from the configured certificate file and password.
 */
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Models;
using Synthium.FieldCryptoClient;

namespace Ralbebex.Mobile.Android
{
    class AndroidEncryptKeyStore : FieldEncryptKeyStorePortable
    {
        public AndroidEncryptKeyStore()
        {
           
        }

        public override void SetUpEncryptionService(IConfiguration config)
        {
            ServiceAccessPoint = config.FieldEncryptServiceUrl;

            var fieldCryptClientHandler = FieldCrypterDict.platformSpecificClientHandler as RalbebexKeyManager;

            // The handler is rebuilt when none is installed, when the installed one is of another
            // type, or when the file or password differs.
            if (fieldCryptClientHandler == null || fieldCryptClientHandler.HasChanged(config.FieldEncryptClientCert,config.FieldEncryptCertPassword))
            {
                FieldCrypterDict.platformSpecificClientHandler = new RalbebexKeyManager(config.FieldEncryptClientCert,config.FieldEncryptCertPassword);

            }
        }
    }
}
