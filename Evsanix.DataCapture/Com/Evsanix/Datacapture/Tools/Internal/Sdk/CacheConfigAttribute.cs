/*
 * Mirrors a Java annotation as a C# attribute whose two properties, one boolean and one Java
 * class, each map by Register to a named annotation element.
 */
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Tools.Internal.Sdk {

	[global::Android.Runtime.Annotation("com.evsanix.datacapture.tools.internal.sdk.CacheConfig")]
	public class CacheConfigAttribute : global::System.Attribute {
		[Register ("inherited")]
		public bool Inherited {
			get;
			set;
		}

		[Register ("value")]
		public global::Java.Lang.Class Value {
			get;
			set;
		}
	}
}
