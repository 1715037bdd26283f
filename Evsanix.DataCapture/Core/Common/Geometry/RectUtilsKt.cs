/*
 * Makes the Java class RectUtilsKt visible to managed code as a sealed peer with no callable
 * members of its own. All of its overrides return data from the static _members table, which ties
 * the JNI class name to this type.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Common.Geometry {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='RectUtilsKt']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/common/geometry/RectUtilsKt", DoNotGenerateAcw=true)]
	public sealed class RectUtilsKt : global::Java.Lang.Object {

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
		/// Only wraps a Java reference that already exists. There is no public way to create one
		/// from managed code.
		/// </summary>
		internal RectUtilsKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		
		#pragma warning disable 0169

		#pragma warning restore 0169
		/// <summary>
		/// The JNI class name here must match the Java class exactly, because every override above
		/// depends on it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/geometry/RectUtilsKt", typeof (global::Evsanix.DataCapture.Core.Common.Geometry.RectUtilsKt));
	}
}
