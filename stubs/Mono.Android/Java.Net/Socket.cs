// Stand-in for the Android runtime (Mono.Android): java.net.Socket, named in key-manager callbacks.
namespace Java.Net
{
	public class Socket : Java.Lang.Object
	{
	}
}
