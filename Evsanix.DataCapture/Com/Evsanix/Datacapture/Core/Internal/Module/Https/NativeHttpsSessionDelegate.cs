/*
 * Carries completion callbacks from Java to managed code. A C# subclass overrides DidComplete.
 * When Java calls didComplete on that subclass's peer, the runtime calls the cached native
 * delegate, and n_DidComplete wraps the session and task handles and dispatches to the override.
 * The invoker subclass works the other way, letting managed code call didComplete on a Java object
 * that has no managed subclass. The third argument of the Register attribute on DidComplete names
 * the handler getter that joins the Java method to this dispatch code.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Https
{
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/https/NativeHttpsSessionDelegate", DoNotGenerateAcw=true)]
	public abstract partial class NativeHttpsSessionDelegate : global::Java.Lang.Object {


		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/https/NativeHttpsSessionDelegate", typeof (NativeHttpsSessionDelegate));
		internal static IntPtr class_ref {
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

		protected NativeHttpsSessionDelegate (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Caches the delegate given to JNI for didComplete; it is built on the first request and
		/// then reused.
		/// </summary>
		static Delegate? cb_didComplete_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsSession_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsTask_;
#pragma warning disable 0169
		/// <summary>
		/// The runtime calls this getter, named in DidComplete's Register attribute, when it binds
		/// the Java method to native code. JNINativeWrapper.CreateDelegate wraps the handler so
		/// that exceptions thrown in managed code pass through the runtime's exception handling
		/// instead of unwinding into Java frames.
		/// </summary>
		static Delegate GetDidComplete_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsSession_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsTask_Handler ()
		{
			if (cb_didComplete_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsSession_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsTask_ == null)
				cb_didComplete_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsSession_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsTask_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_DidComplete_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsSession_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsTask_);
			return cb_didComplete_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsSession_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsTask_;
		}

		/// <summary>
		/// JNI passes the environment, the receiving Java object and then the two Java parameters
		/// in signature order.
		/// </summary>
		static void n_DidComplete_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsSession_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsTask_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// DoNotTransfer is used because these handles belong to the Java caller for the length
			// of the call, so the wrappers must not delete them. This line finds the managed peer
			// of the receiver.
			global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsSessionDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsSessionDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A null Java argument gives null here. The '!' at the call only silences the nullable
			// warning, so overrides can still receive null.
			global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsSession? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsSession> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTask? p1 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTask> (native_p1, JniHandleOwnership.DoNotTransfer);
			// A virtual call, so the concrete subclass's override runs.
			__this.DidComplete (p0!, p1!);
		}
#pragma warning restore 0169

		/// <summary>
		/// Called by managed subclasses. GetType gives the subclass type, so Java creates that
		/// subclass's matching Java class, whose didComplete forwards back into managed code.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe NativeHttpsSessionDelegate () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips construction when a Java peer is already bound to this object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Every concrete subclass must implement this method. The parameters are the session and
		/// the task named in the Java signature.
		/// </summary>
		[global::Android.Runtime.Register ("didComplete", "(Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsSession;Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsTask;)V", "GetDidComplete_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsSession_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsTask_Handler")]
		public abstract void DidComplete (global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsSession p0, global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTask p1);

	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/https/NativeHttpsSessionDelegate", DoNotGenerateAcw=true)]
	internal partial class NativeHttpsSessionDelegateInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsSessionDelegate {

		/// <summary>
		/// Hides the base table so lookups resolve against the invoker type for the same Java
		/// class.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/https/NativeHttpsSessionDelegate", typeof (NativeHttpsSessionDelegateInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Called by the runtime to wrap Java delegate objects that have no managed subclass.
		/// </summary>
		public NativeHttpsSessionDelegateInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		[global::Android.Runtime.Register ("didComplete", "(Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsSession;Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsTask;)V", "GetDidComplete_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsSession_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsTask_Handler")]
		public override unsafe void DidComplete (global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsSession p0, global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTask p1)
		{
			// Null arguments are sent as zero handles, which Java sees as null.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// InvokeAbstractVoidMethod makes a virtual Java call, so the Java object's own
			// implementation runs, not a managed override.
			_members.InstanceMethods.InvokeAbstractVoidMethod ("didComplete.(Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsSession;Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsTask;)V", this, __args);
		}

	}

}
