/*
 * Exposes a Java singleton that renders a CameraPosition as a JSON string. ToJson passes the
 * wrapper's existing Java handle straight to the Java static method. It then converts the returned
 * Java string into a C# string.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='CameraPositionSerializer']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/source/CameraPositionSerializer", DoNotGenerateAcw=true)]
	public sealed class CameraPositionSerializer : global::Java.Lang.Object {
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/source/CameraPositionSerializer", typeof (CameraPositionSerializer));

		[global::Android.Runtime.Register ("INSTANCE")]
		public static global::Evsanix.DataCapture.Core.Source.CameraPositionSerializer Instance {
			get {
				// Fetched from Java on every access and not stored in managed code.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.CameraPositionSerializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/evsanix/datacapture/core/source/CameraPositionSerializer;").Handle, JniHandleOwnership.TransferLocalRef);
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

		internal CameraPositionSerializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='CameraPositionSerializer']/method[@name='toJson' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.CameraPosition']]"
		[global::Android.Runtime.Register ("toJson", "(Lcom/evsanix/datacapture/core/source/CameraPosition;)Ljava/lang/String;", "")]
		public static unsafe string ToJson (global::Evsanix.DataCapture.Core.Source.CameraPosition cameraPosition)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null argument is sent as a null Java reference. Otherwise the wrapper's own handle
			// is reused, so no new local reference is made and no finally block is needed.
			__args [0] = new JniArgumentValue ((cameraPosition == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cameraPosition).Handle);
			// The signature names the CameraPosition class as the parameter type, so it must match
			// the Java method's declaration for the lookup to succeed.
			var __rm = _members.StaticMethods.InvokeObjectMethod ("toJson.(Lcom/evsanix/datacapture/core/source/CameraPosition;)Ljava/lang/String;", __args);
			// GetString copies the Java string into a C# string and, with TransferLocalRef,
			// releases the returned local reference.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

	}
}
