/*
 * Exposes a Java singleton that serializes a FrameSourceState into a JSON string. The static
 * ToJson hands the state's existing Java handle to the Java toJson method and converts the result
 * into a managed string. Instance gives access to the Java singleton object itself.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='FrameSourceStateSerializer']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/source/FrameSourceStateSerializer", DoNotGenerateAcw=true)]
	public sealed class FrameSourceStateSerializer : global::Java.Lang.Object {
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/source/FrameSourceStateSerializer", typeof (FrameSourceStateSerializer));

		[global::Android.Runtime.Register ("INSTANCE")]
		public static global::Evsanix.DataCapture.Core.Source.FrameSourceStateSerializer Instance {
			get {
				// Each access reads the Java static field anew and wraps the reference, with no
				// managed caching.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.FrameSourceStateSerializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/evsanix/datacapture/core/source/FrameSourceStateSerializer;").Handle, JniHandleOwnership.TransferLocalRef);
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

		internal FrameSourceStateSerializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='FrameSourceStateSerializer']/method[@name='toJson' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.FrameSourceState']]"
		[global::Android.Runtime.Register ("toJson", "(Lcom/evsanix/datacapture/core/source/FrameSourceState;)Ljava/lang/String;", "")]
		public static unsafe string ToJson (global::Evsanix.DataCapture.Core.Source.FrameSourceState frameSourceState)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Null becomes a null Java reference. A non-null state lends its own handle, which
			// stays owned by that wrapper, so nothing here needs freeing.
			__args [0] = new JniArgumentValue ((frameSourceState == null) ? IntPtr.Zero : ((global::Java.Lang.Object) frameSourceState).Handle);
			// Looked up by name plus JNI signature, with the FrameSourceState class as the only
			// parameter type.
			var __rm = _members.StaticMethods.InvokeObjectMethod ("toJson.(Lcom/evsanix/datacapture/core/source/FrameSourceState;)Ljava/lang/String;", __args);
			// The Java string is copied into a C# string, and TransferLocalRef releases the
			// returned local reference in the same step.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

	}
}
