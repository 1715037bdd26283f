/*
 * Key store for field encryption. GetSeqno reads a uint from base64 data, and
 * SetUpEncryptionService takes the whole configuration. Two ForKey overloads, one by certificate
 * and one by alias, each return an IFieldCrypter and report back through the ref statusMessage.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Ralbebex.Mobile.Core.Interfaces
{
	public interface IFieldEncryptKeyStore
	{
		uint GetSeqno(string b64data);

		void SetUpEncryptionService(IConfiguration config);
		IFieldCrypter ForKey(X509Certificate2 cert, string scopeId, NetworkCredential credentials, uint ks, string tenantList, string roleList, string applicationId, ref string statusMessage);
		IFieldCrypter ForKey(string clientCerAlias, string scopeId, NetworkCredential credentials, uint ks, object p1, object p2, string applicationId, ref string statusMessage);
	}
}
