/*
 * Exposes a Java singleton that turns a JSON string into a CameraPosition wrapper. FromJson is
 * static, so callers need not touch Instance. It copies the string into a Java local reference and
 * calls the Java static method. It then wraps the returned enum object and frees the string
 * reference in a finally block.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='CameraPositionDeserializer']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/source/CameraPositionDeserializer", DoNotGenerateAcw=true)]
	public sealed class CameraPositionDeserializer : global::Java.Lang.Object {
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/source/CameraPositionDeserializer", typeof (CameraPositionDeserializer));

		[global::Android.Runtime.Register ("INSTANCE")]
		public static global::Evsanix.DataCapture.Core.Source.CameraPositionDeserializer Instance {
			get {
				// Reads the Java static field on every access and wraps it, and the instance is
				// not kept on the C# side.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.CameraPositionDeserializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/evsanix/datacapture/core/source/CameraPositionDeserializer;").Handle, JniHandleOwnership.TransferLocalRef);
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

		internal CameraPositionDeserializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='CameraPositionDeserializer']/method[@name='fromJson' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("fromJson", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/CameraPosition;", "")]
		public static unsafe global::Evsanix.DataCapture.Core.Source.CameraPosition FromJson (string json)
		{
			// New local reference owned by this method, deleted in the finally block whether or
			// not the Java call throws.
			IntPtr native_json = JNIEnv.NewString (json);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_json);
				// The lookup key pairs the method name with its JNI signature, whose return type
				// is the enum class rather than Object.
				var __result = _members.StaticMethods.InvokeObjectMethod ("fromJson.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/CameraPosition;", __args);
				// TransferLocalRef gives the returned reference to the wrapper, so no separate
				// delete is needed for it.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.CameraPosition> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_json);
			}
		}

	}
}
