/*
 * Declares a managed attribute mapped to a Java annotation, with an optional Where string
 * registered as its "where" element.
 */
using System;

using Com.Evsanix.Datacapture.Core.Internal.Sdk;
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk {
	[Annotation ("com.evsanix.datacapture.core.internal.sdk.UsedByReflection")]
	public class UsedByReflectionAttribute : Attribute {
		public UsedByReflectionAttribute () : base ()
		{
		}

		[Register ("where")]
		public String Where { get; set; }
	}
}
