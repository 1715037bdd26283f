/*
 * Mirrors a Java enum of task states with three constants: ACTIVE, CANCELLED and COMPLETED. Each
 * constant property reads its Java static field and wraps the result on every access. ValueOf and
 * Values forward to the Java enum's static methods. Java enum constants are single instances, so a
 * state read from Java refers to the same Java object as the matching property here.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Https
{
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/https/NativeHttpsTaskState", DoNotGenerateAcw=true)]
	public sealed partial class NativeHttpsTaskState : global::Java.Lang.Enum {


		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/https/NativeHttpsTaskState", typeof (NativeHttpsTaskState));

		/// <summary>
		/// Reads the ACTIVE static field on each access; the field signature must name this enum
		/// type for JNI to find the field.
		/// </summary>
		[Register ("ACTIVE")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState Active {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState> (_members.StaticFields.GetObjectValue ("ACTIVE.Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsTaskState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Works like Active but reads the CANCELLED field.
		/// </summary>
		[Register ("CANCELLED")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState Cancelled {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState> (_members.StaticFields.GetObjectValue ("CANCELLED.Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsTaskState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Works like Active but reads the COMPLETED field.
		/// </summary>
		[Register ("COMPLETED")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState Completed {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState> (_members.StaticFields.GetObjectValue ("COMPLETED.Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsTaskState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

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
		/// Internal, so only the runtime wraps Java instances; enum values come only from the
		/// properties, ValueOf or Values.
		/// </summary>
		internal NativeHttpsTaskState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsTaskState;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState? ValueOf (string? name)
		{
			// Turns the name into a Java local reference; the finally block frees it even if
			// valueOf throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Java's valueOf matches the exact name: "COMPLETED" gives Completed, while
				// "Completed" or an unknown name makes Java throw IllegalArgumentException, which
				// reaches managed code as an exception.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsTaskState;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		[global::Android.Runtime.Register ("values", "()[Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsTaskState;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState? [] Values ()
		{
			// Java's values() returns a new array on each call, copied here into a new managed
			// array of wrappers, one per constant, so changing it does not affect later calls.
			return (global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState? [])JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsTaskState;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState));
		}

	}
}
