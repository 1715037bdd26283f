/*
 * Gives a concrete managed type to Java objects of NativeContextStatusCompat. It adds only its own
 * class lookup and peer type, with no method overrides.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Common
{
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/common/NativeContextStatusCompat", DoNotGenerateAcw=true)]
	internal partial class NativeContextStatusCompatInvoker : Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.NativeContextStatusCompat {
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/common/NativeContextStatusCompat", typeof (NativeContextStatusCompatInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference. The transfer argument decides whether this wrapper
		/// takes over that reference.
		/// </summary>
		public NativeContextStatusCompatInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}
	}
}
