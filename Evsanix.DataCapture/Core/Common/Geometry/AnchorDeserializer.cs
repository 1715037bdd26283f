/*
 * Exposes a Java singleton and its static fromJson method, which turns a JSON string into an
 * Anchor wrapper. Instance reads the Java INSTANCE field through a field ID that is looked up
 * lazily and then cached. FromJson marshals the string to Java, calls the static method and wraps
 * what it returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Common.Geometry
{
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/common/geometry/AnchorDeserializer", DoNotGenerateAcw=true)]
	public sealed partial class AnchorDeserializer : global::Java.Lang.Object {

		/// <summary>
		/// Cached field ID for INSTANCE, zero until the first read resolves it.
		/// </summary>
		static IntPtr INSTANCE_jfieldId;
		[Register ("INSTANCE")]
		public static global::Evsanix.DataCapture.Core.Common.Geometry.AnchorDeserializer? Instance {
			get {
				if (INSTANCE_jfieldId == IntPtr.Zero)
					INSTANCE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INSTANCE", "Lcom/evsanix/datacapture/core/common/geometry/AnchorDeserializer;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, INSTANCE_jfieldId);
				// Each read fetches the field again and wraps the local reference, and GetObject
				// takes ownership of that reference.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.AnchorDeserializer> (__ret, JniHandleOwnership.TransferLocalRef);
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

		internal AnchorDeserializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/geometry/AnchorDeserializer", typeof (AnchorDeserializer));
		[Register ("fromJson", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/common/geometry/Anchor;", "")]
		public static unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Anchor? FromJson (string? json)
		{
			// The JSON text becomes a Java string local reference, which the finally block frees
			// even when the Java call throws. The Java side decides what happens with malformed or
			// null input.
			IntPtr native_json = JNIEnv.NewString (json);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_json);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("fromJson.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/common/geometry/Anchor;", __args);
				// The returned reference is wrapped as an Anchor, and a null Java result comes
				// back as null.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Anchor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_json);
			}
		}

	}
}
