/*
 * Binds the Java listener that a DataCaptureView deserializer notifies, with one callback named
 * Started and one named Finished. Each callback receives the deserializer, the DataCaptureView and
 * a JsonValue.
 */
using Com.Evsanix.Datacapture.Core.UI.Serialization;

namespace Com.Evsanix.Datacapture.Core.UI.Serialization
{
    [global::Android.Runtime.Register("com/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializerListener", "", "Com.Evsanix.Datacapture.Core.UI.Serialization.IDataCaptureViewDeserializerListenerInvoker")]
    public interface IDataCaptureViewDeserializerListener : global::Android.Runtime.IJavaObject
    {
        /// <summary>
        /// All three arguments are Java-backed objects handed over from the Java side: the
        /// deserializer, the view and the JSON value.
        /// </summary>
        [global::Android.Runtime.Register("onViewDeserializationFinished", "(Lcom/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializer;Lcom/evsanix/datacapture/core/ui/DataCaptureView;Lcom/evsanix/datacapture/core/json/JsonValue;)V", "GetOnViewDeserializationFinished_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_Handler:Com.Evsanix.Datacapture.Core.UI.Serialization.IDataCaptureViewDeserializerListenerInvoker, ValriDex")]
        void OnViewDeserializationFinished(global::Com.Evsanix.Datacapture.Core.UI.Serialization.DataCaptureViewDeserializer p0, global::Evsanix.DataCapture.Core.UI.DataCaptureView p1, global::Evsanix.DataCapture.Core.Json.JsonValue p2);

        /// <summary>
        /// Has the same three-argument shape as the Finished callback, so one implementation can
        /// share its handling of the view and the JSON between both.
        /// </summary>
        [global::Android.Runtime.Register("onViewDeserializationStarted", "(Lcom/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializer;Lcom/evsanix/datacapture/core/ui/DataCaptureView;Lcom/evsanix/datacapture/core/json/JsonValue;)V", "GetOnViewDeserializationStarted_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_Handler:Com.Evsanix.Datacapture.Core.UI.Serialization.IDataCaptureViewDeserializerListenerInvoker, ValriDex")]
        void OnViewDeserializationStarted(global::Com.Evsanix.Datacapture.Core.UI.Serialization.DataCaptureViewDeserializer p0, global::Evsanix.DataCapture.Core.UI.DataCaptureView p1, global::Evsanix.DataCapture.Core.Json.JsonValue p2);
    }
}
