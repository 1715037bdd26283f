/*
 * Parses a JSON string into a Quadrilateral by forwarding to the static Java method fromJson; it
 * is the reading side of QuadrilateralSerializer.ToJson. The managed string is turned into a JNI
 * string, passed in, and freed afterwards. The Java result is then wrapped as a Quadrilateral
 * peer.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Common.Geometry {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='QuadrilateralDeserializer']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/common/geometry/QuadrilateralDeserializer", DoNotGenerateAcw=true)]
	public sealed class QuadrilateralDeserializer : global::Java.Lang.Object {


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='QuadrilateralDeserializer']/field[@name='INSTANCE']"
		[Register ("INSTANCE")]
		public static global::Evsanix.DataCapture.Core.Common.Geometry.QuadrilateralDeserializer Instance {
			get {
				// Fetches the Java INSTANCE field again on every read. FromJson is static, so it
				// does not need this instance.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.QuadrilateralDeserializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/evsanix/datacapture/core/common/geometry/QuadrilateralDeserializer;").Handle, JniHandleOwnership.TransferLocalRef);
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

		internal QuadrilateralDeserializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		
		#pragma warning disable 0169

		#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='QuadrilateralDeserializer']/method[@name='fromJson' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("fromJson", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;", "")]
		public static unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Quadrilateral? FromJson (string? json)
		{
			// Method name and JNI signature joined by a dot. It must match the Java declaration:
			// one String in, one Quadrilateral out.
			const string __id = "fromJson.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;";
			// A null json gives a zero handle, which reaches fromJson as Java null.
			IntPtr native_json = JNIEnv.NewString (json);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_json);
				// An exception thrown by the Java fromJson reaches managed code here, after the
				// finally block has freed native_json.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Wraps the result and takes over its local reference. The return type allows
				// null.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Quadrilateral> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases the string reference on both the success and the exception paths.
				JNIEnv.DeleteLocalRef (native_json);
			}
		}
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/geometry/QuadrilateralDeserializer", typeof (global::Evsanix.DataCapture.Core.Common.Geometry.QuadrilateralDeserializer));
	}
}
