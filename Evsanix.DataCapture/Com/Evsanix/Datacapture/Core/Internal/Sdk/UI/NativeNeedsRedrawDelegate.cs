/*
 * Carries a single int-taking callback, setNeedsRedrawIn, between Java and managed code. A managed
 * subclass overrides SetNeedsRedrawIn. When Java calls the method on its counterpart, the cached
 * handler delegate and n_SetNeedsRedrawIn look up that managed object and pass the int straight
 * through. For instances implemented in Java, the invoker forwards managed calls to the Java
 * method. The int is never checked or interpreted here, so any value, including 0 or a negative
 * one, reaches the implementation unchanged.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.UI {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui']/class[@name='NativeNeedsRedrawDelegate']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/ui/NativeNeedsRedrawDelegate", DoNotGenerateAcw=true)]
	public abstract class NativeNeedsRedrawDelegate : global::Java.Lang.Object {
		/// <summary>
		/// Peer table for the Java class name. The class handle and the constructor are resolved
		/// through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/ui/NativeNeedsRedrawDelegate", typeof (NativeNeedsRedrawDelegate));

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

		protected NativeNeedsRedrawDelegate (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui']/class[@name='NativeNeedsRedrawDelegate']/constructor[@name='NativeNeedsRedrawDelegate' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe NativeNeedsRedrawDelegate () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when this object is already attached to an existing Java instance.
			if (Handle != IntPtr.Zero)
				return;

			// Allocates using the runtime type, so a managed subclass's override receives the Java
			// calls.
			var __id = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// Attaches the managed object before the Java constructor runs.
			SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
		static Delegate cb_setNeedsRedrawIn_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui']/class[@name='NativeNeedsRedrawDelegate']/method[@name='setNeedsRedrawIn' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setNeedsRedrawIn", "(I)V", "GetSetNeedsRedrawIn_IHandler")]
		public abstract void SetNeedsRedrawIn (int p0);

		/// <summary>
		/// Handler method named by the Register attribute on SetNeedsRedrawIn. It builds the
		/// delegate once and then returns the cached one.
		/// </summary>
		static Delegate GetSetNeedsRedrawIn_IHandler ()
		{
			if (cb_setNeedsRedrawIn_I == null)
				cb_setNeedsRedrawIn_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetNeedsRedrawIn_I);
			return cb_setNeedsRedrawIn_I;
		}

		static void n_SetNeedsRedrawIn_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// The receiver reference belongs to the call frame, so it is looked up without taking
			// ownership.
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.NativeNeedsRedrawDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.NativeNeedsRedrawDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetNeedsRedrawIn (p0);
		}

	}

	/// <summary>
	/// Concrete subclass for instances implemented in Java. Its override forwards managed calls to
	/// the Java method.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/ui/NativeNeedsRedrawDelegate", DoNotGenerateAcw=true)]
	internal class NativeNeedsRedrawDelegateInvoker : NativeNeedsRedrawDelegate {

		public NativeNeedsRedrawDelegateInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Peer table keyed to the invoker type, with the same Java class name as the base.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/ui/NativeNeedsRedrawDelegate", typeof (NativeNeedsRedrawDelegateInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui']/class[@name='NativeNeedsRedrawDelegate']/method[@name='setNeedsRedrawIn' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setNeedsRedrawIn", "(I)V", "GetSetNeedsRedrawIn_IHandler")]
		public override unsafe void SetNeedsRedrawIn (int p0)
		{
			// Name and signature joined by a dot, which the peer table uses to resolve and cache
			// the method ID.
			const string __id = "setNeedsRedrawIn.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// Dispatches virtually to the Java implementation. Only an int is passed, so no
			// reference needs to be released afterwards.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

	}
}
