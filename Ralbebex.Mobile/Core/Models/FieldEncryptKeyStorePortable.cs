/*
 * Adapts the Synthium field-crypto client to IFieldEncryptKeyStore. SetUpEncryptionService points
 * the client at the configured service URL and sets process-wide connection options. ForKey asks
 * the library for a FieldCrypter and wraps it, so callers only see Decrypt. The alias overload
 * finds the certificate in the current user's store, then hands it to the certificate overload.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Ralbebex.Mobile.Core.Interfaces;
using Synthium.FieldCryptoClient;

namespace Ralbebex.Mobile.Core.Models
{
	public class FieldEncryptKeyStorePortable : IFieldEncryptKeyStore
	{
		/// <summary>
		/// Backed by FieldCrypterDict.serviceAccessPoint rather than an instance field.
		/// </summary>
		public string ServiceAccessPoint { get => FieldCrypterDict.serviceAccessPoint; set => FieldCrypterDict.serviceAccessPoint = value; }

		public virtual void SetUpEncryptionService(IConfiguration config)
        {
            ServiceAccessPoint = config.FieldEncryptServiceUrl;
            // A null URL throws here, after ServiceAccessPoint has already been set to null; the
            // validation callback and the TLS setting below apply to the whole process.
            if (config.FieldEncryptServiceUrl.Contains("www1"))
            {
                ServicePointManager.ServerCertificateValidationCallback =
                    delegate (
                        object sender,
                        X509Certificate certificate,
                        X509Chain chain,
                        SslPolicyErrors sslPolicyErrors)
                    {
                        return sslPolicyErrors == SslPolicyErrors.None;
                    };
            }
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }

        public IFieldCrypter ForKey(X509Certificate2 cert, string scopeId, NetworkCredential credentials, uint ks, string tenantList, string roleList, string applicationId, ref string statusMessage)
		{
			FieldCrypter fieldCrypter = FieldCrypter.forKey(cert, scopeId, credentials, ks, tenantList, roleList, applicationId, ref statusMessage);
			// A null result from the library is returned as null rather than wrapped, so callers
			// must check for it; statusMessage is whatever the library call left in it.
			if (fieldCrypter == null)
			{
				return null;
			}
			return new FieldCrypterPortable(fieldCrypter);
		}

		/// <summary>
		/// Looks the client certificate up by its friendly name in the user's certificate store;
		/// p1 and p2 are the tenant and role lists.
		/// </summary>
		public IFieldCrypter ForKey(string clientCerAlias, string scopeId, NetworkCredential credentials, uint ks, object p1, object p2, string applicationId, ref string statusMessage)
		{
			using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
			{
				store.Open(OpenFlags.ReadOnly);
				// If no certificate has this friendly name, cert is null and is still passed on.
				var cert = store.Certificates.OfType<X509Certificate2>().FirstOrDefault(c => c.FriendlyName == clientCerAlias);
				return ForKey(cert, scopeId, credentials, ks, p1 as string, p2 as string, applicationId, ref statusMessage);
			}
		}

		public uint GetSeqno(string b64data) => FieldCrypter.getSeqno(b64data);

		private class FieldCrypterPortable : IFieldCrypter
		{
			Synthium.FieldCryptoClient.FieldCrypter fc;

			public FieldCrypterPortable(Synthium.FieldCryptoClient.FieldCrypter fieldCrypter)
			{
				fc = fieldCrypter;
			}

			public string Decrypt(string b64data) => fc.decrypt(b64data);
		}

	}
}
