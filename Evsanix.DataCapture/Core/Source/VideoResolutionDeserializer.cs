/*
 * Exposes a Java singleton that parses a JSON string into a VideoResolution wrapper. FromJson is
 * static and does not need Instance. It makes a Java string local reference and calls the Java
 * fromJson method. It wraps the returned reference and deletes the string reference in finally,
 * even if the call throws.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='VideoResolutionDeserializer']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/source/VideoResolutionDeserializer", DoNotGenerateAcw=true)]
	public sealed class VideoResolutionDeserializer : global::Java.Lang.Object {
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/source/VideoResolutionDeserializer", typeof (VideoResolutionDeserializer));

		[global::Android.Runtime.Register ("INSTANCE")]
		public static global::Evsanix.DataCapture.Core.Source.VideoResolutionDeserializer Instance {
			get {
				// Fetched from the Java static field and wrapped each time, with no managed copy
				// kept.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.VideoResolutionDeserializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/evsanix/datacapture/core/source/VideoResolutionDeserializer;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr class_ref {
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

		internal VideoResolutionDeserializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='VideoResolutionDeserializer']/method[@name='fromJson' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("fromJson", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/VideoResolution;", "")]
		public static unsafe global::Evsanix.DataCapture.Core.Source.VideoResolution FromJson (string json)
		{
			// A new Java string local reference owned here and freed in the finally block.
			IntPtr native_json = JNIEnv.NewString (json);
			try {
				// A single stack slot holds the one argument for the duration of the call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_json);
				// Name plus JNI signature select the method returning the VideoResolution class.
				var __result = _members.StaticMethods.InvokeObjectMethod ("fromJson.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/VideoResolution;", __args);
				// TransferLocalRef gives the returned reference to the wrapper, which releases it.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.VideoResolution> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_json);
			}
		}

	}
}
