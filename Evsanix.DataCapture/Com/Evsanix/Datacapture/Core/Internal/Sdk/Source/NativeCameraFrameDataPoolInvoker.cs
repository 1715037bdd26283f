/*
 * Concrete wrapper used when Java hands over a NativeCameraFrameDataPool that has no managed
 * subclass; it forwards ReturnToPool to the Java object's own returnToPool instead of implementing
 * it.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.Source;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameDataPool']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameDataPool", DoNotGenerateAcw=true)]
	internal class NativeCameraFrameDataPoolInvoker : NativeCameraFrameDataPool {

		/// <summary>
		/// Keyed to the invoker type so that ThresholdType reports the invoker, while the Java
		/// class path stays that of the abstract class.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameDataPool", typeof (NativeCameraFrameDataPoolInvoker));

		public NativeCameraFrameDataPoolInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameDataPool']/method[@name='returnToPool' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.source.NativeCameraFrameData']]"
		[global::Android.Runtime.Register ("returnToPool", "(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData;)V", "GetReturnToPool_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_Handler")]
		public override unsafe void ReturnToPool (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData p0)
		{
			const string __id = "returnToPool.(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null frame becomes IntPtr.Zero, which Java receives as null.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Looks the method up by the name and signature in __id, which must match the Java
			// declaration, and calls it virtually, so the Java object's real class picks the
			// implementation.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

	}
}
