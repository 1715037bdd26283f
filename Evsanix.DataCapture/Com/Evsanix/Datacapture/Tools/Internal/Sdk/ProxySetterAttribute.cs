/*
 * Mirrors a Java annotation as a C# attribute with no elements, serving purely as a marker.
 */
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Tools.Internal.Sdk {

	[global::Android.Runtime.Annotation("com.evsanix.datacapture.tools.internal.sdk.ProxySetter")]
	public class ProxySetterAttribute : global::System.Attribute {
	}
}
