/*
 * Lets Java code call a managed override of the abstract Create method. When Java calls create,
 * n_Create turns the Java this, string and callable into managed objects, calls Create, and
 * returns a local JNI reference to the result. All Java class identity comes from the one static
 * _members instance, which class_ref, the overridden peer properties and the constructor share.
 * The callback delegate is built on first request and cached.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Internal.Sdk.Bar {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.internal.sdk.bar']/class[@name='HandlerThreadCreator']"
	[global::Android.Runtime.Register ("com/evsanix/internal/sdk/bar/HandlerThreadCreator", DoNotGenerateAcw=true)]
	public abstract class HandlerThreadCreator : global::Java.Lang.Object {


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

		protected HandlerThreadCreator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Built once from the Java class name and this managed type; every JNI lookup in this
		/// class goes through this instance.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/internal/sdk/bar/HandlerThreadCreator", typeof (HandlerThreadCreator));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.internal.sdk.bar']/class[@name='HandlerThreadCreator']/constructor[@name='HandlerThreadCreator' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe HandlerThreadCreator () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already set here means a Java object exists for this wrapper, and creating
			// another would leave a second, unconnected one.
			if (Handle != IntPtr.Zero)
				return;

			// The new object's local reference becomes this wrapper's handle before
			// FinishCreateInstance runs, so that step has a Java object to work on.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.internal.sdk.bar']/class[@name='HandlerThreadCreator']/method[@name='create' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.evsanix.internal.sdk.bar.Callable']]"
		[global::Android.Runtime.Register ("create", "(Ljava/lang/String;Lcom/evsanix/internal/sdk/bar/Callable;)Lcom/evsanix/internal/sdk/bar/HandlerThread;", "GetCreate_Ljava_lang_String_Lcom_evsanix_internal_sdk_bar_Callable_Handler")]
		public abstract global::Com.Evsanix.Internal.Sdk.Bar.HandlerThread? Create (string p0, global::Com.Evsanix.Internal.Sdk.Bar.Callable p1);

		/// <summary>
		/// Null until Java first asks for the create callback; after that the same delegate is
		/// returned each time.
		/// </summary>
		static Delegate? cb_create_Ljava_lang_String_Lcom_evsanix_internal_sdk_bar_Callable_;
#pragma warning disable 0169
		static Delegate GetCreate_Ljava_lang_String_Lcom_evsanix_internal_sdk_bar_Callable_Handler ()
		{
			if (cb_create_Ljava_lang_String_Lcom_evsanix_internal_sdk_bar_Callable_ == null)
				cb_create_Ljava_lang_String_Lcom_evsanix_internal_sdk_bar_Callable_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Create_Ljava_lang_String_Lcom_evsanix_internal_sdk_bar_Callable_);
			return cb_create_Ljava_lang_String_Lcom_evsanix_internal_sdk_bar_Callable_;
		}

		static IntPtr n_Create_Ljava_lang_String_Lcom_evsanix_internal_sdk_bar_Callable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// All three references are borrowed (DoNotTransfer), so Java keeps ownership and
			// wrapping them must not release them.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Internal.Sdk.Bar.HandlerThreadCreator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var p1 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Internal.Sdk.Bar.Callable> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.Create (p0, p1);
			// A null result from Create becomes a null handle for Java.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

	}
}
