/*
 * Exposes a Java singleton that turns a VideoResolution into a JSON string. The static ToJson
 * sends the value's existing Java handle to the Java toJson method and converts the returned Java
 * string into a C# string.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='VideoResolutionSerializer']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/source/VideoResolutionSerializer", DoNotGenerateAcw=true)]
	public sealed class VideoResolutionSerializer : global::Java.Lang.Object {
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/source/VideoResolutionSerializer", typeof (VideoResolutionSerializer));

		[global::Android.Runtime.Register ("INSTANCE")]
		public static global::Evsanix.DataCapture.Core.Source.VideoResolutionSerializer Instance {
			get {
				// Read from Java and wrapped on every access, not cached in managed code.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.VideoResolutionSerializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/evsanix/datacapture/core/source/VideoResolutionSerializer;").Handle, JniHandleOwnership.TransferLocalRef);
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

		internal VideoResolutionSerializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='VideoResolutionSerializer']/method[@name='toJson' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.VideoResolution']]"
		[global::Android.Runtime.Register ("toJson", "(Lcom/evsanix/datacapture/core/source/VideoResolution;)Ljava/lang/String;", "")]
		public static unsafe string ToJson (global::Evsanix.DataCapture.Core.Source.VideoResolution videoResolution)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null value becomes a null Java reference. A non-null value lends the handle its
			// wrapper owns, so no local reference is created or deleted here.
			__args [0] = new JniArgumentValue ((videoResolution == null) ? IntPtr.Zero : ((global::Java.Lang.Object) videoResolution).Handle);
			// The JNI signature must name VideoResolution as the parameter and String as the
			// return for the lookup to match.
			var __rm = _members.StaticMethods.InvokeObjectMethod ("toJson.(Lcom/evsanix/datacapture/core/source/VideoResolution;)Ljava/lang/String;", __args);
			// Copies the Java string into a C# string, and TransferLocalRef releases the returned
			// reference.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

	}
}
