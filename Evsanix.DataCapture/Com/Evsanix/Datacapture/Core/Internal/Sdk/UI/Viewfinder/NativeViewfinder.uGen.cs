/*
 * Concrete wrapper that lets an existing Java NativeViewfinder reference be used through the
 * abstract managed base type. It can only wrap an existing handle and adds no members of its own.
 */
using System;
using Java.Interop;
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeViewfinder']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder", DoNotGenerateAcw=true)]
	internal class NativeViewfinderInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder {

		/// <summary>
		/// Wraps the given Java reference without creating a new Java object.
		/// </summary>
		public NativeViewfinderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Hides the base peer members so that the reported managed peer type is this wrapper,
		/// while the Java class stays the same.
		/// </summary>
		internal static readonly new JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder", typeof (NativeViewfinderInvoker));
	}
}
