/*
 * Lets managed code drive a Java NativeAndroidCamera object that it reaches only through a JNI
 * handle, by forwarding every property and method to the Java side. Each member builds a
 * "name.signature" key from the method's JNI descriptor and calls it as a virtual instance method
 * on this object's handle through the shared static _members table. Object arguments go across as
 * their JNI handles, and a null reference is sent when the managed argument is null. Object
 * results come back as local references that GetObject takes over and wraps in the matching
 * managed type. The only state is the static member table and the handle held by the base class.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Source {
	/// <summary>
	/// Maps this class onto the existing Java class named here, and DoNotGenerateAcw=true means no
	/// Java wrapper class is created for it, so Java never calls into this type by itself.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/source/NativeAndroidCamera", DoNotGenerateAcw=true)]
	internal class NativeAndroidCameraInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera {

		/// <summary>
		/// One table for all instances, keyed by the Java class name; it resolves and caches JNI
		/// method IDs by the "name.signature" strings used in the members below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/source/NativeAndroidCamera", typeof (NativeAndroidCameraInvoker));

		/// <summary>
		/// Returning the table above makes lookups made through this instance resolve against the
		/// Java class registered for the invoker.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer tells the base class whether it takes
		/// over the given reference (such as TransferLocalRef) or leaves the caller's reference
		/// alone (DoNotTransfer).
		/// </summary>
		public NativeAndroidCameraInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public override unsafe global::Evsanix.DataCapture.Core.Source.FrameSourceState CurrentState {
			[Register ("getCurrentState", "()Lcom/evsanix/datacapture/core/source/FrameSourceState;", "GetGetCurrentStateHandler")]
			get {
				// The descriptor "()L...FrameSourceState;" means no parameters and an object
				// result, so the call below passes null for the argument array.
				const string __id = "getCurrentState.()Lcom/evsanix/datacapture/core/source/FrameSourceState;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// TransferLocalRef lets the wrapper consume the local reference that the Java
					// call returned; a null Java result gives a null managed value.
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.FrameSourceState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public override unsafe global::Evsanix.DataCapture.Core.Source.FrameSourceState DesiredState {
			[Register ("getDesiredState", "()Lcom/evsanix/datacapture/core/source/FrameSourceState;", "GetGetDesiredStateHandler")]
			get {
				// Same shape as CurrentState: no arguments and a FrameSourceState object result,
				// but it reads the desired state rather than the current one.
				const string __id = "getDesiredState.()Lcom/evsanix/datacapture/core/source/FrameSourceState;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.FrameSourceState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public override unsafe bool IsTorchAvailable {
#pragma warning disable 0169
			[Register ("isTorchAvailable", "()Z", "GetIsTorchAvailableHandler")]
			get {
				// "()Z" is a JNI boolean result, which InvokeAbstractBooleanMethod returns as a
				// bool directly, so no wrapper object or reference transfer is involved.
				const string __id = "isTorchAvailable.()Z";
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			}
#pragma warning restore 0169
		}

		public override unsafe global::Evsanix.DataCapture.Core.Source.CameraPosition Position {
			[Register ("getPosition", "()Lcom/evsanix/datacapture/core/source/CameraPosition;", "GetGetPositionHandler")]
			get {
				// No arguments; the result is a Java CameraPosition object, wrapped below in the
				// same way as the frame source states.
				const string __id = "getPosition.()Lcom/evsanix/datacapture/core/source/CameraPosition;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.CameraPosition> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		[Register ("addListenerAsync", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V", "GetAddListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler")]
		public override unsafe void AddListenerAsync (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener p0)
		{
			const string __id = "addListenerAsync.(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V";
			try {
				// A single argument slot lives on the stack for this call only, so nothing needs
				// to be freed afterwards.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast to Java.Lang.Object is what exposes the handle, so a listener that is
				// not a Java.Lang.Object throws InvalidCastException here; a null listener is sent
				// as a null reference and the Java method decides what that means.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Returns as soon as the Java method returns, because the descriptor ends in V and
				// yields nothing to wait on.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		[Register ("applySettingsAsyncAndroid", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraSettings;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;", "GetApplySettingsAsyncAndroid_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraSettings_Handler")]
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture ApplySettingsAsyncAndroid (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraSettings p0)
		{
			const string __id = "applySettingsAsyncAndroid.(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraSettings;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The settings object is passed by handle, so the Java side reads the same object
				// rather than a copy made here.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The caller gets the Java future wrapped as NativeWrappedFuture; completion of
				// the settings change is observed through that object, not through this call.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[Register ("applyTorchStateAsync", "(Lcom/evsanix/datacapture/core/source/TorchState;)V", "GetApplyTorchStateAsync_Lcom_evsanix_datacapture_core_source_TorchState_Handler")]
		public override unsafe void ApplyTorchStateAsync (global::Evsanix.DataCapture.Core.Source.TorchState p0)
		{
			const string __id = "applyTorchStateAsync.(Lcom/evsanix/datacapture/core/source/TorchState;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The torch state is a Java object here, not a number, so it travels by handle
				// like the other object arguments.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		[Register ("asAbstractCamera", "()Lcom/evsanix/datacapture/core/internal/module/source/NativeAbstractCamera;", "GetAsAbstractCameraHandler")]
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeAbstractCamera AsAbstractCamera ()
		{
			const string __id = "asAbstractCamera.()Lcom/evsanix/datacapture/core/internal/module/source/NativeAbstractCamera;";
			try {
				// Returns a view of the same Java camera typed as NativeAbstractCamera, built by
				// the Java method and then wrapped here.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeAbstractCamera> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[Register ("asFrameSource", "()Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;", "GetAsFrameSourceHandler")]
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource AsFrameSource ()
		{
			const string __id = "asFrameSource.()Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;";
			try {
				// Like AsAbstractCamera, but the Java result is typed and wrapped as
				// NativeFrameSource.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[Register ("onFrameOutputAndroid", "(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData;)V", "GetOnFrameOutputAndroid_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_Handler")]
		public override unsafe void OnFrameOutputAndroid (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData p0)
		{
			const string __id = "onFrameOutputAndroid.(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The frame data travels by handle, so the Java side works on the same
				// NativeCameraFrameData object that the caller holds.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		[Register ("removeListenerAsync", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V", "GetRemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler")]
		public override unsafe void RemoveListenerAsync (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener p0)
		{
			const string __id = "removeListenerAsync.(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Mirrors AddListenerAsync with the same argument handling, including null and the
				// cast to Java.Lang.Object.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		[Register ("setDelegate", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraDelegate;)V", "GetSetDelegate_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegate_Handler")]
		public override unsafe void SetDelegate (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate p0)
		{
			const string __id = "setDelegate.(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraDelegate;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null delegate is sent as a null Java reference; this method adds no check of
				// its own before the call.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		[Register ("switchToDesiredStateAsyncAndroid", "(Lcom/evsanix/datacapture/core/source/FrameSourceState;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;", "GetSwitchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_Handler")]
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture SwitchToDesiredStateAsyncAndroid (global::Evsanix.DataCapture.Core.Source.FrameSourceState p0)
		{
			const string __id = "switchToDesiredStateAsyncAndroid.(Lcom/evsanix/datacapture/core/source/FrameSourceState;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The requested state is passed by handle and the result, like
				// ApplySettingsAsyncAndroid's, is a future that tracks the switch.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}
}
