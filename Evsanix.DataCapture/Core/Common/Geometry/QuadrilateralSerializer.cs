/*
 * Turns a Quadrilateral into JSON by forwarding to the static Java method toJson;
 * QuadrilateralDeserializer.FromJson reads that JSON back. Instance exposes the Java singleton,
 * while ToJson is static and uses the static method table of _members.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Common.Geometry {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='QuadrilateralSerializer']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/common/geometry/QuadrilateralSerializer", DoNotGenerateAcw=true)]
	public sealed class QuadrilateralSerializer : global::Java.Lang.Object {


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='QuadrilateralSerializer']/field[@name='INSTANCE']"
		[Register ("INSTANCE")]
		public static global::Evsanix.DataCapture.Core.Common.Geometry.QuadrilateralSerializer Instance {
			get {
				// Reads the Java INSTANCE static field on each access and wraps it. Nothing is
				// cached on the managed side.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.QuadrilateralSerializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/evsanix/datacapture/core/common/geometry/QuadrilateralSerializer;").Handle, JniHandleOwnership.TransferLocalRef);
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

		internal QuadrilateralSerializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		
		#pragma warning disable 0169

		#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='QuadrilateralSerializer']/method[@name='toJson' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Quadrilateral']]"
		[Register ("toJson", "(Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;)Ljava/lang/String;", "")]
		public static unsafe string ToJson (global::Evsanix.DataCapture.Core.Common.Geometry.Quadrilateral? quadrilateral)
		{
			// The id must equal the Java method name plus its exact JNI signature. Any mismatch
			// fails when the method is looked up at run time.
			const string __id = "toJson.(Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null quadrilateral is sent as a zero handle, so Java decides what toJson produces
			// for null.
			__args [0] = new JniArgumentValue ((quadrilateral == null) ? IntPtr.Zero : ((global::Java.Lang.Object) quadrilateral).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// Turns the returned Java string into a managed string and releases its local
			// reference.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/geometry/QuadrilateralSerializer", typeof (global::Evsanix.DataCapture.Core.Common.Geometry.QuadrilateralSerializer));
	}
}
