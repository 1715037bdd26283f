// Stand-in for Mono.Android's Xamarin.Android.Net.AndroidClientHandler: an HttpClientHandler that presents the certificates of the key manager factory the subclass configures.
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Java.Security;
using Javax.Net.Ssl;

namespace Xamarin.Android.Net
{
	public class AndroidClientHandler : HttpClientHandler
	{
		bool configured;
		readonly object setUp = new object ();

		protected virtual TrustManagerFactory ConfigureTrustManagerFactory (KeyStore keyStore) => null;

		protected virtual KeyManagerFactory ConfigureKeyManagerFactory (KeyStore keyStore) => null;

		protected override Task<HttpResponseMessage> SendAsync (HttpRequestMessage request, CancellationToken cancellationToken)
		{
			lock (setUp) // set up once, before any request is sent (the handler's settings are fixed by the first)
				if (!configured) {
					configured = true;
					ConfigureTrustManagerFactory (null);
					var certificates = ConfigureKeyManagerFactory (null)?.KeyStore?.Certificates;
					if (certificates != null && certificates.Count > 0) {
						ClientCertificateOptions = ClientCertificateOption.Manual;
						ClientCertificates.AddRange (certificates);
					}
				}
			return base.SendAsync (request, cancellationToken);
		}
	}
}
