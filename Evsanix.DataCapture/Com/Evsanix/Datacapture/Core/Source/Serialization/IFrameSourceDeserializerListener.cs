/*
 * Binds the Java listener that a frame-source deserializer notifies about two kinds of objects,
 * camera settings and frame sources. Each kind has one callback named Started and one named
 * Finished. Every callback receives three arguments: the deserializer itself, the object in
 * question and a JsonValue. An implementation can therefore inspect or adjust the object and read
 * the JSON in the same call, without keeping its own reference to the deserializer.
 */
using Com.Evsanix.Datacapture.Core.Source.Serialization;

namespace Com.Evsanix.Datacapture.Core.Source.Serialization
{
    [global::Android.Runtime.Register("com/evsanix/datacapture/core/source/serialization/FrameSourceDeserializerListener", "", "Com.Evsanix.Datacapture.Core.Source.Serialization.IFrameSourceDeserializerListenerInvoker")]
    public interface IFrameSourceDeserializerListener : global::Android.Runtime.IJavaObject
    {
        /// <summary>
        /// Receives the CameraSettings next to a JsonValue, so both can be inspected together,
        /// along with the deserializer that made the call.
        /// </summary>
        [global::Android.Runtime.Register("onCameraSettingsDeserializationFinished", "(Lcom/evsanix/datacapture/core/source/serialization/FrameSourceDeserializer;Lcom/evsanix/datacapture/core/source/CameraSettings;Lcom/evsanix/datacapture/core/json/JsonValue;)V", "GetOnCameraSettingsDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_Handler:Com.Evsanix.Datacapture.Core.Source.Serialization.IFrameSourceDeserializerListenerInvoker, ValriDex")]
        void OnCameraSettingsDeserializationFinished(global::Com.Evsanix.Datacapture.Core.Source.Serialization.FrameSourceDeserializer p0, global::Evsanix.DataCapture.Core.Source.CameraSettings p1, global::Evsanix.DataCapture.Core.Json.JsonValue p2);

        /// <summary>
        /// Has the same three-argument shape as the Finished callback, so one helper can serve both
        /// camera-settings callbacks.
        /// </summary>
        [global::Android.Runtime.Register("onCameraSettingsDeserializationStarted", "(Lcom/evsanix/datacapture/core/source/serialization/FrameSourceDeserializer;Lcom/evsanix/datacapture/core/source/CameraSettings;Lcom/evsanix/datacapture/core/json/JsonValue;)V", "GetOnCameraSettingsDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_Handler:Com.Evsanix.Datacapture.Core.Source.Serialization.IFrameSourceDeserializerListenerInvoker, ValriDex")]
        void OnCameraSettingsDeserializationStarted(global::Com.Evsanix.Datacapture.Core.Source.Serialization.FrameSourceDeserializer p0, global::Evsanix.DataCapture.Core.Source.CameraSettings p1, global::Evsanix.DataCapture.Core.Json.JsonValue p2);

        /// <summary>
        /// The Java signature names the FrameSource class, while the .NET parameter is the
        /// IFrameSource interface, so implementations reach the source only through that interface.
        /// </summary>
        [global::Android.Runtime.Register("onFrameSourceDeserializationFinished", "(Lcom/evsanix/datacapture/core/source/serialization/FrameSourceDeserializer;Lcom/evsanix/datacapture/core/source/FrameSource;Lcom/evsanix/datacapture/core/json/JsonValue;)V", "GetOnFrameSourceDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_Handler:Com.Evsanix.Datacapture.Core.Source.Serialization.IFrameSourceDeserializerListenerInvoker, ValriDex")]
        void OnFrameSourceDeserializationFinished(global::Com.Evsanix.Datacapture.Core.Source.Serialization.FrameSourceDeserializer p0, global::Evsanix.DataCapture.Core.Source.IFrameSource p1, global::Evsanix.DataCapture.Core.Json.JsonValue p2);

        /// <summary>
        /// Takes the same argument types as the Finished callback for frame sources, so the two can
        /// share handling of the source and its JsonValue.
        /// </summary>
        [global::Android.Runtime.Register("onFrameSourceDeserializationStarted", "(Lcom/evsanix/datacapture/core/source/serialization/FrameSourceDeserializer;Lcom/evsanix/datacapture/core/source/FrameSource;Lcom/evsanix/datacapture/core/json/JsonValue;)V", "GetOnFrameSourceDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_Handler:Com.Evsanix.Datacapture.Core.Source.Serialization.IFrameSourceDeserializerListenerInvoker, ValriDex")]
        void OnFrameSourceDeserializationStarted(global::Com.Evsanix.Datacapture.Core.Source.Serialization.FrameSourceDeserializer p0, global::Evsanix.DataCapture.Core.Source.IFrameSource p1, global::Evsanix.DataCapture.Core.Json.JsonValue p2);
    }
}
