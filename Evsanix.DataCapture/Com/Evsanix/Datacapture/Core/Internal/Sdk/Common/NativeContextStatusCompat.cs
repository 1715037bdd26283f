/*
 * Binds the abstract Java class NativeContextStatusCompat, whose callable members are two static
 * checks on an integer context status code. IsSuccessOrUnknown and IsValid each pack the code into
 * one JNI int argument, call the Java static method and return its boolean unchanged. Every rule
 * about which codes pass therefore lives on the Java side.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Common {
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/common/NativeContextStatusCompat", DoNotGenerateAcw=true)]
	public abstract class NativeContextStatusCompat : global::Java.Lang.Object {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.common']/class[@name='NativeContextStatusCompat']/constructor[@name='NativeContextStatusCompat' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe NativeContextStatusCompat () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creating a Java object when this peer is being attached to one that Java
			// already made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.common']/class[@name='NativeContextStatusCompat']/method[@name='isSuccessOrUnknown' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isSuccessOrUnknown", "(I)Z", "")]
		public static unsafe bool IsSuccessOrUnknown (int contextStatusCode)
		{
			// Uses a one-slot stackalloc argument array. The int goes straight through as a JNI
			// int, so a code of 3 arrives in Java as 3 with no conversion.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (contextStatusCode);
			var __rm = _members.StaticMethods.InvokeBooleanMethod ("isSuccessOrUnknown.(I)Z", __args);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.common']/class[@name='NativeContextStatusCompat']/method[@name='isValid' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isValid", "(I)Z", "")]
		public static unsafe bool IsValid (int contextStatusCode)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (contextStatusCode);
			// Makes the same one-argument call as IsSuccessOrUnknown, against isValid. The two
			// checks share no managed state and can be called in any order.
			var __rm = _members.StaticMethods.InvokeBooleanMethod ("isValid.(I)Z", __args);
			return __rm;
		}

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
		/// Lets subclasses attach to an existing Java object without creating a new one.
		/// </summary>
		protected NativeContextStatusCompat (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/common/NativeContextStatusCompat", typeof (NativeContextStatusCompat));
	}
}
