/*
 * Wraps a Java class built from a message string and an integer code. The public constructor
 * creates the Java object from both values. Code, Message and ToString each make a JNI call to the
 * matching Java method on every access, and no managed state is kept between calls. The internal
 * constructor wraps a reference that already exists.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Common
{
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/common/NativeContextStatus", DoNotGenerateAcw=true)]
	public sealed partial class NativeContextStatus : global::Java.Lang.Object {
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/common/NativeContextStatus", typeof (NativeContextStatus));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}


		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal NativeContextStatus (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		// Metadata.xml XPath constructor reference: path="/package[@name='com.evsanix.datacapture.core.internal.sdk.common']/class[@name='NativeContextStatus']/constructor[@name='NativeContextStatus' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[Register (".ctor", "(Ljava/lang/String;I)V", "")]
		public unsafe NativeContextStatus (string? message, int code) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// An already-attached handle means the Java object exists, so the string conversion
			// and constructor steps are skipped.
			if (Handle != IntPtr.Zero)
				return;

			// Converts the message into a Java string local reference for the constructor call.
			// The finally block deletes it whether construction succeeds or throws.
			IntPtr native_message = JNIEnv.NewString (message);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_message);
				__args [1] = new JniArgumentValue (code);
				// The signature (Ljava/lang/String;I)V means a String followed by an int, matching
				// slot 0 and slot 1 above.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;I)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;I)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_message);
			}
		}


		public unsafe int Code {
			// Metadata.xml XPath method reference: path="/package[@name='com.evsanix.datacapture.core.internal.sdk.common']/class[@name='NativeContextStatus']/method[@name='getCode' and count(parameter)=0]"
			[Register ("getCode", "()I", "")]
			get {
				const string __id = "getCode.()I";
				try {
					// A nonvirtual call goes straight to this class's getCode with no virtual
					// lookup on the Java side.
					return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				} finally {
				}
			}
		}

		public unsafe string? Message {
			// Metadata.xml XPath method reference: path="/package[@name='com.evsanix.datacapture.core.internal.sdk.common']/class[@name='NativeContextStatus']/method[@name='getMessage' and count(parameter)=0]"
			[Register ("getMessage", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getMessage.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// Converts the returned Java string into a managed string and releases the
					// local reference the call produced.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/package[@name='com.evsanix.datacapture.core.internal.sdk.common']/class[@name='NativeContextStatus']/method[@name='toString' and count(parameter)=0]"
		[Register ("toString", "()Ljava/lang/String;", "")]
		public unsafe sealed override string ToString ()
		{
			const string __id = "toString.()Ljava/lang/String;";
			try {
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
