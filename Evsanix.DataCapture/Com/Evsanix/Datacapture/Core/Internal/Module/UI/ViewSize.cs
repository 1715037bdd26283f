/*
 * Wraps the Java ViewSize class, an object built from two ints, and exposes its four no-argument
 * int methods a to d plus its equals, hashCode and toString. Construction creates the Java object
 * unless a handle is already attached. Every other member forwards to Java through the static
 * _members table using nonvirtual calls matched by name and JNI signature, so results come from
 * Java and nothing is cached on the managed side. Equality, hashing and text all come from Java,
 * so wrappers compare and hash as the Java class defines.
 */
using System;
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='ViewSize']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/ViewSize", DoNotGenerateAcw=true)]
	public sealed class ViewSize : global::Java.Lang.Object {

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
		/// Wraps a Java object the runtime already holds instead of creating one.
		/// </summary>
		internal ViewSize (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='ViewSize']/constructor[@name='ViewSize' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(II)V", "")]
		public unsafe ViewSize (int x, int y) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Creation is skipped when a handle already exists, which happens when the Java side
			// made the object first.
			if (Handle != IntPtr.Zero)
				return;

			var __a = stackalloc global::Java.Interop.JniArgumentValue [2];
			__a [0] = new global::Java.Interop.JniArgumentValue (x);
			__a [1] = new global::Java.Interop.JniArgumentValue (y);
			// The two ints are passed in order, x then y, to the Java (II)V constructor; SetHandle
			// takes ownership of the new local reference before FinishCreateInstance runs the
			// constructor on it.
			var __r = _members.InstanceMethods.StartCreateInstance ("(II)V", GetType (), __a);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(II)V", this, __a);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='ViewSize']/method[@name='a' and count(parameter)=0]"
		[global::Android.Runtime.Register ("a", "()I", "")]
		public unsafe int A ()
		{
			// Returns whatever int the Java method a returns; no argument array is needed, so null
			// is passed.
			return _members.InstanceMethods.InvokeNonvirtualInt32Method ("a.()I", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='ViewSize']/method[@name='b' and count(parameter)=0]"
		[global::Android.Runtime.Register ("b", "()I", "")]
		public unsafe int B ()
		{
			return _members.InstanceMethods.InvokeNonvirtualInt32Method ("b.()I", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='ViewSize']/method[@name='c' and count(parameter)=0]"
		[global::Android.Runtime.Register ("c", "()I", "")]
		public unsafe int C ()
		{
			return _members.InstanceMethods.InvokeNonvirtualInt32Method ("c.()I", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='ViewSize']/method[@name='d' and count(parameter)=0]"
		[global::Android.Runtime.Register ("d", "()I", "")]
		public unsafe int D ()
		{
			return _members.InstanceMethods.InvokeNonvirtualInt32Method ("d.()I", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='ViewSize']/method[@name='equals' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("equals", "(Ljava/lang/Object;)Z", "")]
		public sealed override unsafe bool Equals (global::Java.Lang.Object p0)
		{
			var __a = stackalloc global::Java.Interop.JniArgumentValue [1];
			// A null argument becomes a zero handle, so Java receives null and its equals decides
			// the result.
			__a [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			return _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("equals.(Ljava/lang/Object;)Z", this, __a);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='ViewSize']/method[@name='hashCode' and count(parameter)=0]"
		[global::Android.Runtime.Register ("hashCode", "()I", "")]
		public sealed override unsafe int GetHashCode ()
		{
			// Delegates to Java hashCode, keeping managed hashing in line with the Java equals
			// used above.
			return _members.InstanceMethods.InvokeNonvirtualInt32Method ("hashCode.()I", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='ViewSize']/method[@name='toString' and count(parameter)=0]"
		[global::Android.Runtime.Register ("toString", "()Ljava/lang/String;", "")]
		public sealed override unsafe string ToString ()
		{
			// The returned Java string's local reference is handed to GetString, which converts it
			// and releases the reference.
			return JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("toString.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Created once per type and shared by all ViewSize wrappers; every member above resolves
		/// its Java method through it.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/ViewSize", typeof (ViewSize));
	}
}
