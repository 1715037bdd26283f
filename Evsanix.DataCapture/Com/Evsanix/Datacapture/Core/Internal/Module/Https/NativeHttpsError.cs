/*
 * Wraps a Java error object so managed code can create one and read it as text. Apart from
 * construction, its only behaviour is ToString, which calls the Java toString method and copies
 * the result into a managed string.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Https
{
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/https/NativeHttpsError", DoNotGenerateAcw=true)]
	public sealed partial class NativeHttpsError : global::Java.Lang.Object {


		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/https/NativeHttpsError", typeof (NativeHttpsError));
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
		/// Internal, so only the runtime can wrap an existing Java instance; managed callers use
		/// the parameterless constructor.
		/// </summary>
		internal NativeHttpsError (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe NativeHttpsError () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips Java construction when a handle is already set, so one managed object never
			// ends up with two Java peers.
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		[global::Android.Runtime.Register ("toString", "()Ljava/lang/String;", "")]
		public override unsafe string ToString ()
		{
			const string __id = "toString.()Ljava/lang/String;";
			// A nonvirtual call runs exactly this class's toString. TransferLocalRef lets
			// GetString free the returned local reference once it has copied the characters.
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

	}
}
