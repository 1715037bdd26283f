// Stand-in for the Android runtime (Mono.Android): javax.net.ssl key and trust manager factories over the stand-in KeyStore.
using Android.Runtime;
using Java.Net;
using Java.Security;
using Java.Security.Cert;

namespace Javax.Net.Ssl
{
	public interface IKeyManager : IJavaObject
	{
	}

	public interface IManagerFactoryParameters : IJavaObject
	{
	}

	public abstract class X509ExtendedKeyManager : Java.Lang.Object, IKeyManager
	{
		public abstract string ChooseClientAlias (string [] keyType, IPrincipal [] issuers, Socket socket);
		public abstract string ChooseServerAlias (string keyType, IPrincipal [] issuers, Socket socket);
		public abstract X509Certificate [] GetCertificateChain (string alias);
		public abstract string [] GetClientAliases (string keyType, IPrincipal [] issuers);
		public abstract IPrivateKey GetPrivateKey (string alias);
		public abstract string [] GetServerAliases (string keyType, IPrincipal [] issuers);
	}

	public abstract class KeyManagerFactorySpi : Java.Lang.Object
	{
		protected abstract IKeyManager [] EngineGetKeyManagers ();
		protected abstract void EngineInit (KeyStore ks, char [] password);
		protected abstract void EngineInit (IManagerFactoryParameters spec);
	}

	public class KeyManagerFactory : Java.Lang.Object
	{
		public static string DefaultAlgorithm => "X509";

		protected KeyManagerFactory (KeyManagerFactorySpi factorySpi, Provider provider, string algorithm)
		{
			Provider = provider;
		}

		KeyManagerFactory (Provider provider) : this (null, provider, DefaultAlgorithm)
		{
		}

		public Provider Provider { get; }

		/// <summary>The key store Init was given: its certificates are the client's.</summary>
		public KeyStore KeyStore { get; private set; }

		public static KeyManagerFactory GetInstance (string algorithm) => new KeyManagerFactory (new Provider ());

		public void Init (KeyStore ks, char [] password) => KeyStore = ks;
	}

	public class TrustManagerFactory : Java.Lang.Object
	{
		public static string DefaultAlgorithm => "PKIX";

		public static TrustManagerFactory GetInstance (string algorithm) => new TrustManagerFactory ();

		/// <summary>A null key store means the system's trusted roots.</summary>
		public void Init (KeyStore ks)
		{
		}
	}
}
