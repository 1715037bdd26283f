/*
 * Mirrors a Java enum of HTTP methods with two constants, GET and POST. Each constant property
 * reads its Java static field on every access and wraps the result. ValueOf and Values forward to
 * the Java enum's static methods of the same names, converting strings and arrays across JNI. All
 * lookups share one peer-member table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Https
{
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/https/NativeHttpsMethod", DoNotGenerateAcw=true)]
	public sealed partial class NativeHttpsMethod : global::Java.Lang.Enum {


		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/https/NativeHttpsMethod", typeof (NativeHttpsMethod));

		/// <summary>
		/// The field is read on every access and not cached. The field signature names the enum
		/// type itself, because JNI needs the exact type to find a static field.
		/// </summary>
		[Register ("GET")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsMethod Get {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsMethod> (_members.StaticFields.GetObjectValue ("GET.Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsMethod;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Works like Get but reads the POST field. Java enum constants are single instances, so
		/// every read refers to the same Java object.
		/// </summary>
		[Register ("POST")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsMethod Post {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsMethod> (_members.StaticFields.GetObjectValue ("POST.Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsMethod;").Handle, JniHandleOwnership.TransferLocalRef);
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

		internal NativeHttpsMethod (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsMethod;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsMethod? ValueOf (string? name)
		{
			// Turns the managed string into a Java local reference. The finally block deletes it
			// even if the Java call throws, so repeated lookups do not fill the local reference
			// table.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Java's valueOf needs the exact constant name: "POST" gives Post, while "post" or
				// an unknown name makes Java throw IllegalArgumentException, which reaches managed
				// code as an exception.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsMethod;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsMethod>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		[global::Android.Runtime.Register ("values", "()[Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsMethod;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsMethod? [] Values ()
		{
			// Java's values() returns a new array on each call, and it is copied into a new
			// managed array of wrappers, so changing the result does not affect later calls.
			return (global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsMethod? [])JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsMethod;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsMethod));
		}

	}
}
