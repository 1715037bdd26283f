/*
 * Wraps a Java object that implements the context status presenter interface so managed code can
 * call its view property and status and warning methods through JNI, and holds static callbacks
 * that route the same calls from Java into a managed implementation. The constructor checks the
 * instance type and pins a global reference to the object's runtime class. Each member looks up
 * its Java method ID against that class on first use, caches it per instance, then calls it with a
 * stack-allocated argument array. The n_ callbacks work in the other direction: they resolve the
 * managed peer from the native handle, convert the arguments and call the interface member.
 * Dispose releases the class reference.
 */
using System;
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.UI {

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/ui/ContextStatusPresenter", DoNotGenerateAcw=true)]
	internal class IContextStatusPresenterInvoker : global::Java.Lang.Object, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusPresenter {
		/// <summary>
		/// Peer members for the Java interface type; they supply the interface class handle used by
		/// Validate and the managed type reported by ThresholdType.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/ui/ContextStatusPresenter", typeof (IContextStatusPresenterInvoker));

		/// <summary>
		/// Global reference to the concrete runtime class of the wrapped object, not the interface.
		/// Every method ID lookup below uses it, so it must stay valid until Dispose deletes it.
		/// </summary>
		nint class_ref;

		static IntPtr java_class_ref {
			get {
				// Resolves the interface class from the static peer members; only Validate uses
				// it, for the instance-of test.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Points at the object's own class held in class_ref rather than the interface class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static new global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusPresenter? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusPresenter> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base constructor call, before the handle is stored. An object that does
		/// not implement the Java interface throws InvalidCastException, naming both types, and no
		/// peer is created.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.evsanix.datacapture.core.internal.sdk.ui.ContextStatusPresenter"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Deletes the global class reference once; zeroing it means a second Dispose skips the
			// delete.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			// The base class releases the object handle itself after the class reference is gone.
			base.Dispose (disposing);
		}

		public IContextStatusPresenterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is only valid in the current JNI
			// frame. It is promoted to a global reference for later method lookups, and the local
			// one is deleted so it does not fill the local reference table.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Cached delegate for the Java getView callback. It is built once and reused on every
		/// registration request.
		/// </summary>
		static Delegate? cb_getView;
#pragma warning disable 0169
		static Delegate GetGetViewHandler ()
		{
			// Wraps n_GetView with JNINativeWrapper on first request; later requests return the
			// stored delegate.
			if (cb_getView == null)
				cb_getView = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetView);
			return cb_getView;
		}

		static IntPtr n_GetView (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the Java caller still owns native__this. The null-forgiving
			// operator assumes a managed peer exists for the handle.
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusPresenter __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusPresenter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a fresh local reference to the view's Java object, which becomes the Java
			// return value.
			return JNIEnv.ToLocalJniHandle (__this.View);
		}
#pragma warning restore 0169

		static Delegate? cb_setView_Lcom_evsanix_datacapture_core_internal_sdk_ui_ContextStatusView_;
#pragma warning disable 0169
		static Delegate GetSetView_Lcom_evsanix_datacapture_core_internal_sdk_ui_ContextStatusView_Handler ()
		{
			if (cb_setView_Lcom_evsanix_datacapture_core_internal_sdk_ui_ContextStatusView_ == null)
				cb_setView_Lcom_evsanix_datacapture_core_internal_sdk_ui_ContextStatusView_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetView_Lcom_evsanix_datacapture_core_internal_sdk_ui_ContextStatusView_);
			return cb_setView_Lcom_evsanix_datacapture_core_internal_sdk_ui_ContextStatusView_;
		}

		static void n_SetView_Lcom_evsanix_datacapture_core_internal_sdk_ui_ContextStatusView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusPresenter __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusPresenter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The incoming view handle stays owned by the Java caller, so it is wrapped without
			// taking ownership.
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusView p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusView> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.View = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method IDs. Zero means not yet looked up, and the first use of the matching
		/// member fills it in.
		/// </summary>
		IntPtr id_getView;
		IntPtr id_setView_Lcom_evsanix_datacapture_core_internal_sdk_ui_ContextStatusView_;
		public unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusView View {
			get {
				// The signature string must match the Java method exactly, or the lookup against
				// class_ref fails.
				if (id_getView == IntPtr.Zero)
					id_getView = JNIEnv.GetMethodID (class_ref, "getView", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/ContextStatusView;");
				// TransferLocalRef lets the returned wrapper take over the local reference that
				// CallObjectMethod produced.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusView> (JNIEnv.CallObjectMethod  (Handle, id_getView), JniHandleOwnership.TransferLocalRef)!;
			}
			set {
				if (id_setView_Lcom_evsanix_datacapture_core_internal_sdk_ui_ContextStatusView_ == IntPtr.Zero)
					id_setView_Lcom_evsanix_datacapture_core_internal_sdk_ui_ContextStatusView_ = JNIEnv.GetMethodID (class_ref, "setView", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/ContextStatusView;)V");
				// One JValue on the stack holds the argument, so the call allocates nothing on the
				// heap.
				JValue* __args = stackalloc JValue [1];
				// A null view is passed as a zero handle, which Java receives as null.
				__args [0] = new JValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				JNIEnv.CallVoidMethod  (Handle, id_setView_Lcom_evsanix_datacapture_core_internal_sdk_ui_ContextStatusView_, __args);
			}
		}
		static Delegate? cb_onStatusChanged_Lcom_evsanix_datacapture_core_common_ContextStatus_;
#pragma warning disable 0169
		static Delegate GetOnStatusChanged_Lcom_evsanix_datacapture_core_common_ContextStatus_Handler ()
		{
			if (cb_onStatusChanged_Lcom_evsanix_datacapture_core_common_ContextStatus_ == null)
				cb_onStatusChanged_Lcom_evsanix_datacapture_core_common_ContextStatus_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnStatusChanged_Lcom_evsanix_datacapture_core_common_ContextStatus_);
			return cb_onStatusChanged_Lcom_evsanix_datacapture_core_common_ContextStatus_;
		}

		static void n_OnStatusChanged_Lcom_evsanix_datacapture_core_common_ContextStatus_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusPresenter __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusPresenter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Unlike the view, the status argument is nullable here and is passed through as null
			// when Java sends null.
			global::Evsanix.DataCapture.Core.Common.ContextStatus? p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.ContextStatus> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnStatusChanged (p0);
		}
