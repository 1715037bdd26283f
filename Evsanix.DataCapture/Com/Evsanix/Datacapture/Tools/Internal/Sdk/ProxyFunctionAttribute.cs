/*
 * Mirrors a Java annotation as a C# attribute with two string properties, each mapped by Register
 * to the annotation element of the given name.
 */
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Tools.Internal.Sdk {

	[global::Android.Runtime.Annotation("com.evsanix.datacapture.tools.internal.sdk.ProxyFunction")]
	public class ProxyFunctionAttribute : global::System.Attribute {
		[Register ("nativeName")]
		public string NativeName {
			get;
			set;
		}

		[Register ("property")]
		public string Property {
			get;
			set;
		}
	}
}
