/*
 * Makes the Java class AnchorUtilsKt visible to managed code as a sealed peer type with no
 * callable members of its own. Every property here only reads the shared _members table, which
 * links the JNI class name to this managed type.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Common.Geometry {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='AnchorUtilsKt']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/common/geometry/AnchorUtilsKt", DoNotGenerateAcw=true)]
	public sealed class AnchorUtilsKt : global::Java.Lang.Object {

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
		/// Wraps a reference that already exists on the Java side; transfer decides whether this
		/// peer takes over the incoming reference or leaves it with the caller.
		/// </summary>
		internal AnchorUtilsKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		
		#pragma warning disable 0169

		#pragma warning restore 0169
		/// <summary>
		/// The class name string must match the Java class exactly, or the class lookup fails the
		/// first time any member is used.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/geometry/AnchorUtilsKt", typeof (global::Evsanix.DataCapture.Core.Common.Geometry.AnchorUtilsKt));
	}
}
