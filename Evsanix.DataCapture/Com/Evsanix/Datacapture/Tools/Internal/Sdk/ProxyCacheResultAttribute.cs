/*
 * Mirrors a Java annotation as a C# attribute that has no elements, so applying it carries no
 * values.
 */
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Tools.Internal.Sdk {

	[global::Android.Runtime.Annotation("com.evsanix.datacapture.tools.internal.sdk.ProxyCacheResult")]
	public class ProxyCacheResultAttribute : global::System.Attribute {
	}
}
