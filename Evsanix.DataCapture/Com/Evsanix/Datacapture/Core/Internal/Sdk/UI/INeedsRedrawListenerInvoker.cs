/*
 * Wraps a Java redraw listener so managed code can call setNeedsRedrawInMillis on it through JNI.
 * It also holds a static callback that forwards the same call from Java into a managed
 * implementation. It follows the same sequence as other interface wrappers: validate the instance
 * type, pin the runtime class as a global reference, look up the method ID lazily, and release the
 * class reference on Dispose.
 */
using System;
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.UI {

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/ui/NeedsRedrawListener", DoNotGenerateAcw=true)]
	internal class INeedsRedrawListenerInvoker : global::Java.Lang.Object, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.INeedsRedrawListener {
		internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/ui/NeedsRedrawListener", typeof (INeedsRedrawListenerInvoker));

		/// <summary>
		/// Global reference to the wrapped object's runtime class. The method ID lookup depends on
		/// it, and Dispose deletes it.
		/// </summary>
		nint class_ref;

		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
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

		public static new global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.INeedsRedrawListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.INeedsRedrawListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// A handle whose object is not a Java NeedsRedrawListener throws InvalidCastException
			// before the base constructor keeps it.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.evsanix.datacapture.core.internal.sdk.ui.NeedsRedrawListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public INeedsRedrawListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference is promoted to a global one and then freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Delegate for the Java-to-managed callback, created once on first request.
		/// </summary>
		static Delegate? cb_setNeedsRedrawInMillis_I;
#pragma warning disable 0169
		static Delegate GetSetNeedsRedrawInMillis_IHandler ()
		{
			if (cb_setNeedsRedrawInMillis_I == null)
				cb_setNeedsRedrawInMillis_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetNeedsRedrawInMillis_I);
			return cb_setNeedsRedrawInMillis_I;
		}

		static void n_SetNeedsRedrawInMillis_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// The Java caller keeps ownership of native__this. The int argument is forwarded
			// unchanged.
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.INeedsRedrawListener __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.INeedsRedrawListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetNeedsRedrawInMillis (p0);
		}
#pragma warning restore 0169

		IntPtr id_setNeedsRedrawInMillis_I;
		/// <summary>
		/// Looks up the "(I)V" method on first use and passes the millisecond value as a single JNI
		/// int.
		/// </summary>
		public unsafe void SetNeedsRedrawInMillis (int p0)
		{
			if (id_setNeedsRedrawInMillis_I == IntPtr.Zero)
				id_setNeedsRedrawInMillis_I = JNIEnv.GetMethodID (class_ref, "setNeedsRedrawInMillis", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_setNeedsRedrawInMillis_I, __args);
		}

	}
}
