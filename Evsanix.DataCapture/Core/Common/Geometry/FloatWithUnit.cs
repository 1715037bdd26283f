/*
 * Wraps a Java value that pairs a float with a MeasureUnit. The public constructor creates the
 * Java object and binds this wrapper to it. Value, Unit, Equals, GetHashCode and ToString each
 * make a nonvirtual JNI call on that object, so their results come from the Java implementation
 * and nothing is stored in managed fields.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Common.Geometry
{
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/common/geometry/FloatWithUnit", DoNotGenerateAcw=true)]
	public sealed partial class FloatWithUnit : global::Java.Lang.Object {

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

		/// <summary>
		/// Wraps an existing Java instance; GetObject calls it when a Java method returns a
		/// FloatWithUnit that has no managed wrapper yet.
		/// </summary>
		internal FloatWithUnit (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/geometry/FloatWithUnit", typeof (FloatWithUnit));
		[Register (".ctor", "(FLcom/evsanix/datacapture/core/common/geometry/MeasureUnit;)V", "")]
		public unsafe FloatWithUnit (float value, global::Evsanix.DataCapture.Core.Common.Geometry.MeasureUnit unit) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor was given IntPtr.Zero, so Handle is normally still zero here.
			// If a Java object is already attached, construction stops and no second one is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "(FLcom/evsanix/datacapture/core/common/geometry/MeasureUnit;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (value);
			// A null unit is passed as a null Java reference, and the Java constructor decides
			// whether to accept it.
			__args [1] = new JniArgumentValue ((unit == null) ? IntPtr.Zero : ((global::Java.Lang.Object) unit).Handle);
			// StartCreateInstance returns the new Java object's local reference, SetHandle makes
			// this wrapper own it, and FinishCreateInstance completes construction. All three
			// steps share __id and __args and run in this order.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		}

		public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.MeasureUnit Unit {
			[Register ("getUnit", "()Lcom/evsanix/datacapture/core/common/geometry/MeasureUnit;", "")]
			get {
				const string __id = "getUnit.()Lcom/evsanix/datacapture/core/common/geometry/MeasureUnit;";
				// Each read calls the Java getter; the unit is not cached on the managed side.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.MeasureUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe float Value {
			[Register ("getValue", "()F", "")]
			get {
				const string __id = "getValue.()F";
				// The Java float return maps directly to a C# float, so no reference needs
				// handling.
				var __rm = _members.InstanceMethods.InvokeNonvirtualSingleMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Equality follows the Java class's equals, not managed reference identity; a null
		/// argument reaches Java as a null reference.
		/// </summary>
		[Register ("equals", "(Ljava/lang/Object;)Z", "")]
		public override sealed unsafe bool Equals (global::Java.Lang.Object? obj)
		{
			const string __id = "equals.(Ljava/lang/Object;)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
			return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
		}

		/// <summary>
		/// Taken from Java's hashCode, the same side that decides Equals.
		/// </summary>
		[Register ("hashCode", "()I", "")]
		public override sealed unsafe int GetHashCode ()
		{
			const string __id = "hashCode.()I";
			var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			return __rm;
		}

		[Register ("toString", "()Ljava/lang/String;", "")]
		public override sealed unsafe string ToString ()
		{
			// Returns the Java string form, which GetString copies and releases.
			const string __id = "toString.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

	}
}
