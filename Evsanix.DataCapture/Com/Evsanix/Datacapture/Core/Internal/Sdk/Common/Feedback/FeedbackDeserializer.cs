/*
 * Exposes a Java singleton deserializer to managed code. Instance reads the Java INSTANCE field
 * and wraps the result. FromJson is a static call that hands a JsonValue's handle to Java and
 * wraps the returned Feedback. The only constructor is internal and wraps an existing reference,
 * so managed code cannot create new instances.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Feedback
{
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/common/feedback/FeedbackDeserializer", DoNotGenerateAcw=true)]
	public sealed partial class FeedbackDeserializer : global::Java.Lang.Object {
		[Register ("INSTANCE")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Feedback.FeedbackDeserializer Instance {
			get {
				const string __id = "INSTANCE.Lcom/evsanix/datacapture/core/internal/sdk/common/feedback/FeedbackDeserializer;";
				// Each access repeats the JNI field read and the wrapping. A caller that needs the
				// object often can keep the returned value.
				var __v = _members.StaticFields.GetObjectValue (__id);
				var __rm = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Feedback.FeedbackDeserializer> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				return __rm;
			}
		}

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/common/feedback/FeedbackDeserializer", typeof (FeedbackDeserializer));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}


		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal FeedbackDeserializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		// Metadata.xml XPath method reference: path="/package[@name='com.evsanix.datacapture.core.internal.sdk.common.feedback']/class[@name='FeedbackDeserializer']/method[@name='fromJson' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.json.JsonValue']]"
		[Register ("fromJson", "(Lcom/evsanix/datacapture/core/json/JsonValue;)Lcom/evsanix/datacapture/core/common/feedback/Feedback;", "")]
		public static unsafe global::Evsanix.DataCapture.Core.Common.Feedback.Feedback? FromJson (global::Evsanix.DataCapture.Core.Json.JsonValue? json)
		{
			const string __id = "fromJson.(Lcom/evsanix/datacapture/core/json/JsonValue;)Lcom/evsanix/datacapture/core/common/feedback/Feedback;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null json is not rejected on the managed side; it reaches Java as a null
				// reference.
				__args [0] = new JniArgumentValue (json == null ? IntPtr.Zero : ((global::Java.Lang.Object) json).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef lets the wrapper take over the returned local reference, so the
				// reference is released once the managed Feedback exists.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Feedback.Feedback> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
