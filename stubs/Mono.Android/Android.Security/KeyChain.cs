// Stand-in for the Android runtime (Mono.Android): android.security.KeyChain; the machine's key chain holds no alias.
using Android.Content;
using Android.Runtime;

namespace Android.Security
{
	public interface IKeyChainAliasCallback : IJavaObject
	{
		void Alias (string alias);
	}

	public static class KeyChain
	{
		public static Java.Security.Cert.X509Certificate [] GetCertificateChain (Context context, string alias) => null;

		public static Java.Security.IPrivateKey GetPrivateKey (Context context, string alias) => null;
	}
}
