// Stand-in for the Android runtime (Mono.Android): java.security KeyStore (a PKCS12 file read into .NET certificates), keys and principals.
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Android.Runtime;

namespace Java.Security
{
	public interface IPrincipal : IJavaObject
	{
	}

	public interface IPrivateKey : IJavaObject
	{
	}

	public class KeyStore : Java.Lang.Object
	{
		KeyStore (string type)
		{
			Type = type;
		}

		public string Type { get; }

		/// <summary>The certificates (with their keys) that Load read.</summary>
		public X509Certificate2Collection Certificates { get; } = new X509Certificate2Collection ();

		public static KeyStore GetInstance (string type) => new KeyStore (type);

		public void Load (Stream stream, char [] password)
		{
			if (stream == null)
				return;
			using (var buffer = new MemoryStream ()) {
				stream.CopyTo (buffer);
				Certificates.AddRange (X509CertificateLoader.LoadPkcs12Collection (buffer.ToArray (), password == null ? null : new string (password)));
			}
		}
	}

	public class Provider : Java.Lang.Object
	{
	}
}
