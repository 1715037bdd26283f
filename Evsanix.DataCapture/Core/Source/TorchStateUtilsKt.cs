/*
 * Maps a Java class to a managed type without any callable fields or methods, holding only the JNI
 * lookup table and the overrides every Java.Lang.Object wrapper provides.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='TorchStateUtilsKt']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/source/TorchStateUtilsKt", DoNotGenerateAcw=true)]
	public sealed class TorchStateUtilsKt : global::Java.Lang.Object {
		/// <summary>
		/// The Java class name here must match the Java class, since class_ref and ThresholdClass
		/// resolve it through this table.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/source/TorchStateUtilsKt", typeof (TorchStateUtilsKt));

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
		/// Internal, so instances arise only when the runtime wraps an existing Java handle.
		/// </summary>
		internal TorchStateUtilsKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
