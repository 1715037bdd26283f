/*
 * Bridges a Java class whose then method accepts a NativeBoolCallable, the boolean callback type
 * from this namespace. A managed subclass overrides Then. Java calls arrive at n_Then_…, which
 * maps both the receiver and the callback argument to their managed peers before calling Then. A
 * Java object with no managed subclass is wrapped by NativeWrappedFutureInvoker, whose Then passes
 * the callback's handle into the Java method. This type only hands the callback over; it never
 * calls Run on it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async
{
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture", DoNotGenerateAcw=true)]
	public abstract partial class NativeWrappedFuture : global::Java.Lang.Object {
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Static lookup for the Java class named here. The constructor, the handler and the
		/// invoker's call all go through it or through the invoker's own copy.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture", typeof (NativeWrappedFuture));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}


		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected NativeWrappedFuture (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		// Metadata.xml XPath constructor reference: path="/package[@name='com.evsanix.datacapture.core.internal.sdk.common.async']/class[@name='NativeWrappedFuture']/constructor[@name='NativeWrappedFuture' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe NativeWrappedFuture () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Creation is skipped when the peer already holds a Java handle, which happens when
			// Java constructed the object first.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Creates the Java instance for the actual runtime type, not for
				// NativeWrappedFuture itself. The returned local reference goes to SetHandle
				// before FinishCreateInstance runs the constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static Delegate? cb_then_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeBoolCallable_;
		[Register ("then", "(Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeBoolCallable;)V", "GetThen_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeBoolCallable_Handler")]
		public abstract void Then (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeBoolCallable? p0);

		static void n_Then_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeBoolCallable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Both incoming handles are borrowed from the JNI call, hence DoNotTransfer. The
			// callback argument is converted to its managed NativeBoolCallable peer before Then
			// sees it.
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeBoolCallable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Then (p0);
		}

		static Delegate GetThen_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeBoolCallable_Handler ()
		{
			// Lazy creation keeps one delegate in the static field for every later request of the
			// handler.
			if (cb_then_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeBoolCallable_ == null)
				cb_then_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeBoolCallable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Then_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeBoolCallable_);
			return cb_then_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeBoolCallable_;
		}

	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture", DoNotGenerateAcw=true)]
	internal partial class NativeWrappedFutureInvoker : NativeWrappedFuture {
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture", typeof (NativeWrappedFutureInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public NativeWrappedFutureInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/package[@name='com.evsanix.datacapture.core.internal.sdk.common.async']/class[@name='NativeWrappedFuture']/method[@name='then' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.common.async.NativeBoolCallable']]"
		[Register ("then", "(Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeBoolCallable;)V", "GetThen_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeBoolCallable_Handler")]
		public override unsafe void Then (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeBoolCallable? p0)
		{
			const string __id = "then.(Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeBoolCallable;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null callback is sent to Java as IntPtr.Zero. Otherwise the callback's existing
			// Java handle is passed directly, without a new reference being made.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Dispatches to the Java object's then. The JNI name and signature in __id must match
			// the Register attribute above.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

	}
}
