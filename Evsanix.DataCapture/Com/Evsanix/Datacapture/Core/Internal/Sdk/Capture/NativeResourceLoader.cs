/*
 * Fetches a resource, named by a string, as a byte array across the Java/managed boundary in both
 * directions. When Java calls load on the counterpart of a managed subclass, the cached handler
 * delegate reaches n_Load_Ljava_lang_String_. That method converts the Java name to managed text,
 * calls the override, and copies the bytes into a new Java array. When managed code calls Load on
 * a Java-implemented loader, the invoker sends the name as a Java string and converts the returned
 * Java array to a managed byte array.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeResourceLoader']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/capture/NativeResourceLoader", DoNotGenerateAcw=true)]
	public abstract class NativeResourceLoader : global::Java.Lang.Object {
		/// <summary>
		/// Peer table for the Java loader class. The constructor and the class handle are resolved
		/// through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/capture/NativeResourceLoader", typeof (NativeResourceLoader));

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

		protected NativeResourceLoader (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeResourceLoader']/constructor[@name='NativeResourceLoader' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe NativeResourceLoader () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object exists, so no second instance is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			// Allocates using the runtime type, so a managed subclass gets a Java counterpart
			// whose load calls come back to its override.
			var __id = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// Attaches the managed object before the Java constructor runs.
			SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
		static Delegate cb_load_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeResourceLoader']/method[@name='load' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("load", "(Ljava/lang/String;)[B", "GetLoad_Ljava_lang_String_Handler")]
		public abstract byte[] Load (string p0);

		/// <summary>
		/// Creates and caches the delegate Java uses for load on a managed subclass. This method's
		/// name must match the third argument of the Register attribute on Load.
		/// </summary>
		static Delegate GetLoad_Ljava_lang_String_Handler ()
		{
			if (cb_load_Ljava_lang_String_ == null)
				cb_load_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Load_Ljava_lang_String_);
			return cb_load_Ljava_lang_String_;
		}

		static IntPtr n_Load_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// The receiver reference belongs to the JNI call frame, hence DoNotTransfer.
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeResourceLoader __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeResourceLoader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed byte array is copied into a new Java byte array, whose local reference
			// becomes the Java return value.
			return JNIEnv.NewArray (__this.Load (p0));
		}

	}

	/// <summary>
	/// Wraps Java-implemented loaders so managed callers can call Load on them.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/capture/NativeResourceLoader", DoNotGenerateAcw=true)]
	internal class NativeResourceLoaderInvoker : NativeResourceLoader {

		public NativeResourceLoaderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/capture/NativeResourceLoader", typeof (NativeResourceLoaderInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeResourceLoader']/method[@name='load' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("load", "(Ljava/lang/String;)[B", "GetLoad_Ljava_lang_String_Handler")]
		public override unsafe byte[] Load (string p0)
		{
			const string __id = "load.(Ljava/lang/String;)[B";
			// Local reference for the name argument, owned by this method until the finally block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Virtual Java dispatch, so the Java object's own load implementation runs.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// Converts the returned Java byte array to a managed byte array and releases the
				// returned reference.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Frees the argument reference even when the Java call throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

	}
}
