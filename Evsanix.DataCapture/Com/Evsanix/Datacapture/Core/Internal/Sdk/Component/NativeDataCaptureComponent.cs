/*
 * Binds an abstract Java class, whose one member here is a string identifier, in both directions.
 * A managed subclass of NativeDataCaptureComponent supplies Identifier, and when Java calls
 * getIdentifier on it, n_GetIdentifier finds the managed peer and returns the value as a new Java
 * string. NativeDataCaptureComponentInvoker covers Java objects with no managed subclass: its
 * Identifier calls getIdentifier on the Java object. Both register the same Java class name but
 * keep separate peer metadata.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Component {
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/component/NativeDataCaptureComponent", DoNotGenerateAcw=true)]
	public abstract class NativeDataCaptureComponent : global::Java.Lang.Object {

		internal new static IntPtr class_ref {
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

		protected NativeDataCaptureComponent (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		internal static readonly Java.Interop.JniPeerMembers _members = new Android.Runtime.XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/component/NativeDataCaptureComponent", typeof (NativeDataCaptureComponent));

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe NativeDataCaptureComponent () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when the Java side created the object before its managed peer;
			// in that case no second Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			// GetType() selects the Java class of a managed subclass, and the handle is stored
			// before FinishCreateInstance runs the ()V constructor, so the peer already holds its
			// handle while the Java constructor runs.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static global::System.Delegate cb_getIdentifier;
		public abstract string Identifier {
			[global::Android.Runtime.Register ("getIdentifier", "()Ljava/lang/String;", "GetGetIdentifierHandler")]
			get;
		}

		static global::System.Delegate GetGetIdentifierHandler ()
		{
			// Built once and cached, so every registration of getIdentifier reuses one delegate.
			if (cb_getIdentifier == null)
				cb_getIdentifier = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetIdentifier);
			return cb_getIdentifier;
		}

		static IntPtr n_GetIdentifier (IntPtr jnienv, IntPtr native__this)
		{
			return global::Android.Runtime.JNIEnv.NewString (global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Component.NativeDataCaptureComponent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer).Identifier);
		}

	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/component/NativeDataCaptureComponent", DoNotGenerateAcw=true)]
	internal class NativeDataCaptureComponentInvoker : NativeDataCaptureComponent {

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public NativeDataCaptureComponentInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		internal static readonly Java.Interop.JniPeerMembers _members = new Android.Runtime.XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/component/NativeDataCaptureComponent", typeof (NativeDataCaptureComponentInvoker));

		public override unsafe string Identifier {
			[global::Android.Runtime.Register ("getIdentifier", "()Ljava/lang/String;", "GetGetIdentifierHandler")]
			get {
				const string __id = "getIdentifier.()Ljava/lang/String;";
				// Resolves getIdentifier by name and signature on the Java object and calls it;
				// the result comes back as a local reference that GetString takes over and frees.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