#pragma warning restore 0169

		IntPtr id_onStatusChanged_Lcom_evsanix_datacapture_core_common_ContextStatus_;
		public unsafe void OnStatusChanged (global::Evsanix.DataCapture.Core.Common.ContextStatus? p0)
		{
			if (id_onStatusChanged_Lcom_evsanix_datacapture_core_common_ContextStatus_ == IntPtr.Zero)
				id_onStatusChanged_Lcom_evsanix_datacapture_core_common_ContextStatus_ = JNIEnv.GetMethodID (class_ref, "onStatusChanged", "(Lcom/evsanix/datacapture/core/common/ContextStatus;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_onStatusChanged_Lcom_evsanix_datacapture_core_common_ContextStatus_, __args);
		}
		static Delegate? cb_onWarningsChanged_Ljava_util_ArrayList_;
#pragma warning disable 0169
		static Delegate GetOnWarningsChanged_Ljava_util_ArrayList_Handler ()
		{
			if (cb_onWarningsChanged_Ljava_util_ArrayList_ == null)
				cb_onWarningsChanged_Ljava_util_ArrayList_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnWarningsChanged_Ljava_util_ArrayList_);
			return cb_onWarningsChanged_Ljava_util_ArrayList_;
		}

		static void n_OnWarningsChanged_Ljava_util_ArrayList_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusPresenter __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusPresenter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the Java ArrayList handle into an IList of NativeError without taking
			// ownership of the caller's reference.
			global::System.Collections.Generic.IList<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.NativeError>? p0 = global::Android.Runtime.JavaList<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.NativeError>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnWarningsChanged (p0);
		}
#pragma warning restore 0169

		IntPtr id_onWarningsChanged_Ljava_util_ArrayList_;
		public unsafe void OnWarningsChanged (global::System.Collections.Generic.IList<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.NativeError>? p0)
		{
			if (id_onWarningsChanged_Ljava_util_ArrayList_ == IntPtr.Zero)
				id_onWarningsChanged_Ljava_util_ArrayList_ = JNIEnv.GetMethodID (class_ref, "onWarningsChanged", "(Ljava/util/ArrayList;)V");
			// Creates a local reference to a Java list that represents p0. It is deleted right
			// after the call so repeated calls do not accumulate local references.
			IntPtr native_p0 = global::Android.Runtime.JavaList<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.NativeError>.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod  (Handle, id_onWarningsChanged_Ljava_util_ArrayList_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

	}
}
