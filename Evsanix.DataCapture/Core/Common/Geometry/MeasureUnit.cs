/*
 * Mirrors the Java enum MeasureUnit, giving managed access to its constants DIP, FRACTION and
 * PIXEL and to the enum's valueOf and values lookups. Each constant property reads the Java static
 * field through _members on every access, so callers hold and pass back the Java enum objects
 * themselves. ValueOf and Values are internal and go through the static method table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Common.Geometry {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='MeasureUnit']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/common/geometry/MeasureUnit", DoNotGenerateAcw=true)]
	public sealed class MeasureUnit : global::Java.Lang.Enum {


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='MeasureUnit']/field[@name='DIP']"
		[Register ("DIP")]
		public static global::Evsanix.DataCapture.Core.Common.Geometry.MeasureUnit Dip {
			// Reads the DIP static field again on each access. Java keeps one object per enum
			// constant, so repeated reads refer to the same Java object.
			get {
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.MeasureUnit> (_members.StaticFields.GetObjectValue ("DIP.Lcom/evsanix/datacapture/core/common/geometry/MeasureUnit;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='MeasureUnit']/field[@name='FRACTION']"
		[Register ("FRACTION")]
		public static global::Evsanix.DataCapture.Core.Common.Geometry.MeasureUnit Fraction {
			// Same pattern as Dip, for the FRACTION constant.
			get {
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.MeasureUnit> (_members.StaticFields.GetObjectValue ("FRACTION.Lcom/evsanix/datacapture/core/common/geometry/MeasureUnit;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='MeasureUnit']/field[@name='PIXEL']"
		[Register ("PIXEL")]
		public static global::Evsanix.DataCapture.Core.Common.Geometry.MeasureUnit Pixel {
			// Same pattern, for the PIXEL constant.
			get {
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.MeasureUnit> (_members.StaticFields.GetObjectValue ("PIXEL.Lcom/evsanix/datacapture/core/common/geometry/MeasureUnit;").Handle, JniHandleOwnership.TransferLocalRef);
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

		/// <summary>
		/// Only used to wrap existing Java enum constants, since Java enums cannot be created from
		/// outside.
		/// </summary>
		internal MeasureUnit (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		
		#pragma warning disable 0169

		#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='MeasureUnit']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/common/geometry/MeasureUnit;", "")]
		internal static unsafe global::Evsanix.DataCapture.Core.Common.Geometry.MeasureUnit ValueOf (string? name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/common/geometry/MeasureUnit;";
			// Creates a Java string local reference from name. It has to be released, which the
			// finally block does.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// A Java enum valueOf matches names exactly and case-sensitively. For example,
				// "PIXEL" succeeds but "Pixel" throws IllegalArgumentException, which reaches
				// managed code.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.MeasureUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs whether valueOf returned or threw, so the string reference is always
				// released.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='MeasureUnit']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/evsanix/datacapture/core/common/geometry/MeasureUnit;", "")]
		internal static unsafe global::Evsanix.DataCapture.Core.Common.Geometry.MeasureUnit[] Values ()
		{
			const string __id = "values.()[Lcom/evsanix/datacapture/core/common/geometry/MeasureUnit;";
			// Java values() returns a new array on each call, so each call here costs a JNI round
			// trip plus an array conversion.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// Turns the Java array into a managed MeasureUnit[] whose elements are in the enum's
			// declaration order.
			return (global::Evsanix.DataCapture.Core.Common.Geometry.MeasureUnit[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Evsanix.DataCapture.Core.Common.Geometry.MeasureUnit));
		}
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/geometry/MeasureUnit", typeof (global::Evsanix.DataCapture.Core.Common.Geometry.MeasureUnit));
	}
}
