/*
 * Managed peer for a Java class with no callable members exposed here; it only provides the JNI
 * type information needed to wrap an existing Java reference of that class.
 */
using System;
using Android.Runtime;

using Java.Interop;

namespace Evsanix.DataCapture.Core.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='VideoResolutionUtilsKt']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/source/VideoResolutionUtilsKt", DoNotGenerateAcw=true)]
	public sealed class VideoResolutionUtilsKt : global::Java.Lang.Object {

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
		/// There is no public constructor, so instances arise only when an existing Java reference
		/// is wrapped; transfer decides who owns that JNI handle.
		/// </summary>
		internal VideoResolutionUtilsKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal static readonly JniPeerMembers _members =  new XAPeerMembers ("com/evsanix/datacapture/core/source/VideoResolutionUtilsKt", typeof (VideoResolutionUtilsKt));
	}
}
