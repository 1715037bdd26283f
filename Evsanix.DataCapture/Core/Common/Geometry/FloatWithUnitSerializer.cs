/*
 * Lets managed code turn a FloatWithUnit into JSON by forwarding to the static Java method toJson
 * through JNI. Instance reads the Java singleton field. ToJson needs no instance and goes through
 * the static method table of _members. Both depend on _members being built with the exact JNI
 * class name.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Common.Geometry {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='FloatWithUnitSerializer']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/common/geometry/FloatWithUnitSerializer", DoNotGenerateAcw=true)]
	public sealed class FloatWithUnitSerializer : global::Java.Lang.Object {


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='FloatWithUnitSerializer']/field[@name='INSTANCE']"
		[Register ("INSTANCE")]
		public static global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnitSerializer Instance {
			get {
				// Reads the static INSTANCE field again on every access instead of caching it. The
				// returned local reference is handed to the wrapper, which releases it.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnitSerializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnitSerializer;").Handle, JniHandleOwnership.TransferLocalRef);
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

		internal FloatWithUnitSerializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		
		#pragma warning disable 0169

		#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='FloatWithUnitSerializer']/method[@name='toJson' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.FloatWithUnit']]"
		[Register ("toJson", "(Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;)Ljava/lang/String;", "")]
		public static unsafe string ToJson (global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit? floatWithUnit)
		{
			// The id is the Java method name and its JNI signature joined by a dot. It must match
			// the Java declaration exactly, or the method lookup fails at run time.
			const string __id = "toJson.(Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null argument is sent as a zero handle, which Java receives as null. What toJson
			// then does with null is decided on the Java side.
			__args [0] = new JniArgumentValue ((floatWithUnit == null) ? IntPtr.Zero : ((global::Java.Lang.Object) floatWithUnit).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// The local reference to the result is taken over and released while it is turned into
			// a managed string.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/geometry/FloatWithUnitSerializer", typeof (global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnitSerializer));
	}
}
