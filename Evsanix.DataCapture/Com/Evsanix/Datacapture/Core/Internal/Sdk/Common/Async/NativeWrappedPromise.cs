/*
 * Bridges a Java class with two argumentless notifications, setDone and setError. Managed
 * subclasses override SetDone and SetError. Java calls reach them through n_SetDone and
 * n_SetError, whose delegates GetSetDoneHandler and GetSetErrorHandler create once and cache.
 * NativeWrappedPromiseInvoker covers Java objects with no managed subclass and forwards both calls
 * to Java. Neither method takes or returns a value, so no result or error detail travels through
 * this type.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async
{
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedPromise", DoNotGenerateAcw=true)]
	public abstract partial class NativeWrappedPromise : global::Java.Lang.Object {
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Per-type lookup for the Java class. The constructor and both handlers resolve through
		/// it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedPromise", typeof (NativeWrappedPromise));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}


		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected NativeWrappedPromise (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		// Metadata.xml XPath constructor reference: path="/package[@name='com.evsanix.datacapture.core.internal.sdk.common.async']/class[@name='NativeWrappedPromise']/constructor[@name='NativeWrappedPromise' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe NativeWrappedPromise () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java handle is already attached, which avoids a second Java
			// object for the same peer.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Builds the Java object of the runtime type. The steps are ordered so that this
				// peer owns the reference before the Java constructor runs.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static Delegate? cb_setDone;
		[Register ("setDone", "()V", "GetSetDoneHandler")]
		public abstract void SetDone ();

		static void n_SetDone (IntPtr jnienv, IntPtr native__this)
		{
			// Recovers the managed subclass from the Java receiver. The reference is not owned
			// here, so DoNotTransfer is used.
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedPromise> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetDone ();
		}

		static Delegate GetSetDoneHandler ()
		{
			// Each method has its own static field, so each handler caches its own delegate
			// independently.
			if (cb_setDone == null)
				cb_setDone = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SetDone);
			return cb_setDone;
		}

		static Delegate? cb_setError;
		[Register ("setError", "()V", "GetSetErrorHandler")]
		public abstract void SetError ();

		static void n_SetError (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedPromise> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetError ();
		}

		static Delegate GetSetErrorHandler ()
		{
			if (cb_setError == null)
				cb_setError = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SetError);
			return cb_setError;
		}

	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedPromise", DoNotGenerateAcw=true)]
	internal partial class NativeWrappedPromiseInvoker : NativeWrappedPromise {
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedPromise", typeof (NativeWrappedPromiseInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public NativeWrappedPromiseInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/package[@name='com.evsanix.datacapture.core.internal.sdk.common.async']/class[@name='NativeWrappedPromise']/method[@name='setDone' and count(parameter)=0]"
		[Register ("setDone", "()V", "GetSetDoneHandler")]
		public override unsafe void SetDone ()
		{
			const string __id = "setDone.()V";
			// The call has no arguments, so null stands in for the argument array. setError below
			// does the same.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/package[@name='com.evsanix.datacapture.core.internal.sdk.common.async']/class[@name='NativeWrappedPromise']/method[@name='setError' and count(parameter)=0]"
		[Register ("setError", "()V", "GetSetErrorHandler")]
		public override unsafe void SetError ()
		{
			const string __id = "setError.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

	}
}
