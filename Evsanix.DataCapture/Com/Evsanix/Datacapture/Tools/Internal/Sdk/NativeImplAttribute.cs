/*
 * Mirrors a Java annotation as a C# attribute with no elements, so it only marks its target.
 */
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Tools.Internal.Sdk {

	[global::Android.Runtime.Annotation("com.evsanix.datacapture.tools.internal.sdk.NativeImpl")]
	public class NativeImplAttribute : global::System.Attribute {
	}
}
