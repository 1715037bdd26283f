/*
 * Binds a Java class but exposes none of its methods. It carries only the peer plumbing every
 * wrapper here has: the class handle, the members descriptor, the threshold properties and the
 * activation constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Common.Geometry
{
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/common/geometry/FloatWithUnitUtilsKt", DoNotGenerateAcw=true)]
	public sealed partial class FloatWithUnitUtilsKt : global::Java.Lang.Object {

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

		internal FloatWithUnitUtilsKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Descriptor keyed by the Java class name, through which any bound method of this class
		/// would resolve.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/geometry/FloatWithUnitUtilsKt", typeof (FloatWithUnitUtilsKt));
	}
}
