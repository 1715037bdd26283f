using Java.Interop;

using Evsanix.DataCapture.Core.Capture;
using Evsanix.DataCapture.Core.Json;

namespace Evsanix.DataCapture.Core.Capture.Serialization
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.capture.serialization']/interface[@name='DataCaptureContextDeserializerListener']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerListener", "", "Evsanix.DataCapture.Core.Capture.Serialization.IDataCaptureContextDeserializerListenerInvoker")]
	public interface IDataCaptureContextDeserializerListener : global::Android.Runtime.IJavaObject {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.capture.serialization']/interface[@name='DataCaptureContextDeserializerListener']/method[@name='onContextDeserializationFinished' and count(parameter)=3 and parameter[1][@type='com.evsanix.datacapture.core.capture.serialization.DataCaptureContextDeserializer'] and parameter[2][@type='com.evsanix.datacapture.core.capture.DataCaptureContext'] and parameter[3][@type='com.evsanix.datacapture.core.json.JsonValue']]"
		[global::Android.Runtime.Register ("onContextDeserializationFinished", "(Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializer;Lcom/evsanix/datacapture/core/capture/DataCaptureContext;Lcom/evsanix/datacapture/core/json/JsonValue;)V", "GetOnContextDeserializationFinished_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_Handler:Evsanix.DataCapture.Core.Capture.Serialization.IDataCaptureContextDeserializerListenerInvoker, ValriDex")]
		unsafe void OnContextDeserializationFinished (DataCaptureContextDeserializer p0, DataCaptureContext p1, JsonValue p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.capture.serialization']/interface[@name='DataCaptureContextDeserializerListener']/method[@name='onContextDeserializationStarted' and count(parameter)=3 and parameter[1][@type='com.evsanix.datacapture.core.capture.serialization.DataCaptureContextDeserializer'] and parameter[2][@type='com.evsanix.datacapture.core.capture.DataCaptureContext'] and parameter[3][@type='com.evsanix.datacapture.core.json.JsonValue']]"
		[global::Android.Runtime.Register ("onContextDeserializationStarted", "(Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializer;Lcom/evsanix/datacapture/core/capture/DataCaptureContext;Lcom/evsanix/datacapture/core/json/JsonValue;)V", "GetOnContextDeserializationStarted_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_Handler:Evsanix.DataCapture.Core.Capture.Serialization.IDataCaptureContextDeserializerListenerInvoker, ValriDex")]
		unsafe void OnContextDeserializationStarted (DataCaptureContextDeserializer p0, DataCaptureContext p1, JsonValue p2);
	}
}
