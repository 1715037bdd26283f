/*
 * Wraps a Java object reference behind the managed deserializer type and forwards every member to
 * the Java method with the same name and JNI signature. Each call follows the same path. It packs
 * non-null arguments as their object handles and passes null as a zero handle. It then makes a
 * virtual call through the shared _members table, and the returned local reference is handed to
 * the wrapper lookup, which takes ownership of it. The type keeps no state of its own beyond the
 * Java handle held by the base class and the static member table, so calls need no particular
 * order.
 */
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Serialization {
	/// <summary>
	/// DoNotGenerateAcw set to true means no Java-side wrapper class is produced for this type; it
	/// only fronts Java objects that already exist under the registered class name.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializer", DoNotGenerateAcw=true)]
	internal class NativeBarcodeTrackingDeserializerInvoker : Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Serialization.NativeBarcodeTrackingDeserializer {
		/// <summary>
		/// The handle and its ownership mode pass straight to the base class, which decides from
		/// the transfer value whether to take over or copy the Java reference.
		/// </summary>
		public NativeBarcodeTrackingDeserializerInvoker (System.IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Holds one table per type, shared by all instances, that resolves and caches method IDs
		/// by the "name.signature" strings used below. The class name here must match the Java
		/// class exactly, or every lookup fails.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializer", typeof (NativeBarcodeTrackingDeserializerInvoker));

		/// <summary>
		/// Returning the invoker's own table makes base-class code resolve members against the
		/// registered Java class rather than a subclass's.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the managed type recorded in _members, so the base binding compares against this
		/// invoker type and not a derived one.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The getter and setter each make one JNI call, so nothing is cached on the managed side.
		/// Reading after a write returns whatever the Java getter yields at that moment.
		/// </summary>
		public override unsafe global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Serialization.NativeBarcodeTrackingDeserializerHelper Helper {
			[global::Android.Runtime.Register ("getHelper", "()Lcom/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializerHelper;", "GetGetHelperHandler")]
			get {
				const string __id = "getHelper.()Lcom/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializerHelper;";
				// An abstract invoke always dispatches virtually on the Java object, because there
				// is no concrete Java body to call non-virtually.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// TransferLocalRef lets the wrapper lookup own the local reference returned by the
				// call. A zero handle, meaning Java returned null, gives a null result.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Serialization.NativeBarcodeTrackingDeserializerHelper> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setHelper", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializerHelper;)V", "GetSetHelper_Lcom_evsanix_datacapture_barcode_tracking_internal_module_serialization_NativeBarcodeTrackingDeserializerHelper_Handler")]
			set {
				const string __id = "setHelper.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializerHelper;)V";
				// The buffer is sized to the Java method's parameter count, here one. Adding a
				// parameter means growing the buffer and the signature together.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast to Java.Lang.Object throws InvalidCastException if the value's runtime
				// type is not a Java-backed object. A null value goes to Java as a null reference.
				__args [0] = new JniArgumentValue ((value == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Read-only, with no setter. Each read makes a new JNI call and builds a new list wrapper.
		/// </summary>
		public override unsafe global::System.Collections.Generic.IList<string> Warnings {
			[global::Android.Runtime.Register ("getWarnings", "()Ljava/util/ArrayList;", "GetGetWarningsHandler")]
			get {
				// The signature says the Java getter returns java.util.ArrayList specifically. If
				// the Java side declares another list type, the method lookup fails at call time.
				const string __id = "getWarnings.()Ljava/util/ArrayList;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// JavaList<string>.FromJniHandle wraps the returned ArrayList handle as a managed
				// list of strings and takes ownership of the local reference.
				return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Takes a tracking object and a JSON value, both as Java handles. The overlay the Java
		/// method returns is wrapped as the advanced overlay type.
		/// </summary>
		[global::Android.Runtime.Register ("barcodeTrackingAdvancedOverlayFromJson", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingAdvancedOverlay;", "GetBarcodeTrackingAdvancedOverlayFromJson_Lcom_evsanix_datacapture_barcode_tracking_internal_module_capture_NativeBarcodeTracking_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
		public override unsafe global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay.NativeBarcodeTrackingAdvancedOverlay BarcodeTrackingAdvancedOverlayFromJson (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTracking p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue p1)
		{
			// The ID is the Java method name, a dot, and its full JNI signature. Any mismatch with
			// the Java declaration shows up only when this method is first called.
			const string __id = "barcodeTrackingAdvancedOverlayFromJson.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingAdvancedOverlay;";
			// Two slots, in the order of the Java parameters: the tracking object first, then the
			// JSON value.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// Any exception thrown by the Java method comes back through this invoke, before any
			// result wrapping happens.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay.NativeBarcodeTrackingAdvancedOverlay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Same call shape as the advanced-overlay method. Only the method name and the declared
		/// return type differ, so the result is wrapped as the basic overlay type.
		/// </summary>
		[global::Android.Runtime.Register ("barcodeTrackingBasicOverlayFromJson", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingBasicOverlay;", "GetBarcodeTrackingBasicOverlayFromJson_Lcom_evsanix_datacapture_barcode_tracking_internal_module_capture_NativeBarcodeTracking_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
		public override unsafe global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay.NativeBarcodeTrackingBasicOverlay BarcodeTrackingBasicOverlayFromJson (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTracking p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue p1)
		{
			const string __id = "barcodeTrackingBasicOverlayFromJson.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingBasicOverlay;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay.NativeBarcodeTrackingBasicOverlay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Builds a tracking object from a data-capture context handle and a JSON value. It is the
		/// only method here whose first argument is a context rather than an object of the kind
		/// being returned.
		/// </summary>
		[global::Android.Runtime.Register ("barcodeTrackingFromJson", "(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;", "GetBarcodeTrackingFromJson_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
		public override unsafe global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTracking BarcodeTrackingFromJson (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContext p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue p1)
		{
			const string __id = "barcodeTrackingFromJson.(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// A null context or JSON argument has already become a zero handle above. Whatever
			// Java does with it surfaces here, as an exception or a null result.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTracking> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Passes a listener object to the Java deserializer. Passing null sends a null reference,
		/// and what that does is up to the Java implementation.
		/// </summary>
		[global::Android.Runtime.Register ("setListener", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializerListener;)V", "GetSetListener_Lcom_evsanix_datacapture_barcode_tracking_internal_module_serialization_NativeBarcodeTrackingDeserializerListener_Handler")]
		public override unsafe void SetListener (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Serialization.NativeBarcodeTrackingDeserializerListener p0)
		{
			const string __id = "setListener.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializerListener;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Uses the void variant of the invoke, so there is no reference to wrap or release
			// afterward.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// The only one-argument factory here. It turns a JSON value alone into a settings object,
		/// with no context or existing object involved.
		/// </summary>
		[global::Android.Runtime.Register ("settingsFromJson", "(Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTrackingSettings;", "GetSettingsFromJson_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
		public override unsafe global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTrackingSettings SettingsFromJson (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue p0)
		{
			const string __id = "settingsFromJson.(Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTrackingSettings;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			// A zero returned handle gives null, so callers should check the result before using
			// it.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTrackingSettings> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// The update methods take an existing object plus JSON and return an object of the same
		/// declared type. Whether the result is the same Java instance is decided by Java; the
		/// wrapper lookup simply reflects whatever handle comes back.
		/// </summary>
		[global::Android.Runtime.Register ("updateBarcodeTrackingAdvancedOverlayFromJson", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingAdvancedOverlay;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingAdvancedOverlay;", "GetUpdateBarcodeTrackingAdvancedOverlayFromJson_Lcom_evsanix_datacapture_barcode_tracking_internal_module_ui_overlay_NativeBarcodeTrackingAdvancedOverlay_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
		public override unsafe global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay.NativeBarcodeTrackingAdvancedOverlay UpdateBarcodeTrackingAdvancedOverlayFromJson (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay.NativeBarcodeTrackingAdvancedOverlay p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue p1)
		{
			const string __id = "updateBarcodeTrackingAdvancedOverlayFromJson.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingAdvancedOverlay;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingAdvancedOverlay;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			// If Java returns the same instance it received, the wrapper lookup can hand back the
			// managed peer that already exists for that handle instead of a new wrapper.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay.NativeBarcodeTrackingAdvancedOverlay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Same shape as the advanced-overlay update, but for the basic overlay type in both
		/// argument and result.
		/// </summary>
		[global::Android.Runtime.Register ("updateBarcodeTrackingBasicOverlayFromJson", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingBasicOverlay;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingBasicOverlay;", "GetUpdateBarcodeTrackingBasicOverlayFromJson_Lcom_evsanix_datacapture_barcode_tracking_internal_module_ui_overlay_NativeBarcodeTrackingBasicOverlay_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
		public override unsafe global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay.NativeBarcodeTrackingBasicOverlay UpdateBarcodeTrackingBasicOverlayFromJson (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay.NativeBarcodeTrackingBasicOverlay p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue p1)
		{
			const string __id = "updateBarcodeTrackingBasicOverlayFromJson.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingBasicOverlay;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingBasicOverlay;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay.NativeBarcodeTrackingBasicOverlay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Applies JSON to an existing tracking object. The first slot carries the object to update
		/// and the second carries the JSON.
		/// </summary>
		[global::Android.Runtime.Register ("updateBarcodeTrackingFromJson", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;", "GetUpdateBarcodeTrackingFromJson_Lcom_evsanix_datacapture_barcode_tracking_internal_module_capture_NativeBarcodeTracking_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
		public override unsafe global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTracking UpdateBarcodeTrackingFromJson (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTracking p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue p1)
		{
			const string __id = "updateBarcodeTrackingFromJson.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTracking> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Applies JSON to an existing settings object. Like the other updates, it returns the
		/// resulting settings wrapped from the handle the Java method gives back.
		/// </summary>
		[global::Android.Runtime.Register ("updateSettingsFromJson", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTrackingSettings;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTrackingSettings;", "GetUpdateSettingsFromJson_Lcom_evsanix_datacapture_barcode_tracking_internal_module_capture_NativeBarcodeTrackingSettings_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
		public override unsafe global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTrackingSettings UpdateSettingsFromJson (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTrackingSettings p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue p1)
		{
			const string __id = "updateSettingsFromJson.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTrackingSettings;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTrackingSettings;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			// The returned local reference belongs to the wrapper lookup from here on, so nothing
			// else in this method releases it.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTrackingSettings> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

	}

}
