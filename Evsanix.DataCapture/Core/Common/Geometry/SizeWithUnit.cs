/*
 * Wraps a Java size made of two FloatWithUnit values, a width and a height. The constructor passes
 * width first and height second to the Java constructor and binds this wrapper to the new object.
 * Width, Height, Equals, GetHashCode and ToString each call into Java, so every value comes from
 * the Java object. SizeWithUnitSerializer takes instances of this type.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Common.Geometry
{
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/common/geometry/SizeWithUnit", DoNotGenerateAcw=true)]
	public sealed partial class SizeWithUnit : global::Java.Lang.Object {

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
		/// GetObject uses this to wrap a Java size that has no managed wrapper yet, and transfer
		/// says whether the reference is taken over.
		/// </summary>
		internal SizeWithUnit (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/geometry/SizeWithUnit", typeof (SizeWithUnit));
		/// <summary>
		/// The signature takes two FloatWithUnit arguments: slot 0 must be the width and slot 1 the
		/// height. Both have the same type, so swapping them would still compile.
		/// </summary>
		[Register (".ctor", "(Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;)V", "")]
		public unsafe SizeWithUnit (global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit width, global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit height) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is normally zero after the base call; a nonzero handle means a Java object is
			// already attached, so none is created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "(Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// Null parts become null Java references, and the Java constructor decides whether to
			// accept them.
			__args [0] = new JniArgumentValue ((width == null) ? IntPtr.Zero : ((global::Java.Lang.Object) width).Handle);
			__args [1] = new JniArgumentValue ((height == null) ? IntPtr.Zero : ((global::Java.Lang.Object) height).Handle);
			// Create the Java object, hand its local reference to this wrapper, then finish
			// construction, using the same key and arguments throughout.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		}

		public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit Height {
			[Register ("getHeight", "()Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;", "")]
			get {
				const string __id = "getHeight.()Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;";
				// Each read calls the Java getter and wraps the FloatWithUnit, and that object's
				// Value and Unit call Java again. For example, reading size.Height.Value makes two
				// JNI calls.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit Width {
			[Register ("getWidth", "()Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;", "")]
			get {
				const string __id = "getWidth.()Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("equals", "(Ljava/lang/Object;)Z", "")]
		public override sealed unsafe bool Equals (global::Java.Lang.Object? obj)
		{
			// Equality follows Java's equals, so it compares the Java sizes rather than the
			// managed wrappers; a null argument arrives as a null Java reference.
			const string __id = "equals.(Ljava/lang/Object;)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
			return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
		}

		[Register ("hashCode", "()I", "")]
		public override sealed unsafe int GetHashCode ()
		{
			const string __id = "hashCode.()I";
			// The hash comes from Java's hashCode, the same side that decides Equals.
			var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			return __rm;
		}

		[Register ("toString", "()Ljava/lang/String;", "")]
		public override sealed unsafe string ToString ()
		{
			const string __id = "toString.()Ljava/lang/String;";
			// The Java string form, copied by GetString, which also releases the local reference.
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

	}
}
