/*
 * Bridges a Java status-listener type to .NET in both directions. Managed code subclasses
 * NativeContextStatusListener and overrides the two abstract callbacks. When Java calls
 * onStatusChanged or onWarningsChanged on such an object, the runtime finds the native entry point
 * through the handler method named in each Register attribute. The static n_ method then unwraps
 * the JNI handles and dispatches to the override. NativeContextStatusListenerInvoker works the
 * other way: it wraps a Java listener that has no managed subclass and forwards each call to Java
 * by method name and signature.
 */
using System;

using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI {

	/// <java-name>
	/// com/evsanix/datacapture/core/internal/module/ui/NativeContextStatusListener
	/// </java-name>
	[Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeContextStatusListener", DoNotGenerateAcw=true)]
	public abstract class NativeContextStatusListener : global::Java.Lang.Object {


		/// <summary>
		/// Runs when managed code creates a listener subclass. The base call starts with no handle
		/// so that the Java peer can be made here.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe NativeContextStatusListener ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when Java created the object first and the runtime is
			// activating its managed peer. Returning here avoids creating a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			try {

				// GetType() is passed rather than this class, so a subclass gets its own Java peer
				// class and the Java callbacks reach its overrides.
				var __id = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// TransferLocalRef hands the new local reference over to this object as its own
				// handle. This has to happen before FinishCreateInstance completes construction on
				// that handle.
				SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Points the instance-member lookups at this class's JNI type. The invoker below overrides
		/// this with its own table.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// JNI class handle of the Java type, read from _members each time.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report the Java class and the managed type this binding
		/// stands for. The runtime compares them with an instance's actual type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object. The transfer value says whether the
		/// wrapper takes over the given reference.
		/// </summary>
		protected NativeContextStatusListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Binds the Java class name to this managed type. Every JNI lookup in this class goes
		/// through this one instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeContextStatusListener", typeof (NativeContextStatusListener));
		/// <summary>
		/// Cached callback delegate. It stays null until the handler below first runs, and each
		/// later request reuses it.
		/// </summary>
		static Delegate cb_onStatusChanged_Lcom_evsanix_datacapture_core_internal_sdk_common_NativeContextStatus_;
		#pragma warning disable 0169
		/// <summary>
		/// This method is named in the Register attribute on OnStatusChanged, so the runtime calls
		/// it when it binds the native method. JNINativeWrapper.CreateDelegate wraps the static
		/// method so that native code can call it.
		/// </summary>
		static Delegate GetOnStatusChanged_Lcom_evsanix_datacapture_core_internal_sdk_common_NativeContextStatus_Handler ()
		{
			if (cb_onStatusChanged_Lcom_evsanix_datacapture_core_internal_sdk_common_NativeContextStatus_ == null)
				cb_onStatusChanged_Lcom_evsanix_datacapture_core_internal_sdk_common_NativeContextStatus_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnStatusChanged_Lcom_evsanix_datacapture_core_internal_sdk_common_NativeContextStatus_);
			return cb_onStatusChanged_Lcom_evsanix_datacapture_core_internal_sdk_common_NativeContextStatus_;
		}

		static void n_OnStatusChanged_Lcom_evsanix_datacapture_core_internal_sdk_common_NativeContextStatus_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer is used because both handles are local references owned by the calling
			// Java frame, and the wrappers must not release them.
			global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeContextStatusListener __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeContextStatusListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.NativeContextStatus p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.NativeContextStatus> (native_p0, JniHandleOwnership.DoNotTransfer);
			// A virtual call, so the subclass override runs. A Java null argument arrives here as
			// null.
			__this.OnStatusChanged (p0);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeContextStatusListener']/method[@name='onStatusChanged' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.common.NativeContextStatus']]"
		[Register ("onStatusChanged", "(Lcom/evsanix/datacapture/core/internal/sdk/common/NativeContextStatus;)V", "GetOnStatusChanged_Lcom_evsanix_datacapture_core_internal_sdk_common_NativeContextStatus_Handler")]
		public abstract void OnStatusChanged (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.NativeContextStatus p0);

		/// <summary>
		/// Cached delegate for the warnings callback, created on first request just like the status
		/// one.
		/// </summary>
		static Delegate cb_onWarningsChanged_Ljava_util_ArrayList_;
		#pragma warning disable 0169
		static Delegate GetOnWarningsChanged_Ljava_util_ArrayList_Handler ()
		{
			if (cb_onWarningsChanged_Ljava_util_ArrayList_ == null)
				cb_onWarningsChanged_Ljava_util_ArrayList_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnWarningsChanged_Ljava_util_ArrayList_);
			return cb_onWarningsChanged_Ljava_util_ArrayList_;
		}

		static void n_OnWarningsChanged_Ljava_util_ArrayList_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeContextStatusListener __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeContextStatusListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java ArrayList is presented as IList<NativeError> through JavaList, again
			// without taking ownership of the reference.
			global::System.Collections.Generic.IList<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.NativeError> p0 = global::Android.Runtime.JavaList<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.NativeError>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnWarningsChanged (p0);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeContextStatusListener']/method[@name='onWarningsChanged' and count(parameter)=1 and parameter[1][@type='java.util.ArrayList&lt;com.evsanix.datacapture.core.internal.sdk.common.NativeError&gt;']]"
		[Register ("onWarningsChanged", "(Ljava/util/ArrayList;)V", "GetOnWarningsChanged_Ljava_util_ArrayList_Handler")]
		public abstract void OnWarningsChanged (global::System.Collections.Generic.IList<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.NativeError> p0);

	}

	/// <summary>
	/// The runtime creates this concrete type when a Java listener reaches managed code with no
	/// managed subclass behind it. It registers the same Java class name as the abstract type.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeContextStatusListener", DoNotGenerateAcw=true)]
	internal class NativeContextStatusListenerInvoker : NativeContextStatusListener {

		public NativeContextStatusListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// A separate member table keyed to the invoker type, so ManagedPeerType reports the
		/// invoker rather than the abstract class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeContextStatusListener", typeof (NativeContextStatusListenerInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeContextStatusListener']/method[@name='onStatusChanged' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.common.NativeContextStatus']]"
		[Register ("onStatusChanged", "(Lcom/evsanix/datacapture/core/internal/sdk/common/NativeContextStatus;)V", "GetOnStatusChanged_Lcom_evsanix_datacapture_core_internal_sdk_common_NativeContextStatus_Handler")]
		public override unsafe void OnStatusChanged (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.NativeContextStatus p0)
		{
			const string __id = "onStatusChanged.(Lcom/evsanix/datacapture/core/internal/sdk/common/NativeContextStatus;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null status is sent as a JNI null reference.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// The id joins the method name and its JNI signature. The method is resolved by that
			// id and called virtually, so the Java implementation runs.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeContextStatusListener']/method[@name='onWarningsChanged' and count(parameter)=1 and parameter[1][@type='java.util.ArrayList&lt;com.evsanix.datacapture.core.internal.sdk.common.NativeError&gt;']]"
		[Register ("onWarningsChanged", "(Ljava/util/ArrayList;)V", "GetOnWarningsChanged_Ljava_util_ArrayList_Handler")]
		public override unsafe void OnWarningsChanged (global::System.Collections.Generic.IList<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.NativeError> p0)
		{
			const string __id = "onWarningsChanged.(Ljava/util/ArrayList;)V";
			// Converts p0 into a local JNI reference to a Java list for the call.
			IntPtr native_p0 = global::Android.Runtime.JavaList<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.NativeError>.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Deleted in finally, so the local reference is freed even when the Java method
				// throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

	}
}
