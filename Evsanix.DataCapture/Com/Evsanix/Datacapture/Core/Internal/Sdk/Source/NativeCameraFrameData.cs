/*
 * Mirrors the Java class NativeCameraFrameData in both directions. Create and GetByteBuffer are
 * static calls from managed code into Java, and Create copies the managed buffer into a new Java
 * array, then copies it back after the call so any changes made on the Java side appear in the
 * caller's array. Release, Retain and TakeBuffer are abstract, and Java reaches a managed subclass
 * through the n_ callbacks, whose delegates the Get...Handler methods named in the Register
 * attributes supply and cache. NativeCameraFrameDataInvoker implements those abstract members for
 * plain Java instances by calling back into Java.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Source {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameData']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData", DoNotGenerateAcw=true)]
	public abstract class NativeCameraFrameData : global::Java.Lang.Object {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameData']/method[@name='create' and count(parameter)=6 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='byte[]'] and parameter[4][@type='com.evsanix.datacapture.core.internal.sdk.source.NativeCameraFrameDataPool'] and parameter[5][@type='int'] and parameter[6][@type='com.evsanix.datacapture.core.internal.module.common.geometry.NativeAxis']]"
		[global::Android.Runtime.Register ("create", "(II[BLcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameDataPool;ILcom/evsanix/datacapture/core/internal/module/common/geometry/NativeAxis;)Lcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData;", "")]
		public unsafe static global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData Create (int width, int height, byte[] buffer, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameDataPool pool, int orientation, global::Com.Evsanix.Datacapture.Core.Internal.Module.Common.Geometry.NativeAxis mirrorAxis)
		{
			const string __id = "create.(II[BLcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameDataPool;ILcom/evsanix/datacapture/core/internal/module/common/geometry/NativeAxis;)Lcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData;";
			// The managed bytes are copied into a new Java array; its local reference is deleted
			// in the finally block once the call is done.
			IntPtr native_buffer = global::Android.Runtime.JNIEnv.NewArray (buffer);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				// Arguments must follow the descriptor order (II[B, pool, I, axis): width, height,
				// buffer, pool, orientation, mirrorAxis.
				__args [0] = new JniArgumentValue (width);
				__args [1] = new JniArgumentValue (height);
				__args [2] = new JniArgumentValue (native_buffer);
				__args [3] = new JniArgumentValue ((pool == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pool).Handle);
				__args [4] = new JniArgumentValue (orientation);
				__args [5] = new JniArgumentValue ((mirrorAxis == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mirrorAxis).Handle);
				// Called as a static Java factory, so no instance handle is passed, only the six
				// arguments.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Because this sits in finally, the copy back and the deletion also run when the
				// Java call throws; a null buffer skips both steps.
				if (buffer != null) {
					// Copies the Java array's contents back into the caller's byte[], so the
					// caller sees any writes that Java made to the array during the call.
					global::Android.Runtime.JNIEnv.CopyArray (native_buffer, buffer);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_buffer);
				}
			}
		}

		/// <summary>
		/// Cached delegate for the Java "release" native method; it is built on first request and
		/// reused after that.
		/// </summary>
		static Delegate cb_release;
#pragma warning disable 0169
		/// <summary>
		/// The name of this method appears in the Register attribute on Release, which is how the
		/// runtime finds the delegate to bind to the Java method.
		/// </summary>
		static Delegate GetReleaseHandler ()
		{
			if (cb_release == null)
				cb_release = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Release);
			return cb_release;
		}

		static void n_Release (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the reference belongs to the Java caller; only the existing
			// managed peer is looked up, and then its Release override runs.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Release ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Raw JNI handle of the Java class, taken from the shared member table.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Table shared by the static methods and by instance lookups made through this type, keyed
		/// by the Java class name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData", typeof (NativeCameraFrameData));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; the Invoker below uses it to attach to a Java instance.
		/// </summary>
		protected NativeCameraFrameData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Built lazily and cached in the same way as cb_release, but for the Java "retain" method.
		/// </summary>
		static Delegate cb_retain;
#pragma warning disable 0169
		static Delegate GetRetainHandler ()
		{
			if (cb_retain == null)
				cb_retain = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Retain);
			return cb_retain;
		}

		static void n_Retain (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed peer for the calling Java object and runs its Retain override.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Retain ();
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe NativeCameraFrameData () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already present means the Java object exists and is paired with
			// this instance, so creating it again would make a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing the runtime type makes the Java object match the concrete managed
				// subclass rather than this abstract class.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				// The handle is attached before the Java constructor runs, so the Java object is
				// already paired with this instance when FinishCreateInstance invokes it.
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static Delegate cb_takeBuffer;
#pragma warning disable 0169
		/// <summary>
		/// Cached in the same way as the other handlers, with a signature that returns a JNI array
		/// handle.
		/// </summary>
		static Delegate GetTakeBufferHandler ()
		{
			if (cb_takeBuffer == null)
				cb_takeBuffer = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_TakeBuffer);
			return cb_takeBuffer;
		}

		static IntPtr n_TakeBuffer (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed byte[] from TakeBuffer is copied into a new Java array whose local
			// reference goes back to Java; a null result becomes a null Java array.
			return global::Android.Runtime.JNIEnv.NewArray (__this.TakeBuffer ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameData']/method[@name='release' and count(parameter)=0]"
		[global::Android.Runtime.Register ("release", "()V", "GetReleaseHandler")]
		public abstract void Release ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameData']/method[@name='retain' and count(parameter)=0]"
		[global::Android.Runtime.Register ("retain", "()V", "GetRetainHandler")]
		public abstract void Retain ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameData']/method[@name='takeBuffer' and count(parameter)=0]"
		[global::Android.Runtime.Register ("takeBuffer", "()[B", "GetTakeBufferHandler")]
		public abstract byte[] TakeBuffer ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameData']/method[@name='getByteBuffer' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.data.NativeFrameData']]"
		[global::Android.Runtime.Register ("getByteBuffer", "(Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;)[B", "")]
		public unsafe static byte[] GetByteBuffer (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData frameData)
		{
			const string __id = "getByteBuffer.(Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;)[B";
			try {
				// Static call with the frame data passed by handle; a null frameData is sent as a
				// null reference.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((frameData == null) ? IntPtr.Zero : ((global::Java.Lang.Object) frameData).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetArray copies the Java byte array into a new managed byte[] and, through
				// TransferLocalRef, takes over the returned local reference.
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

	}

	/// <summary>
	/// Bound to the same Java class with no Java wrapper class of its own; it implements the
	/// abstract members by calling into Java.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData", DoNotGenerateAcw=true)]
	internal class NativeCameraFrameDataInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData {

		/// <summary>
		/// A separate table keyed to this invoker type, so its instance calls resolve on the Java
		/// class named above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData", typeof (NativeCameraFrameDataInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Takes over or borrows the given handle according to transfer, in the same way as the
		/// protected base constructor.
		/// </summary>
		public NativeCameraFrameDataInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		[global::Android.Runtime.Register ("release", "()V", "GetReleaseHandler")]
		public override unsafe void Release ()
		{
			const string __id = "release.()V";
			try {
				// Forwards to Java's release with no arguments and no result; what releasing means
				// is decided by the Java object.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		[global::Android.Runtime.Register ("retain", "()V", "GetRetainHandler")]
		public override unsafe void Retain ()
		{
			const string __id = "retain.()V";
			try {
				// Forwards to Java's retain with no arguments and no result.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		[global::Android.Runtime.Register ("takeBuffer", "()[B", "GetTakeBufferHandler")]
		public override unsafe byte[] TakeBuffer ()
		{
			const string __id = "takeBuffer.()[B";
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The result is a copy of the Java array, so writes to the returned managed array
				// do not reach Java.
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}
	}

}
