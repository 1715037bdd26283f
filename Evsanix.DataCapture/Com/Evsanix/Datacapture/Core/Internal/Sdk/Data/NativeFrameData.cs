/*
 * Binds the abstract Java class NativeFrameData, which exposes an image buffer, an integer
 * orientation, and the pair Retain and Release. Managed subclasses implement the four members and
 * are reached from Java through the n_ callbacks, whose delegates the Get...Handler methods create
 * on first use. NativeFrameDataInvoker implements the same members by calling the Java object; it
 * serves frames that come from Java with no managed peer type of their own. The binding keeps no
 * frame state, and every value comes from the implementation on each call.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Data {
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/data/NativeFrameData", DoNotGenerateAcw=true)]
	public abstract class NativeFrameData : global::Java.Lang.Object {
		/// <summary>
		/// The delegate is cached on first request and kept in a static field so the delegate
		/// handed to Java stays alive. Later requests return the same delegate.
		/// </summary>
		static Delegate cb_getImageBuffer;
#pragma warning disable 0169
		static Delegate GetGetImageBufferHandler ()
		{
			if (cb_getImageBuffer == null) {
				// The wrapper passes a managed exception from the callback back to Java rather
				// than letting it unwind through native code.
				cb_getImageBuffer = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetImageBuffer);
			}
			return cb_getImageBuffer;
		}

		static IntPtr n_GetImageBuffer (IntPtr jnienv, IntPtr native__this)
		{
			// Uses DoNotTransfer because Java still owns native__this. The returned buffer goes
			// back as a new local reference that the Java caller owns.
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.ImageBuffer);
		}
#pragma warning restore 0169

		static Delegate cb_getOrientation;
#pragma warning disable 0169
		static Delegate GetGetOrientationHandler ()
		{
			if (cb_getOrientation == null) {
				cb_getOrientation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetOrientation);
			}
			return cb_getOrientation;
		}

		static int n_GetOrientation (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The result is a primitive, so no handle conversion is needed and the override's int
			// is returned to Java as is.
			return __this.Orientation;
		}
#pragma warning restore 0169

		static Delegate cb_release;
#pragma warning disable 0169
		static Delegate GetReleaseHandler ()
		{
			if (cb_release == null) {
				cb_release = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Release);
			}
			return cb_release;
		}

		static void n_Release (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards Java's release call to the managed override. Nothing is returned, and no
			// reference changes hands.
			__this.Release ();
		}
#pragma warning restore 0169

		static Delegate cb_retain;
#pragma warning disable 0169
		static Delegate GetRetainHandler ()
		{
			if (cb_retain == null) {
				cb_retain = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Retain);
			}
			return cb_retain;
		}

		static void n_Retain (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Works like n_Release, for retain. The binding keeps no count of its own between the
			// two calls.
			__this.Retain ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.data']/class[@name='NativeFrameData']/constructor[@name='NativeFrameData' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe NativeFrameData () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means Java is attaching this peer to an object it made, so no new
			// object is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() lets a managed subclass be created as its own Java type, which is how
				// Java can reach that subclass's overrides through the callbacks.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.data']/class[@name='NativeFrameData']/method[@name='getImageBuffer' and count(parameter)=0]"
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeImageBuffer ImageBuffer {
			// The runtime looks up GetGetImageBufferHandler, named here, when it binds
			// getImageBuffer for a managed subclass.
			[Register ("getImageBuffer", "()Lcom/evsanix/datacapture/core/internal/sdk/common/geometry/NativeImageBuffer;", "GetGetImageBufferHandler")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.data']/class[@name='NativeFrameData']/method[@name='getOrientation' and count(parameter)=0]"
		public abstract int Orientation {
			[Register ("getOrientation", "()I", "GetGetOrientationHandler")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.data']/class[@name='NativeFrameData']/method[@name='release' and count(parameter)=0]"
		[Register ("release", "()V", "GetReleaseHandler")]
		public abstract void Release ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.data']/class[@name='NativeFrameData']/method[@name='retain' and count(parameter)=0]"
		[Register ("retain", "()V", "GetRetainHandler")]
		public abstract void Retain ();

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

		protected NativeFrameData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/data/NativeFrameData", typeof (NativeFrameData));
	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/data/NativeFrameData", DoNotGenerateAcw=true)]
	internal class NativeFrameDataInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData {

		/// <summary>
		/// The runtime creates this for Java frames that have no more specific managed type,
		/// because NativeFrameData itself is abstract.
		/// </summary>
		public NativeFrameDataInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/data/NativeFrameData", typeof (NativeFrameDataInvoker));

		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeImageBuffer ImageBuffer {
			[Register ("getImageBuffer", "()Lcom/evsanix/datacapture/core/internal/sdk/common/geometry/NativeImageBuffer;", "GetGetImageBufferHandler")]
			get {
				const string __id = "getImageBuffer.()Lcom/evsanix/datacapture/core/internal/sdk/common/geometry/NativeImageBuffer;";
				try {
					// Makes a virtual Java call so that the Java subclass's getImageBuffer runs.
					// The peer takes over the returned local reference.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeImageBuffer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public override unsafe int Orientation {
			[Register ("getOrientation", "()I", "GetGetOrientationHandler")]
			get {
				const string __id = "getOrientation.()I";
				try {
					// Returns the Java int as is, so a Java result of 2 reads as 2 in managed
					// code.
					return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				} finally {
				}
			}
		}

		[Register ("release", "()V", "GetReleaseHandler")]
		public override unsafe void Release ()
		{
			const string __id = "release.()V";
			try {
				// Makes a virtual void call to Java release; the Java implementation decides what
				// releasing does.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		[Register ("retain", "()V", "GetRetainHandler")]
		public override unsafe void Retain ()
		{
			const string __id = "retain.()V";
			try {
				// Makes a virtual void call to Java retain, with nothing done on the managed side
				// before or after.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

	}
}
