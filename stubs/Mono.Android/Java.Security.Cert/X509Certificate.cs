// Stand-in for the Android runtime (Mono.Android): java.security.cert.X509Certificate.
namespace Java.Security.Cert
{
	public abstract class X509Certificate : Java.Lang.Object
	{
	}
}
