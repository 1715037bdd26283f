/*
 * Exposes a Java singleton and its static toJson method, which turns a SizeWithUnit into a JSON
 * string. Instance caches the INSTANCE field ID on first use and reads the field on each get.
 * ToJson passes the size's Java handle to Java and converts the returned Java string into a
 * managed one.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Common.Geometry
{
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/common/geometry/SizeWithUnitSerializer", DoNotGenerateAcw=true)]
	public sealed partial class SizeWithUnitSerializer : global::Java.Lang.Object {

		/// <summary>
		/// Zero until the first Instance read looks the ID up.
		/// </summary>
		static IntPtr INSTANCE_jfieldId;
		[Register ("INSTANCE")]
		public static global::Evsanix.DataCapture.Core.Common.Geometry.SizeWithUnitSerializer? Instance {
			get {
				if (INSTANCE_jfieldId == IntPtr.Zero)
					INSTANCE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INSTANCE", "Lcom/evsanix/datacapture/core/common/geometry/SizeWithUnitSerializer;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, INSTANCE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.SizeWithUnitSerializer> (__ret, JniHandleOwnership.TransferLocalRef);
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

		internal SizeWithUnitSerializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/geometry/SizeWithUnitSerializer", typeof (SizeWithUnitSerializer));
		[Register ("toJson", "(Lcom/evsanix/datacapture/core/common/geometry/SizeWithUnit;)Ljava/lang/String;", "")]
		public static unsafe string? ToJson (global::Evsanix.DataCapture.Core.Common.Geometry.SizeWithUnit? sizeWithUnit)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null size is sent as a null Java reference rather than rejected here. The
			// argument's handle still belongs to its wrapper, so nothing is freed afterwards.
			__args [0] = new JniArgumentValue ((sizeWithUnit == null) ? IntPtr.Zero : ((global::Java.Lang.Object) sizeWithUnit).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("toJson.(Lcom/evsanix/datacapture/core/common/geometry/SizeWithUnit;)Ljava/lang/String;", __args);
			// GetString copies the JSON into a managed string and releases the local reference; a
			// null Java result gives null.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

	}
}
