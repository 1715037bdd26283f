/*
 * Builds a barcode capture feedback object from a JSON value by calling the Java class's static
 * fromJson method over JNI. FromJson is static, so callers can use it without fetching Instance.
 * Instance reads the Java INSTANCE field on every access.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Evsanix.DataCapture.Barcode.Data;
using Evsanix.DataCapture.Core.Json;

namespace Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Feedback {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.feedback']/class[@name='BarcodeCaptureFeedbackDeserializer']"
	[Register ("com/evsanix/datacapture/barcode/internal/sdk/feedback/BarcodeCaptureFeedbackDeserializer", DoNotGenerateAcw=true)]
	public sealed class BarcodeCaptureFeedbackDeserializer : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.feedback']/class[@name='BarcodeCaptureFeedbackDeserializer']/field[@name='INSTANCE']"
		[Register ("INSTANCE")]
		public static global::Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Feedback.BarcodeCaptureFeedbackDeserializer Instance {
			get {
				// There is no ! here, so the property can return null if the Java field is null,
				// even though its type is not marked nullable. GetObject takes ownership of the
				// field's local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Feedback.BarcodeCaptureFeedbackDeserializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/evsanix/datacapture/barcode/internal/sdk/feedback/BarcodeCaptureFeedbackDeserializer;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static new IntPtr class_ref {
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
		/// Only wraps an existing Java handle, so code outside the assembly cannot create a
		/// deserializer.
		/// </summary>
		internal BarcodeCaptureFeedbackDeserializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.feedback']/class[@name='BarcodeCaptureFeedbackDeserializer']/method[@name='fromJson' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.json.JsonValue']]"
		[Register ("fromJson", "(Lcom/evsanix/datacapture/core/json/JsonValue;)Lcom/evsanix/datacapture/barcode/feedback/BarcodeCaptureFeedback;", "")]
		public static unsafe global::Evsanix.DataCapture.Barcode.Feedback.BarcodeCaptureFeedback FromJson (global::Evsanix.DataCapture.Core.Json.JsonValue json)
		{
			// The id names one JsonValue parameter and a BarcodeCaptureFeedback result, and it
			// must match the Java declaration for the lookup to succeed.
			const string __id = "fromJson.(Lcom/evsanix/datacapture/core/json/JsonValue;)Lcom/evsanix/datacapture/barcode/feedback/BarcodeCaptureFeedback;";
			var __args = stackalloc JniArgumentValue [1];
			// json is not declared nullable, yet a null is still passed on as IntPtr.Zero and
			// reaches the Java method as null.
			__args [0] = new JniArgumentValue ((json == null) ? IntPtr.Zero : ((global::Java.Lang.Object) json).Handle);
			// A static invocation, so no instance handle is involved.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// Wraps the returned feedback object and takes over its local reference. An exception
			// thrown in Java surfaces here as a managed exception.
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Feedback.BarcodeCaptureFeedback> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		/// <summary>
		/// Binds the managed type to its Java class name; Instance and FromJson resolve their field
		/// and method through it.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evsanix/datacapture/barcode/internal/sdk/feedback/BarcodeCaptureFeedbackDeserializer", typeof (BarcodeCaptureFeedbackDeserializer));
	}
}
