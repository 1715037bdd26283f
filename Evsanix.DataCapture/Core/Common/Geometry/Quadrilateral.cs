/*
 * Wraps a Java four-corner shape built from Point values. The constructor passes the corners to
 * the Java constructor in a fixed order: top-left, top-right, bottom-right, bottom-left. It then
 * binds the new Java object to this wrapper. The corner properties, Equals, GetHashCode and
 * ToString each make a nonvirtual JNI call on that object. No corner is stored in managed fields,
 * so every read reflects the Java object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Common.Geometry
{
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/common/geometry/Quadrilateral", DoNotGenerateAcw=true)]
	public sealed partial class Quadrilateral : global::Java.Lang.Object {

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
		/// GetObject uses this to wrap a quadrilateral that comes back from Java, and transfer
		/// tells it whether to take over the reference.
		/// </summary>
		internal Quadrilateral (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/geometry/Quadrilateral", typeof (Quadrilateral));
		/// <summary>
		/// The JNI signature lists four Point parameters, and the argument slots below must follow
		/// the same order: 0 top-left, 1 top-right, 2 bottom-right, 3 bottom-left. All four share
		/// one type, so swapping two slots would still compile and build a different shape.
		/// </summary>
		[Register (".ctor", "(Lcom/evsanix/datacapture/core/common/geometry/Point;Lcom/evsanix/datacapture/core/common/geometry/Point;Lcom/evsanix/datacapture/core/common/geometry/Point;Lcom/evsanix/datacapture/core/common/geometry/Point;)V", "")]
		public unsafe Quadrilateral (Evsanix.DataCapture.Core.Common.Geometry.Point topLeft, Evsanix.DataCapture.Core.Common.Geometry.Point topRight, Evsanix.DataCapture.Core.Common.Geometry.Point bottomRight, Evsanix.DataCapture.Core.Common.Geometry.Point bottomLeft) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// After the base call with IntPtr.Zero, Handle is zero unless a Java object is already
			// attached; in that case no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "(Lcom/evsanix/datacapture/core/common/geometry/Point;Lcom/evsanix/datacapture/core/common/geometry/Point;Lcom/evsanix/datacapture/core/common/geometry/Point;Lcom/evsanix/datacapture/core/common/geometry/Point;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			// Null points become null Java references, and the Java constructor decides whether to
			// accept them.
			__args [0] = new JniArgumentValue ((topLeft == null) ? IntPtr.Zero : ((global::Java.Lang.Object) topLeft).Handle);
			__args [1] = new JniArgumentValue ((topRight == null) ? IntPtr.Zero : ((global::Java.Lang.Object) topRight).Handle);
			__args [2] = new JniArgumentValue ((bottomRight == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bottomRight).Handle);
			__args [3] = new JniArgumentValue ((bottomLeft == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bottomLeft).Handle);
			// Create the Java object, make this wrapper own the returned local reference, then
			// finish construction. All three steps use the same signature key and argument buffer,
			// in this order.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		}

		public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Point BottomLeft {
			[Register ("getBottomLeft", "()Lcom/evsanix/datacapture/core/common/geometry/Point;", "")]
			get {
				const string __id = "getBottomLeft.()Lcom/evsanix/datacapture/core/common/geometry/Point;";
				// Each corner getter calls Java on every read and wraps the returned Point, with
				// GetObject taking ownership of the local reference.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Point> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Point BottomRight {
			[Register ("getBottomRight", "()Lcom/evsanix/datacapture/core/common/geometry/Point;", "")]
			get {
				const string __id = "getBottomRight.()Lcom/evsanix/datacapture/core/common/geometry/Point;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Point> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Point TopLeft {
			[Register ("getTopLeft", "()Lcom/evsanix/datacapture/core/common/geometry/Point;", "")]
			get {
				const string __id = "getTopLeft.()Lcom/evsanix/datacapture/core/common/geometry/Point;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Point> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Point TopRight {
			[Register ("getTopRight", "()Lcom/evsanix/datacapture/core/common/geometry/Point;", "")]
			get {
				const string __id = "getTopRight.()Lcom/evsanix/datacapture/core/common/geometry/Point;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Point> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Equality follows Java's equals for the shape, not managed identity; a null argument
		/// arrives as a null Java reference.
		/// </summary>
		[Register ("equals", "(Ljava/lang/Object;)Z", "")]
		public override sealed unsafe bool Equals (global::Java.Lang.Object? obj)
		{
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
			// The Java string form, copied into a managed string with the local reference
			// released.
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

	}
}
