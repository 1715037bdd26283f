/*
 * Bridges the Java factory that builds a session from a session configuration, the object
 * NativeHttps.SetFactory passes to Java. A managed subclass implements Create. When Java calls
 * create on its peer, a cached native delegate enters n_Create, which wraps the configuration
 * handle, calls the override and hands the session back to Java as a new local reference. The
 * invoker subclass works the other way, for factories that exist only in Java. Both directions go
 * through the shared peer-member tables.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Https
{
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/https/NativeHttpsSessionFactory", DoNotGenerateAcw=true)]
	public abstract partial class NativeHttpsSessionFactory : global::Java.Lang.Object {


		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/https/NativeHttpsSessionFactory", typeof (NativeHttpsSessionFactory));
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

		protected NativeHttpsSessionFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Caches the delegate registered for create; it is built on the first request and reused
		/// afterwards.
		/// </summary>
		static Delegate? cb_create_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsSessionConfiguration_;
#pragma warning disable 0169
		/// <summary>
		/// Named in Create's Register attribute. The Func type takes the JNI environment, the
		/// receiver and the configuration, and returns an IntPtr, which is the Java handle of the
		/// session given back to Java.
		/// </summary>
		static Delegate GetCreate_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsSessionConfiguration_Handler ()
		{
			// CreateDelegate wraps n_Create so that managed exceptions go through the runtime's
			// handling instead of crossing into Java frames.
			if (cb_create_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsSessionConfiguration_ == null)
				cb_create_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsSessionConfiguration_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Create_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsSessionConfiguration_);
			return cb_create_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsSessionConfiguration_;
		}

		/// <summary>
		/// Native entry point that Java's create reaches through the delegate; its return value
		/// becomes the Java method's result.
		/// </summary>
		static IntPtr n_Create_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsSessionConfiguration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer is used because the caller owns the receiver and argument references
			// during the call. This line finds the managed factory behind the Java receiver.
			global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsSessionFactory __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsSessionFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A null configuration from Java stays null; the '!' below only silences the nullable
			// warning.
			global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsSessionConfiguration? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsSessionConfiguration> (native_p0, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle creates a new local reference to the session's Java peer, and
			// returning it hands that reference to the Java caller. A null session becomes a zero
			// handle, which Java sees as null.
			return JNIEnv.ToLocalJniHandle (__this.Create (p0!));
		}
#pragma warning restore 0169

		/// <summary>
		/// Called by managed subclasses. The runtime type passed in at the next step makes Java
		/// create the subclass's matching Java class, whose create calls back into n_Create.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe NativeHttpsSessionFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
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
		/// Every concrete factory must return a session for the configuration it is given.
		/// </summary>
		[global::Android.Runtime.Register ("create", "(Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsSessionConfiguration;)Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsSession;", "GetCreate_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsSessionConfiguration_Handler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsSession Create (global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsSessionConfiguration p0);

	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/https/NativeHttpsSessionFactory", DoNotGenerateAcw=true)]
	internal partial class NativeHttpsSessionFactoryInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsSessionFactory {

		/// <summary>
		/// Hides the base table so method lookups resolve against the invoker type for the same
		/// Java class.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/https/NativeHttpsSessionFactory", typeof (NativeHttpsSessionFactoryInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Called by the runtime for Java factory objects that have no managed subclass.
		/// </summary>
		public NativeHttpsSessionFactoryInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		[global::Android.Runtime.Register ("create", "(Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsSessionConfiguration;)Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsSession;", "GetCreate_Lcom_evsanix_datacapture_core_internal_module_https_NativeHttpsSessionConfiguration_Handler")]
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsSession Create (global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsSessionConfiguration? p0)
		{
			// The configuration is sent as its Java peer handle, or as Java null.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// A virtual Java call, so the Java object's own create runs.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("create.(Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsSessionConfiguration;)Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsSession;", this, __args);
			// TransferLocalRef gives the returned reference to the wrapper, which then owns it.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsSession>(__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

	}

}
