/*
 * Lets managed code subclass, or call into, the abstract Java class NativeCameraFrameDataPool,
 * whose single abstract operation takes back a NativeCameraFrameData. The public constructor
 * creates a new Java instance and binds it to the managed subclass. When Java later calls
 * returnToPool, the runtime asks for the handler named in the Register attribute. That handler
 * builds and caches a delegate to n_ReturnToPool, which resolves the managed peers of the receiver
 * and the argument and then calls the subclass's ReturnToPool override.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.Source;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameDataPool']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameDataPool", DoNotGenerateAcw=true)]
	public abstract class NativeCameraFrameDataPool : global::Java.Lang.Object {

		/// <summary>
		/// JNI lookup table for the Java class; handles, threshold values and constructor calls all
		/// go through it, so the class path must match the Java class exactly.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameDataPool", typeof (NativeCameraFrameDataPool));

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

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this peer takes over the
		/// given reference.
		/// </summary>
		protected NativeCameraFrameDataPool (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameDataPool']/constructor[@name='NativeCameraFrameDataPool' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe NativeCameraFrameDataPool () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the runtime is already binding this peer to a Java-side
			// instance, so no second Java object is created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Allocates the Java object for the runtime type with the no-argument signature;
			// SetHandle has to run before FinishCreateInstance so that the Java constructor can
			// find this peer if it calls back.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

#pragma warning disable 0169
		/// <summary>
		/// Stays null until the runtime first asks for the returnToPool handler.
		/// </summary>
		static Delegate cb_returnToPool_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_;
#pragma warning restore 0169

		/// <summary>
		/// Java enters here when returnToPool is called on an object backed by a managed subclass;
		/// JNI owns both references, hence DoNotTransfer, and a null frame arrives as null.
		/// </summary>
		static void n_ReturnToPool_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameDataPool __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameDataPool> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ReturnToPool (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameDataPool']/method[@name='returnToPool' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.source.NativeCameraFrameData']]"
		[global::Android.Runtime.Register ("returnToPool", "(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData;)V", "GetReturnToPool_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_Handler")]
		public abstract void ReturnToPool (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData p0);

		/// <summary>
		/// Named in the Register attribute on ReturnToPool; creates the wrapped delegate on the
		/// first request and returns the cached one afterwards.
		/// </summary>
		private static Delegate GetReturnToPool_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_Handler ()
		{
			if (cb_returnToPool_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_ == null)
				cb_returnToPool_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ReturnToPool_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_);
			return cb_returnToPool_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_;
		}

	}
}
