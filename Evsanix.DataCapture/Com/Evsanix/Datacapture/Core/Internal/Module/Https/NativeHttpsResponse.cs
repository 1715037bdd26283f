/*
 * Wraps a Java HTTP response that holds a status code, a header map and a body byte array. The
 * constructor converts managed values into Java objects, passes them to the Java constructor and
 * then releases its temporary references. Each getter calls Java again and converts the result, so
 * every read of Headers or GetBody gives a fresh managed copy, not a cached one.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Https
{
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/https/NativeHttpsResponse", DoNotGenerateAcw=true)]
	public sealed partial class NativeHttpsResponse : global::Java.Lang.Object {


		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/https/NativeHttpsResponse", typeof (NativeHttpsResponse));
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

		internal NativeHttpsResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "(ILjava/util/HashMap;[B)V", "")]
		public unsafe NativeHttpsResponse (int statusCode, global::System.Collections.Generic.IDictionary<string, string>? headers, byte[]? body) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips construction when a Java peer is already bound to this object.
			if (Handle != IntPtr.Zero)
				return;

			// Converts the dictionary into a Java map local reference; the finally block deletes
			// it once the constructor has run.
			IntPtr native_headers = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (headers);
			// Copies the body bytes into a new Java byte array that the Java constructor will
			// receive.
			IntPtr native_body = JNIEnv.NewArray (body);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (statusCode);
				__args [1] = new JniArgumentValue (native_headers);
				__args [2] = new JniArgumentValue (native_body);
				var __r = _members.InstanceMethods.StartCreateInstance ("(ILjava/util/HashMap;[B)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(ILjava/util/HashMap;[B)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_headers);
				// Cleanup runs only for a non-null body. CopyArray writes the Java array back into
				// the caller's array, so any change made by the Java constructor shows up in
				// managed code before the reference is freed.
				if (body != null) {
					JNIEnv.CopyArray (native_body, body);
					JNIEnv.DeleteLocalRef (native_body);
				}
			}
		}

		public unsafe global::System.Collections.Generic.IDictionary<string, string>? Headers {
			[global::Android.Runtime.Register ("getHeaders", "()Ljava/util/HashMap;", "")]
			get {
				const string __id = "getHeaders.()Ljava/util/HashMap;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Returns a managed dictionary over the Java map that the getter returned; a Java
				// null gives null.
				return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe int StatusCode {
			[global::Android.Runtime.Register ("getStatusCode", "()I", "")]
			get {
				const string __id = "getStatusCode.()I";
				// A primitive int comes back directly, so no reference needs to be freed.
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
		}

		[global::Android.Runtime.Register ("getBody", "()[B", "")]
		public unsafe byte[]? GetBody ()
		{
			const string __id = "getBody.()[B";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			// GetArray copies the Java array into a new managed byte[], so editing the result
			// leaves the response unchanged; a Java null gives null.
			return (byte[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		[global::Android.Runtime.Register ("toString", "()Ljava/lang/String;", "")]
		public override unsafe string ToString ()
		{
			const string __id = "toString.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			// The nonvirtual call runs this class's own toString, and the local reference is freed
			// after the string is copied.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

	}
}
