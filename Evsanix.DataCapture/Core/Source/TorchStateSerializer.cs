/*
 * Exposes a Java singleton that writes a TorchState as a JSON string. The static ToJson passes the
 * state's existing Java handle to the Java toJson method and copies the returned Java string into
 * a C# string.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='TorchStateSerializer']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/source/TorchStateSerializer", DoNotGenerateAcw=true)]
	public sealed class TorchStateSerializer : global::Java.Lang.Object {
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/source/TorchStateSerializer", typeof (TorchStateSerializer));

		[global::Android.Runtime.Register ("INSTANCE")]
		public static global::Evsanix.DataCapture.Core.Source.TorchStateSerializer Instance {
			get {
				// Each access fetches the Java static field again and wraps it.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.TorchStateSerializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/evsanix/datacapture/core/source/TorchStateSerializer;").Handle, JniHandleOwnership.TransferLocalRef);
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

		internal TorchStateSerializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='TorchStateSerializer']/method[@name='toJson' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.TorchState']]"
		[global::Android.Runtime.Register ("toJson", "(Lcom/evsanix/datacapture/core/source/TorchState;)Ljava/lang/String;", "")]
		public static unsafe string ToJson (global::Evsanix.DataCapture.Core.Source.TorchState torchState)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Null is sent as a null Java reference. Otherwise the wrapper's handle is borrowed,
			// not copied into a new local reference, so nothing is freed afterwards.
			__args [0] = new JniArgumentValue ((torchState == null) ? IntPtr.Zero : ((global::Java.Lang.Object) torchState).Handle);
			// Resolved by name plus JNI signature, taking a TorchState and returning a Java
			// String.
			var __rm = _members.StaticMethods.InvokeObjectMethod ("toJson.(Lcom/evsanix/datacapture/core/source/TorchState;)Ljava/lang/String;", __args);
			// The result becomes a managed string, and its local reference is released by
			// TransferLocalRef.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

	}
}
