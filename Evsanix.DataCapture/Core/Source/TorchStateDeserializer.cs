/*
 * Exposes a Java singleton that parses a JSON string into a TorchState wrapper. The static
 * FromJson makes a Java string local reference from the input and calls the Java fromJson method.
 * It wraps the returned object and frees the string reference in finally. Instance reaches the
 * singleton object itself.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='TorchStateDeserializer']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/source/TorchStateDeserializer", DoNotGenerateAcw=true)]
	public sealed class TorchStateDeserializer : global::Java.Lang.Object {
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/source/TorchStateDeserializer", typeof (TorchStateDeserializer));

		[global::Android.Runtime.Register ("INSTANCE")]
		public static global::Evsanix.DataCapture.Core.Source.TorchStateDeserializer Instance {
			get {
				// Read from the Java static field and wrapped on each access, not cached.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.TorchStateDeserializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/evsanix/datacapture/core/source/TorchStateDeserializer;").Handle, JniHandleOwnership.TransferLocalRef);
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

		internal TorchStateDeserializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='TorchStateDeserializer']/method[@name='fromJson' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("fromJson", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/TorchState;", "")]
		public static unsafe global::Evsanix.DataCapture.Core.Source.TorchState FromJson (string json)
		{
			// This local reference belongs to this method until the finally block deletes it.
			IntPtr native_json = JNIEnv.NewString (json);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_json);
				// The key joins the method name with its JNI signature, which returns the
				// TorchState class.
				var __result = _members.StaticMethods.InvokeObjectMethod ("fromJson.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/TorchState;", __args);
				// The wrapper takes over the returned local reference through TransferLocalRef.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.TorchState> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs whether the Java call returns or throws, so the input string's reference
				// does not leak.
				JNIEnv.DeleteLocalRef (native_json);
			}
		}

	}
}
