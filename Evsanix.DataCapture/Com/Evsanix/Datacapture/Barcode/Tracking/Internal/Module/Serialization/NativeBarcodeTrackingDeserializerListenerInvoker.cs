/*
 * Lets managed code call into a Java object that is known only as the deserializer listener type,
 * by wrapping its JNI handle in this class. Each of the eight overrides, a Started and a Finished
 * callback for each of four kinds of object (advanced overlay, basic overlay, mode and settings),
 * turns its three managed arguments into JNI handles and dispatches through the one static
 * _members table. That table is shared by every instance and resolves each Java method by its name
 * and JNI signature. The class keeps no per-instance state beyond the wrapped handle and imposes
 * no order on the callbacks.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Serialization
{
	/// <summary>
	/// Binds this type to the existing Java listener type named here; DoNotGenerateAcw=true means
	/// no Java-side wrapper class is produced for it, so calls only flow from managed code toward
	/// an object that already exists in Java.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializerListener", DoNotGenerateAcw=true)]
	internal class NativeBarcodeTrackingDeserializerListenerInvoker : global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Serialization.NativeBarcodeTrackingDeserializerListener {

		/// <summary>
		/// Wraps a Java object reference that already exists; the base constructor uses the
		/// ownership mode in transfer to decide how the incoming JNI reference is handled, and this
		/// class adds nothing of its own.
		/// </summary>
		public NativeBarcodeTrackingDeserializerListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// One static table serves every instance, so a Java method's ID is looked up once per name
		/// and signature and then reused; the Java type name here must match the one in the
		/// Register attribute above or lookups go to the wrong class.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializerListener", typeof (NativeBarcodeTrackingDeserializerListenerInvoker));

		/// <summary>
		/// Returning the static table makes every base-class JNI operation on this object resolve
		/// against the listener type rather than against a type derived from the runtime Java
		/// class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports this invoker as the managed peer type recorded in _members, so the base class
		/// treats calls as coming from this exact type and not from a further managed subclass.
		/// </summary>
		protected override System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The attribute ties this override to the Java method of the same name whose parameters,
		/// in order, are the deserializer, the advanced overlay and the JSON value, and whose
		/// return is void; the third string names the connector used when the call runs in the
		/// other direction.
		/// </summary>
		[global::Android.Runtime.Register ("onAdvancedOverlayDeserializationFinished", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializer;Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingAdvancedOverlay;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V", "GetOnAdvancedOverlayDeserializationFinished_Lcom_evsanix_datacapture_barcode_tracking_internal_module_serialization_NativeBarcodeTrackingDeserializer_Lcom_evsanix_datacapture_barcode_tracking_internal_module_ui_overlay_NativeBarcodeTrackingAdvancedOverlay_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
		public override unsafe void OnAdvancedOverlayDeserializationFinished (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Serialization.NativeBarcodeTrackingDeserializer p0, global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay.NativeBarcodeTrackingAdvancedOverlay p1, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue p2)
		{
			// The lookup key is the Java method name, a dot, then the JNI signature; it must match
			// the Register attribute character for character, otherwise the method cannot be found
			// when the call is made.
			const string __id = "onAdvancedOverlayDeserializationFinished.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializer;Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingAdvancedOverlay;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V";
			// Three stack slots, one per Java parameter, so no heap allocation happens on each
			// callback; the memory is released when the method returns, and the slots are valid
			// only during the call below.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			// A null argument becomes IntPtr.Zero, which Java receives as null; the call is still
			// made. For example, a call with p1 null sends a real deserializer handle, a zero
			// second slot, and a real JSON handle.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// Slot order must follow the signature order: deserializer, then the overlay, mode or
			// settings object, then the JSON value; swapping two slots would hand Java a reference
			// of the wrong type.
			__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			// Makes a virtual call on the Java object behind this wrapper, so whatever Java class
			// actually implements the listener handles it; any Java exception it raises propagates
			// back here as a managed exception.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Same dispatch pattern as the advanced-overlay finished callback, but it binds the Java
		/// method reporting that deserialization of an advanced overlay is starting.
		/// </summary>
		[global::Android.Runtime.Register ("onAdvancedOverlayDeserializationStarted", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializer;Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingAdvancedOverlay;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V", "GetOnAdvancedOverlayDeserializationStarted_Lcom_evsanix_datacapture_barcode_tracking_internal_module_serialization_NativeBarcodeTrackingDeserializer_Lcom_evsanix_datacapture_barcode_tracking_internal_module_ui_overlay_NativeBarcodeTrackingAdvancedOverlay_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
		public override unsafe void OnAdvancedOverlayDeserializationStarted (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Serialization.NativeBarcodeTrackingDeserializer p0, global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay.NativeBarcodeTrackingAdvancedOverlay p1, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue p2)
		{
			// Differs from the finished variant only in the method name, so the two keys cache
			// separate method IDs in _members.
			const string __id = "onAdvancedOverlayDeserializationStarted.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializer;Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingAdvancedOverlay;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			// Hands the three handles to the Java method; nothing is returned and no managed state
			// changes.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// The second parameter here is the basic overlay type, so the JNI signature differs from
		/// the advanced-overlay methods in that one class name.
		/// </summary>
		[global::Android.Runtime.Register ("onBasicOverlayDeserializationFinished", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializer;Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingBasicOverlay;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V", "GetOnBasicOverlayDeserializationFinished_Lcom_evsanix_datacapture_barcode_tracking_internal_module_serialization_NativeBarcodeTrackingDeserializer_Lcom_evsanix_datacapture_barcode_tracking_internal_module_ui_overlay_NativeBarcodeTrackingBasicOverlay_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
		public override unsafe void OnBasicOverlayDeserializationFinished (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Serialization.NativeBarcodeTrackingDeserializer p0, global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay.NativeBarcodeTrackingBasicOverlay p1, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue p2)
		{
			const string __id = "onBasicOverlayDeserializationFinished.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializer;Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingBasicOverlay;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V";
			// Each override allocates its own three slots; none are shared between callbacks, so
			// concurrent calls on different threads do not overwrite each other's arguments.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			// Dispatches the basic-overlay finished callback to the wrapped Java listener.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Binds the Java callback that signals the start of basic-overlay deserialization, with
		/// the same three-argument layout.
		/// </summary>
		[global::Android.Runtime.Register ("onBasicOverlayDeserializationStarted", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializer;Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingBasicOverlay;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V", "GetOnBasicOverlayDeserializationStarted_Lcom_evsanix_datacapture_barcode_tracking_internal_module_serialization_NativeBarcodeTrackingDeserializer_Lcom_evsanix_datacapture_barcode_tracking_internal_module_ui_overlay_NativeBarcodeTrackingBasicOverlay_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
		public override unsafe void OnBasicOverlayDeserializationStarted (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Serialization.NativeBarcodeTrackingDeserializer p0, global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay.NativeBarcodeTrackingBasicOverlay p1, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue p2)
		{
			const string __id = "onBasicOverlayDeserializationStarted.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializer;Lcom/evsanix/datacapture/barcode/tracking/internal/module/ui/overlay/NativeBarcodeTrackingBasicOverlay;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			// The basic overlay passes as the second argument, or IntPtr.Zero when null.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			// Dispatches the basic-overlay started callback.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// For the mode callbacks the second parameter is the barcode-tracking capture object
		/// rather than an overlay, which changes the middle class name in the signature.
		/// </summary>
		[global::Android.Runtime.Register ("onModeDeserializationFinished", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializer;Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V", "GetOnModeDeserializationFinished_Lcom_evsanix_datacapture_barcode_tracking_internal_module_serialization_NativeBarcodeTrackingDeserializer_Lcom_evsanix_datacapture_barcode_tracking_internal_module_capture_NativeBarcodeTracking_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
		public override unsafe void OnModeDeserializationFinished (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Serialization.NativeBarcodeTrackingDeserializer p0, global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTracking p1, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue p2)
		{
			// Key for the mode finished callback; it must stay identical to the signature in the
			// attribute above.
			const string __id = "onModeDeserializationFinished.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializer;Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			// Dispatches the mode finished callback to the Java listener.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Binds the Java callback that reports that deserialization of the tracking mode is
		/// starting.
		/// </summary>
		[global::Android.Runtime.Register ("onModeDeserializationStarted", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializer;Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V", "GetOnModeDeserializationStarted_Lcom_evsanix_datacapture_barcode_tracking_internal_module_serialization_NativeBarcodeTrackingDeserializer_Lcom_evsanix_datacapture_barcode_tracking_internal_module_capture_NativeBarcodeTracking_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
		public override unsafe void OnModeDeserializationStarted (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Serialization.NativeBarcodeTrackingDeserializer p0, global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTracking p1, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue p2)
		{
			const string __id = "onModeDeserializationStarted.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializer;Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			// Deserializer handle first, matching the first parameter of the Java signature.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			// Dispatches the mode started callback.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// For the settings callbacks the second parameter is the tracking settings type from the
		/// capture package.
		/// </summary>
		[global::Android.Runtime.Register ("onSettingsDeserializationFinished", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializer;Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTrackingSettings;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V", "GetOnSettingsDeserializationFinished_Lcom_evsanix_datacapture_barcode_tracking_internal_module_serialization_NativeBarcodeTrackingDeserializer_Lcom_evsanix_datacapture_barcode_tracking_internal_module_capture_NativeBarcodeTrackingSettings_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
		public override unsafe void OnSettingsDeserializationFinished (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Serialization.NativeBarcodeTrackingDeserializer p0, global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTrackingSettings p1, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue p2)
		{
			// Key for the settings finished callback; any change to a parameter type must be made
			// here and in the attribute together.
			const string __id = "onSettingsDeserializationFinished.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializer;Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTrackingSettings;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			// Dispatches the settings finished callback.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Binds the Java callback that reports that settings deserialization is starting, with the
		/// same argument order as every other callback here.
		/// </summary>
		[global::Android.Runtime.Register ("onSettingsDeserializationStarted", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializer;Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTrackingSettings;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V", "GetOnSettingsDeserializationStarted_Lcom_evsanix_datacapture_barcode_tracking_internal_module_serialization_NativeBarcodeTrackingDeserializer_Lcom_evsanix_datacapture_barcode_tracking_internal_module_capture_NativeBarcodeTrackingSettings_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
		public override unsafe void OnSettingsDeserializationStarted (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Serialization.NativeBarcodeTrackingDeserializer p0, global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTrackingSettings p1, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue p2)
		{
			const string __id = "onSettingsDeserializationStarted.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/serialization/NativeBarcodeTrackingDeserializer;Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTrackingSettings;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V";
			// Three slots again, since every callback in this type takes exactly three object
			// parameters.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			// Dispatches the settings started callback; like the others, it returns only after the
			// Java method has returned.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

	}
}
