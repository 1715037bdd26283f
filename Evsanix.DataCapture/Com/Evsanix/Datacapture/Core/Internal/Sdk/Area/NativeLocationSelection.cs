/*
 * Binds the Java class NativeLocationSelection into managed code as an abstract Java.Lang.Object
 * peer whose only members are its constructors. The public constructor makes a new Java instance.
 * The protected handle constructor wraps a Java object that already exists.
 * NativeLocationSelectionInvoker is the concrete type the runtime can use when a Java object of
 * this abstract class reaches managed code. Both classes name the same Java class, and each
 * resolves it through its own _members table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Area {
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/area/NativeLocationSelection", DoNotGenerateAcw=true)]
	public abstract class NativeLocationSelection : global::Java.Lang.Object {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.area']/class[@name='NativeLocationSelection']/constructor[@name='NativeLocationSelection' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe NativeLocationSelection () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A Handle that is already set means this peer is being attached to a Java object that
			// exists, so no second Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() lets a managed subclass be created as its own Java type. SetHandle
				// with TransferLocalRef hands the new local reference to this peer before
				// FinishCreateInstance completes construction.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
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

		protected NativeLocationSelection (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/area/NativeLocationSelection", typeof (NativeLocationSelection));
	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/area/NativeLocationSelection", DoNotGenerateAcw=true)]
	internal class NativeLocationSelectionInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Area.NativeLocationSelection {

		public NativeLocationSelectionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/area/NativeLocationSelection", typeof (NativeLocationSelectionInvoker));
	}
}
