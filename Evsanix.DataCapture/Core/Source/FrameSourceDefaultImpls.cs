/*
 * Internal managed peer for a nested Java class (note the $ in its JNI name) that only wraps
 * existing references and has no members beyond the JNI type plumbing.
 */
using System;
using Android.Runtime;

using Java.Interop;

namespace Evsanix.DataCapture.Core.Source
{
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/source/FrameSource$DefaultImpls", DoNotGenerateAcw=true)]
	internal sealed class FrameSourceDefaultImpls : global::Java.Lang.Object {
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

		internal FrameSourceDefaultImpls (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// This one JniPeerMembers instance backs class_ref, ThresholdClass and ThresholdType, so
		/// all three name the same Java class.
		/// </summary>
		internal static readonly JniPeerMembers _members =  new XAPeerMembers ("com/evsanix/datacapture/core/source/FrameSource$DefaultImpls", typeof (FrameSourceDefaultImpls));
	}
}
