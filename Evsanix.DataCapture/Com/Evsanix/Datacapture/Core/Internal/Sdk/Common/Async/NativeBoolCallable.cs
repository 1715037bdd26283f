/*
 * Bridges a Java callback class whose run method takes one boolean. A managed subclass overrides
 * Run, and Java calls reach it through n_Run_Z, which GetRun_ZHandler supplies under the handler
 * name given in the Register attribute. A Java instance with no managed subclass behind it is
 * wrapped by NativeBoolCallableInvoker, whose Run forwards to the Java method. Each of the two
 * classes resolves its Java methods through its own JniPeerMembers.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async
{
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/common/async/NativeBoolCallable", DoNotGenerateAcw=true)]
	public abstract partial class NativeBoolCallable : global::Java.Lang.Object {
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Holds the lookup of the Java class and its members by JNI name. class_ref and the
		/// threshold overrides below read from it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/common/async/NativeBoolCallable", typeof (NativeBoolCallable));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}


		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected NativeBoolCallable (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		// Metadata.xml XPath constructor reference: path="/package[@name='com.evsanix.datacapture.core.internal.sdk.common.async']/class[@name='NativeBoolCallable']/constructor[@name='NativeBoolCallable' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe NativeBoolCallable () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the Java object already exists, for example when Java created
			// it first and this managed peer is being attached. In that case a second Java object
			// is not built.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Starts the Java object for GetType() rather than for this abstract class, so a
				// subclass gets its own Java counterpart. SetHandle takes over the local
				// reference, and only then does FinishCreateInstance run the Java no-argument
				// constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static Delegate? cb_run_Z;
		[Register ("run", "(Z)V", "GetRun_ZHandler")]
		public abstract void Run (bool p0);

		static void n_Run_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			// DoNotTransfer is used because the receiver reference is borrowed from the incoming
			// JNI call and must not be released here.
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeBoolCallable> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Run (p0);
		}

		static Delegate GetRun_ZHandler ()
		{
			// The delegate is created once and kept in cb_run_Z. The static field also keeps it
			// reachable after it is handed to native code.
			if (cb_run_Z == null)
				cb_run_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_Run_Z);
			return cb_run_Z;
		}

	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/common/async/NativeBoolCallable", DoNotGenerateAcw=true)]
	internal partial class NativeBoolCallableInvoker : NativeBoolCallable {
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/common/async/NativeBoolCallable", typeof (NativeBoolCallableInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public NativeBoolCallableInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/package[@name='com.evsanix.datacapture.core.internal.sdk.common.async']/class[@name='NativeBoolCallable']/method[@name='run' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("run", "(Z)V", "GetRun_ZHandler")]
		public override unsafe void Run (bool p0)
		{
			const string __id = "run.(Z)V";
			// One stack slot carries the flag as the single boolean argument of the (Z)V
			// signature. InvokeAbstractVoidMethod then dispatches to the Java object's own run.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

	}
}
