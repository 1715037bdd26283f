/*
 * Gives .NET code a concrete wrapper for Java objects of the abstract NativeAbstractCamera class,
 * so calls reach the Java implementation through JNI.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Source {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeAbstractCamera']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/source/NativeAbstractCamera", DoNotGenerateAcw=true)]
	internal class NativeAbstractCameraInvoker : NativeAbstractCamera {
		/// <summary>
		/// Wraps an existing Java object handle; transfer says whether this wrapper takes over the
		/// JNI reference.
		/// </summary>
		public NativeAbstractCameraInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{}
		
		[Register ("asFrameSource", "()Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;", "GetAsFrameSourceHandler")]
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource AsFrameSource ()
		{
			const string __id = "asFrameSource.()Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;";
			// The name-and-signature key picks the Java method, which is dispatched on the Java
			// object's own class.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// TransferLocalRef lets the returned wrapper own and release the local reference from
			// the call.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
		/// <summary>
		/// Member lookup for the Java class, shared by all instances of this invoker.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/source/NativeAbstractCamera", typeof (NativeAbstractCameraInvoker));
		
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
		
	}
}
