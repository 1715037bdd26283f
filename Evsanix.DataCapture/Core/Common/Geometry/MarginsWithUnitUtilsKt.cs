/*
 * Exposes a static Java factory that builds a MarginsWithUnit from a single float and a
 * MeasureUnit. The factory is reached through the class's static method table in _members. The
 * result is wrapped as a managed MarginsWithUnit peer, which can then be read through its four
 * getters.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Common.Geometry {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='MarginsWithUnitUtilsKt']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/common/geometry/MarginsWithUnitUtilsKt", DoNotGenerateAcw=true)]
	public sealed class MarginsWithUnitUtilsKt : global::Java.Lang.Object {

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

		internal MarginsWithUnitUtilsKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		
		#pragma warning disable 0169

		#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='MarginsWithUnitUtilsKt']/method[@name='MarginsWithUnit' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='com.evsanix.datacapture.core.common.geometry.MeasureUnit']]"
		[Register ("MarginsWithUnit", "(FLcom/evsanix/datacapture/core/common/geometry/MeasureUnit;)Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;", "")]
		public static unsafe global::Evsanix.DataCapture.Core.Common.Geometry.MarginsWithUnit? MarginsWithUnit (float margin, global::Evsanix.DataCapture.Core.Common.Geometry.MeasureUnit? unit)
		{
			// The name and signature must match the Java declaration: one float, one MeasureUnit,
			// and a MarginsWithUnit return value.
			const string __id = "MarginsWithUnit.(FLcom/evsanix/datacapture/core/common/geometry/MeasureUnit;)Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;";
			// Two slots, in the same order as the signature: the float first, then the unit.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// The float is passed by value as a JNI float, with no conversion. For example, 8.5f
			// arrives on the Java side as 8.5.
			__args [0] = new JniArgumentValue (margin);
			// A null unit is sent as Java null, and the Java factory decides how to handle it.
			__args [1] = new JniArgumentValue ((unit == null) ? IntPtr.Zero : ((global::Java.Lang.Object) unit).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// Wraps the returned reference as a MarginsWithUnit peer and takes over its local
			// reference. The return type allows null.
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.MarginsWithUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/geometry/MarginsWithUnitUtilsKt", typeof (global::Evsanix.DataCapture.Core.Common.Geometry.MarginsWithUnitUtilsKt));
	}
}
