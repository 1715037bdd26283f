// Stand-in for the Android runtime (Mono.Android): android.text.method.LinkMovementMethod.
using Android.Runtime;

namespace Android.Text.Method
{
	public interface IMovementMethod : IJavaObject
	{
	}

	public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
	{
	}
}
