// Stand-in for the Android runtime (Mono.Android): android.util.AttributeSet.
using Android.Runtime;

namespace Android.Util
{
	public interface IAttributeSet : IJavaObject
	{
	}
}
