/*
 * Wraps a Java object that implements the context status view interface, so managed code can call
 * displayContextStatus and displayWarnings on it. Java calls on managed implementations reach the
 * C# methods through the cached static handlers. Construction first checks the handle against the
 * interface, then keeps a global reference to the object's own class. That class serves as the
 * threshold class and is used to resolve method IDs, which are looked up on first use and cached
 * in instance fields. Dispose releases the class reference.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.UI {
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/ui/ContextStatusView", DoNotGenerateAcw=true)]
	internal class IContextStatusViewInvoker : global::Java.Lang.Object, IContextStatusView {
		/// <summary>
		/// Peer table keyed to the interface's Java name. It supplies the interface class that
		/// Validate checks against.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/ui/ContextStatusView", typeof (IContextStatusViewInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the object's own class, captured in the constructor, rather than the interface
		/// class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's class, owned by this wrapper and released in
		/// Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Hides the base GetObject so callers receive the result typed as the interface.
		/// </summary>
		public static new IContextStatusView GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusView> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor, so an object that does not implement the interface is
		/// rejected before any wrapper state exists. The exception message names the object's
		/// actual Java class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.evsanix.datacapture.core.internal.sdk.ui.ContextStatusView"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// Zeroing the field after deletion makes a second Dispose skip the delete, so the same
			// global reference is never released twice.
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IContextStatusViewInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference. It is promoted to a global one so the
			// class stays usable after the current JNI frame ends, and the local reference is then
			// dropped.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Per-instance method ID for displayContextStatus. Zero means it has not been resolved
		/// yet.
		/// </summary>
		IntPtr id_displayContextStatus_Lcom_evsanix_datacapture_core_common_ContextStatus_;
		static Delegate cb_displayContextStatus_Lcom_evsanix_datacapture_core_common_ContextStatus_;

		/// <summary>
		/// Creates and caches the delegate Java uses when a managed implementation receives
		/// displayContextStatus.
		/// </summary>
		static Delegate GetDisplayContextStatus_Lcom_evsanix_datacapture_core_common_ContextStatus_Handler ()
		{
			if (cb_displayContextStatus_Lcom_evsanix_datacapture_core_common_ContextStatus_ == null)
				cb_displayContextStatus_Lcom_evsanix_datacapture_core_common_ContextStatus_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DisplayContextStatus_Lcom_evsanix_datacapture_core_common_ContextStatus_);
			return cb_displayContextStatus_Lcom_evsanix_datacapture_core_common_ContextStatus_;
		}

		static void n_DisplayContextStatus_Lcom_evsanix_datacapture_core_common_ContextStatus_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// The receiver reference belongs to the call frame, so it is wrapped without taking
			// ownership.
			Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusView __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Evsanix.DataCapture.Core.Common.ContextStatus p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.ContextStatus> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.DisplayContextStatus (p0);
		}

		public unsafe void DisplayContextStatus (global::Evsanix.DataCapture.Core.Common.ContextStatus p0)
		{
			// Resolved against the wrapped object's class on the first call and reused on later
			// calls.
			if (id_displayContextStatus_Lcom_evsanix_datacapture_core_common_ContextStatus_ == IntPtr.Zero)
				id_displayContextStatus_Lcom_evsanix_datacapture_core_common_ContextStatus_ = JNIEnv.GetMethodID (class_ref, "displayContextStatus", "(Lcom/evsanix/datacapture/core/common/ContextStatus;)V");
			JValue* __args = stackalloc JValue [1];
			// A null status is passed as a zero handle, which Java sees as null.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// CallVoidMethod dispatches virtually on the wrapped object.
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_displayContextStatus_Lcom_evsanix_datacapture_core_common_ContextStatus_, __args);
		}

		static Delegate cb_displayWarnings_Ljava_util_ArrayList_;
#pragma warning disable 0169
		static Delegate GetDisplayWarnings_Ljava_util_ArrayList_Handler ()
		{
			if (cb_displayWarnings_Ljava_util_ArrayList_ == null)
				cb_displayWarnings_Ljava_util_ArrayList_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DisplayWarnings_Ljava_util_ArrayList_);
			return cb_displayWarnings_Ljava_util_ArrayList_;
		}

		static void n_DisplayWarnings_Ljava_util_ArrayList_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusView __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming Java list as a managed list of errors and leaves the caller's
			// reference untouched.
			System.Collections.Generic.IList<Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.NativeError> p0 = Android.Runtime.JavaList<Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.NativeError>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.DisplayWarnings (p0);
		}
#pragma warning restore 0169

		IntPtr id_displayWarnings_Ljava_util_ArrayList_;
		public unsafe void DisplayWarnings (System.Collections.Generic.IList<Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.NativeError> p0)
		{
			if (id_displayWarnings_Ljava_util_ArrayList_ == IntPtr.Zero)
				id_displayWarnings_Ljava_util_ArrayList_ = JNIEnv.GetMethodID (class_ref, "displayWarnings", "(Ljava/util/ArrayList;)V");
			// Converts the managed list to a Java list. This creates a local reference that is
			// deleted once the call returns.
			IntPtr native_p0 = Android.Runtime.JavaList<Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.NativeError>.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_displayWarnings_Ljava_util_ArrayList_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

	}
}
