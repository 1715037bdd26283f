/*
 * Lets managed code use a Java TorchListener as an ITorchListener, and also carries calls in the
 * other direction. The constructor checks that the handle implements the Java interface, then
 * keeps a global reference to the object's concrete class for method lookup; Dispose releases it.
 * OnTorchStateChanged caches the Java method ID on first use and invokes it on the Java object.
 * The static n_ method receives calls from Java, wraps both references and forwards them to the
 * managed listener.
 */
using System;
using Android.Runtime;

namespace Evsanix.DataCapture.Core.Source
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/interface[@name='TorchListener']"
	[Register ("com/evsanix/datacapture/core/source/TorchListener", DoNotGenerateAcw=true)]
	internal class ITorchListenerInvoker : global::Java.Lang.Object, global::Evsanix.DataCapture.Core.Source.ITorchListener {
		internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/source/TorchListener", typeof (ITorchListenerInvoker));

		/// <summary>
		/// Class reference of the Java interface itself, used only by Validate.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's own class, not the interface; it is zero after
		/// Dispose.
		/// </summary>
		IntPtr class_ref;

		public static global::Evsanix.DataCapture.Core.Source.ITorchListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.ITorchListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Validate runs before the base constructor, so a handle whose object does not
			// implement TorchListener is rejected with InvalidCastException instead of being
			// wrapped.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				                            JNIEnv.GetClassNameFromInstance (handle), "com.evsanix.datacapture.core.source.TorchListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			// Zeroing the reference makes a repeated Dispose skip the delete.
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ITorchListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference valid only for the current JNI frame, so it
			// is promoted to a global reference and the local one is deleted.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_onTorchStateChanged_Lcom_evsanix_datacapture_core_source_TorchState_;
#pragma warning disable 0169
		static Delegate GetOnTorchStateChanged_Lcom_evsanix_datacapture_core_source_TorchState_Handler ()
		{
			// The delegate is created on the first request and then reused from the static field.
			if (cb_onTorchStateChanged_Lcom_evsanix_datacapture_core_source_TorchState_ == null)
				cb_onTorchStateChanged_Lcom_evsanix_datacapture_core_source_TorchState_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnTorchStateChanged_Lcom_evsanix_datacapture_core_source_TorchState_);
			return cb_onTorchStateChanged_Lcom_evsanix_datacapture_core_source_TorchState_;
		}

		static void n_OnTorchStateChanged_Lcom_evsanix_datacapture_core_source_TorchState_ (IntPtr jnienv, IntPtr native__this, IntPtr native_state)
		{
			// Both references belong to the incoming JNI call, so DoNotTransfer wraps them without
			// taking ownership.
			global::Evsanix.DataCapture.Core.Source.ITorchListener __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.ITorchListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Evsanix.DataCapture.Core.Source.TorchState state = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.TorchState> (native_state, JniHandleOwnership.DoNotTransfer);
			__this.OnTorchStateChanged (state);
		}
#pragma warning restore 0169

		IntPtr id_onTorchStateChanged_Lcom_evsanix_datacapture_core_source_TorchState_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/interface[@name='TorchListener']/method[@name='onTorchStateChanged' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.TorchState']]"
		public unsafe void OnTorchStateChanged (global::Evsanix.DataCapture.Core.Source.TorchState state)
		{
			// The method ID is resolved once per instance against class_ref and then kept in the
			// field.
			if (id_onTorchStateChanged_Lcom_evsanix_datacapture_core_source_TorchState_ == IntPtr.Zero)
				id_onTorchStateChanged_Lcom_evsanix_datacapture_core_source_TorchState_ = JNIEnv.GetMethodID (class_ref, "onTorchStateChanged", "(Lcom/evsanix/datacapture/core/source/TorchState;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (state == null ? IntPtr.Zero : ((global::Java.Lang.Object) state).Handle);
			// CallVoidMethod dispatches virtually on the Java object and reaches its
			// implementation; a null state is passed as a Java null.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onTorchStateChanged_Lcom_evsanix_datacapture_core_source_TorchState_, __args);
		}
	}
}
