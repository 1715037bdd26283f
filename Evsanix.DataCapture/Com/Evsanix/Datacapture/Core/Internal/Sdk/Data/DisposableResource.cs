/*
 * Binds the sealed Java generic class DisposableResource. Its type parameter T is recorded only in
 * the JavaTypeParameters attribute and appears in no managed signature. The class has no public
 * constructor, so instances only arrive from Java. Start calls the Java start method and returns
 * the result as an ISubscription.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Data {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.data']/class[@name='DisposableResource']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/data/DisposableResource", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public sealed class DisposableResource : global::Java.Lang.Object {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.data']/class[@name='DisposableResource']/method[@name='start' and count(parameter)=0]"
		[Register ("start", "()Lcom/evsanix/datacapture/core/internal/sdk/data/Subscription;", "")]
		public unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.ISubscription Start ()
		{
			const string __id = "start.()Lcom/evsanix/datacapture/core/internal/sdk/data/Subscription;";
			try {
				// Uses the non-virtual invoke path, which fits the sealed class. GetObject turns
				// the returned local reference into an ISubscription peer, using
				// ISubscriptionInvoker when no managed implementation owns the object.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.ISubscription> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Only the runtime and this assembly wrap handles. The transfer argument decides whether
		// this peer takes ownership of the reference.
		internal DisposableResource (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/data/DisposableResource", typeof (DisposableResource));
	}
}
