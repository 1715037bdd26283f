/*
 * Lets managed code call the abstract methods of a Java serialization helper whose instance lives
 * on the Java side, by forwarding every call over JNI. Each override packs its arguments into a
 * stack-allocated JniArgumentValue array, turns a null managed wrapper into a Java null, and
 * dispatches by method name and JNI signature through the shared static _members table. Methods
 * that return objects wrap the returned local reference with GetObject and take ownership of it.
 * The signatures link the types: CreateMode turns a data-capture context into a tracking mode, the
 * overlay factories take that mode, the Change…AddedToView methods take an overlay, a view and a
 * flag, and ApplySettings and the Update…FromJson methods act on existing mode, settings and
 * overlay objects. No state is kept beyond the Java handle given to the constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture;
using Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay;
using Com.Evsanix.Datacapture.Core.Internal.Module.Source;
using Com.Evsanix.Datacapture.Core.Internal.Module.UI;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.Json;

namespace Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Serialization {
	/// <summary>
	/// The Register attribute binds this type to the named Java class, and DoNotGenerateAcw=true
	/// means no Android callable wrapper is produced for it, so this type only wraps Java instances
	/// that already exist rather than being creatable from Java.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializerHelper", DoNotGenerateAcw=true)]
	internal class NativeBarcodeTrackingDeserializerHelperInvoker : NativeBarcodeTrackingDeserializerHelper {

		/// <summary>
		/// Wraps an existing Java reference, and transfer tells the base class how to treat handle,
		/// for example whether to take over a local reference and release it. The handle must point
		/// to an instance of the registered Java class, because every method below dispatches on
		/// it.
		/// </summary>
		public NativeBarcodeTrackingDeserializerHelperInvoker (global::System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Caches the JNI class and method lookups for the Java class named here, keyed by the
		/// "name.signature" strings used below. It is static and shared by every instance, and the
		/// class path must match the Java class exactly or every lookup fails when a method is
		/// first called.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializerHelper", typeof (NativeBarcodeTrackingDeserializerHelperInvoker));

		/// <summary>
		/// The base class reads this to find the member table, so all instance calls below resolve
		/// against the Java class registered in _members.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the managed peer type recorded in _members, which is this invoker type.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}


		/// <summary>
		/// Passes a tracking mode and a settings object to the Java applySettings method; either
		/// argument may be null, and Java then receives a null reference, with the outcome left to
		/// the Java implementation.
		/// </summary>
		[global::Android.Runtime.Register ("applySettings", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTrackingSettings;)V", "GetApplySettings_Lcom_evsanix_datacapture_barcode_tracking_internal_module_capture_NativeBarcodeTracking_Lcom_evsanix_datacapture_barcode_tracking_internal_module_capture_NativeBarcodeTrackingSettings_Handler")]
		public unsafe override void ApplySettings (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTracking p0, global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTrackingSettings p1)
		{
			// The id is the Java method name, a dot, and its JNI descriptor; here two object
			// parameters (each written L…;) and V for a void return. It must match the Java
			// declaration exactly, or the method lookup fails at call time.
			const string __id = "applySettings.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTrackingSettings;)V";
			try {
				// The array length must equal the parameter count in the descriptor; stackalloc
				// keeps it on the stack and valid only for this call, which is enough because JNI
				// reads it during the call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null wrapper becomes IntPtr.Zero, which JNI passes as Java null; otherwise the
				// wrapper's existing handle is passed without creating a new reference.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// Abstract dispatch calls through the Java object's own class, so the concrete
				// Java implementation runs, and a Java exception left pending by the call is
				// raised as a managed exception.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Sends an advanced overlay, a view and a boolean to Java; the descriptor ending ";Z)V"
		/// shows the third parameter is a Java boolean and that nothing is returned.
		/// </summary>
		[global::Android.Runtime.Register ("changeAdvancedOverlayAddedToView", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingAdvancedOverlay;Lcom/evsanix/datacapture/core/internal/module/ui/NativeDataCaptureView;Z)V", "GetChangeAdvancedOverlayAddedToView_Lcom_evsanix_datacapture_barcode_tracking_internal_module_ui_overlay_NativeBarcodeTrackingAdvancedOverlay_Lcom_evsanix_datacapture_core_internal_module_ui_NativeDataCaptureView_ZHandler")]
		public unsafe override void ChangeAdvancedOverlayAddedToView (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay.NativeBarcodeTrackingAdvancedOverlay p0, global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeDataCaptureView p1, bool p2)
		{
			const string __id = "changeAdvancedOverlayAddedToView.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingAdvancedOverlay;Lcom/evsanix/datacapture/core/internal/module/ui/NativeDataCaptureView;Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// The bool is marshalled as a JNI jboolean, so it arrives in Java as the primitive
				// true or false.
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Same shape as ChangeAdvancedOverlayAddedToView but for the basic overlay class; the
		/// descriptor names the exact overlay type, so the two methods are not interchangeable.
		/// </summary>
		[global::Android.Runtime.Register ("changeBasicOverlayAddedToView", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingBasicOverlay;Lcom/evsanix/datacapture/core/internal/module/ui/NativeDataCaptureView;Z)V", "GetChangeBasicOverlayAddedToView_Lcom_evsanix_datacapture_barcode_tracking_internal_module_ui_overlay_NativeBarcodeTrackingBasicOverlay_Lcom_evsanix_datacapture_core_internal_module_ui_NativeDataCaptureView_ZHandler")]
		public unsafe override void ChangeBasicOverlayAddedToView (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay.NativeBarcodeTrackingBasicOverlay p0, global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeDataCaptureView p1, bool p2)
		{
			const string __id = "changeBasicOverlayAddedToView.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingBasicOverlay;Lcom/evsanix/datacapture/core/internal/module/ui/NativeDataCaptureView;Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Asks Java to build an advanced overlay for the given tracking mode and returns a managed
		/// wrapper for the result.
		/// </summary>
		[global::Android.Runtime.Register ("createAdvancedOverlay", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingAdvancedOverlay;", "GetCreateAdvancedOverlay_Lcom_evsanix_datacapture_barcode_tracking_internal_module_capture_NativeBarcodeTracking_Handler")]
		public unsafe override global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay.NativeBarcodeTrackingAdvancedOverlay CreateAdvancedOverlay (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTracking p0)
		{
			const string __id = "createAdvancedOverlay.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingAdvancedOverlay;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// InvokeAbstractObjectMethod yields a JNI local reference, and TransferLocalRef
				// hands it to GetObject, which takes ownership and releases that local reference,
				// so nothing leaks. If Java returns null, the handle is IntPtr.Zero and this
				// method returns null.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay.NativeBarcodeTrackingAdvancedOverlay> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Basic-overlay counterpart of CreateAdvancedOverlay, with the same reference ownership
		/// and null result when Java returns null.
		/// </summary>
		[global::Android.Runtime.Register ("createBasicOverlay", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingBasicOverlay;", "GetCreateBasicOverlay_Lcom_evsanix_datacapture_barcode_tracking_internal_module_capture_NativeBarcodeTracking_Handler")]
		public unsafe override global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay.NativeBarcodeTrackingBasicOverlay CreateBasicOverlay (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTracking p0)
		{
			const string __id = "createBasicOverlay.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingBasicOverlay;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay.NativeBarcodeTrackingBasicOverlay> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Builds a tracking mode from a data-capture context; the returned object is the type that
		/// CreateBasicOverlay, CreateAdvancedOverlay, ApplySettings and UpdateModeFromJson accept.
		/// </summary>
		[global::Android.Runtime.Register ("createMode", "(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;", "GetCreateMode_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_Handler")]
		public unsafe override global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTracking CreateMode (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContext p0)
		{
			const string __id = "createMode.(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTracking> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Takes no parameters, so the descriptor starts with "()" and the call below passes null
		/// in place of an argument array; the returned local reference is owned and released by
		/// GetObject as in the other factories.
		/// </summary>
		[global::Android.Runtime.Register ("createRecommendedCameraSettings", "()Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraSettings;", "GetCreateRecommendedCameraSettingsHandler")]
		public unsafe override global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraSettings CreateRecommendedCameraSettings ()
		{
			const string __id = "createRecommendedCameraSettings.()Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraSettings;";
			try {
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraSettings> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Returns a new settings object of the type that ApplySettings and UpdateSettingsFromJson
		/// accept, or null if Java returns null.
		/// </summary>
		[global::Android.Runtime.Register ("createSettings", "()Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTrackingSettings;", "GetCreateSettingsHandler")]
		public unsafe override global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTrackingSettings CreateSettings ()
		{
			const string __id = "createSettings.()Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTrackingSettings;";
			try {
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTrackingSettings> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Applies a JSON value to an existing advanced overlay; no result comes back, so a failure
		/// reaches managed code only as an exception raised from the call, not as a return value.
		/// </summary>
		[global::Android.Runtime.Register ("updateAdvancedOverlayFromJson", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingAdvancedOverlay;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V", "GetUpdateAdvancedOverlayFromJson_Lcom_evsanix_datacapture_barcode_tracking_internal_module_ui_overlay_NativeBarcodeTrackingAdvancedOverlay_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
		public unsafe override void UpdateAdvancedOverlayFromJson (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay.NativeBarcodeTrackingAdvancedOverlay p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue p1)
		{
			// Descriptor example: an overlay object, then a JSON value object, then V for void;
			// reordering these in the Java declaration would make this id stop matching.
			const string __id = "updateAdvancedOverlayFromJson.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingAdvancedOverlay;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Basic-overlay counterpart of UpdateAdvancedOverlayFromJson, taking the basic overlay
		/// class named in the descriptor.
		/// </summary>
		[global::Android.Runtime.Register ("updateBasicOverlayFromJson", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingBasicOverlay;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V", "GetUpdateBasicOverlayFromJson_Lcom_evsanix_datacapture_barcode_tracking_internal_module_ui_overlay_NativeBarcodeTrackingBasicOverlay_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
		public unsafe override void UpdateBasicOverlayFromJson (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay.NativeBarcodeTrackingBasicOverlay p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue p1)
		{
			const string __id = "updateBasicOverlayFromJson.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingBasicOverlay;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Applies a JSON value to an existing tracking mode, such as one returned by CreateMode;
		/// null arguments are passed to Java as null references.
		/// </summary>
		[global::Android.Runtime.Register ("updateModeFromJson", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V", "GetUpdateModeFromJson_Lcom_evsanix_datacapture_barcode_tracking_internal_module_capture_NativeBarcodeTracking_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
		public unsafe override void UpdateModeFromJson (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTracking p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue p1)
		{
			const string __id = "updateModeFromJson.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Applies a JSON value to a settings object; this class itself does not link that object
		/// to any mode, and ApplySettings is the method here that takes a mode and settings
		/// together.
		/// </summary>
		[global::Android.Runtime.Register ("updateSettingsFromJson", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTrackingSettings;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V", "GetUpdateSettingsFromJson_Lcom_evsanix_datacapture_barcode_tracking_internal_module_capture_NativeBarcodeTrackingSettings_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
		public unsafe override void UpdateSettingsFromJson (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTrackingSettings p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue p1)
		{
			const string __id = "updateSettingsFromJson.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTrackingSettings;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// As in the other methods, argument order in the array must follow the descriptor:
				// the settings object first, then the JSON value.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

	}
}
