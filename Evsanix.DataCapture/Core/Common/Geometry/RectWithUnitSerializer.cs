/*
 * Turns a RectWithUnit into a JSON string by forwarding to the static Java method toJson. The
 * managed argument's handle goes in, and the returned Java string comes back as a managed string.
 * Instance only exposes the Java INSTANCE singleton field; ToJson does not use it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Common.Geometry {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='RectWithUnitSerializer']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/common/geometry/RectWithUnitSerializer", DoNotGenerateAcw=true)]
	public sealed class RectWithUnitSerializer : global::Java.Lang.Object {


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='RectWithUnitSerializer']/field[@name='INSTANCE']"
		[Register ("INSTANCE")]
		public static global::Evsanix.DataCapture.Core.Common.Geometry.RectWithUnitSerializer Instance {
			get {
				// Reads the INSTANCE static field through JNI on every access and gives its local
				// reference to the wrapper.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.RectWithUnitSerializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/evsanix/datacapture/core/common/geometry/RectWithUnitSerializer;").Handle, JniHandleOwnership.TransferLocalRef);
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

		internal RectWithUnitSerializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		
		#pragma warning disable 0169

		#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='RectWithUnitSerializer']/method[@name='toJson' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.RectWithUnit']]"
		[Register ("toJson", "(Lcom/evsanix/datacapture/core/common/geometry/RectWithUnit;)Ljava/lang/String;", "")]
		public static unsafe string ToJson (global::Evsanix.DataCapture.Core.Common.Geometry.RectWithUnit? rectWithUnit)
		{
			// The JNI signature takes one RectWithUnit and returns a String. It must stay in step
			// with the Java method or the lookup fails.
			const string __id = "toJson.(Lcom/evsanix/datacapture/core/common/geometry/RectWithUnit;)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null rectWithUnit is passed as a zero handle, that is, Java null. The result for
			// null comes from the Java side.
			__args [0] = new JniArgumentValue ((rectWithUnit == null) ? IntPtr.Zero : ((global::Java.Lang.Object) rectWithUnit).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// Takes over and releases the result's local reference while turning it into a managed
			// string.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/geometry/RectWithUnitSerializer", typeof (global::Evsanix.DataCapture.Core.Common.Geometry.RectWithUnitSerializer));
	}
}
