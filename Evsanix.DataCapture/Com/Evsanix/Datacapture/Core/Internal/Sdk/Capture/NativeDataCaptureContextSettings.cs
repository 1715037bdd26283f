/*
 * Exposes a Java settings object with three read/write values to managed code, in both directions:
 * an analytics endpoint, a CPU bitset string and an engine thread count. When Java calls a getter
 * or setter on the Java counterpart of a managed subclass, the runtime asks for the handler method
 * named in that accessor's Register attribute. It gets a cached delegate to an n_ method, which
 * finds the managed object and calls the C# override, converting values between JNI handles and
 * managed types. When managed code holds an instance created in Java, the invoker class wraps it
 * and forwards each property access to the Java method through its peer-members table. Create
 * obtains an instance from the Java static factory.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContextSettings']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContextSettings", DoNotGenerateAcw=true)]
	public abstract class NativeDataCaptureContextSettings : global::Java.Lang.Object {
		/// <summary>
		/// Peer-members table bound to the Java class name. The constructor, the static factory and
		/// the class handle are all resolved through it, so the string must match the Java class
		/// exactly or lookups fail at run time.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContextSettings", typeof (NativeDataCaptureContextSettings));

		/// <summary>
		/// Handle of the Java class held by the peer table. It is hidden with new so that this type
		/// reports its own class rather than the base class's.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports this binding's Java class to the base object. ThresholdType below does the same
		/// for the managed type, so the runtime can compare an instance's real type against this
		/// binding.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. transfer says whether this wrapper takes over
		/// the given reference or leaves it with the caller; the invoker below creates its wrappers
		/// through this constructor.
		/// </summary>
		protected NativeDataCaptureContextSettings (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContextSettings']/constructor[@name='NativeDataCaptureContextSettings' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe NativeDataCaptureContextSettings () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle at this point means a Java object was already attached during base
			// construction, so creating a second Java instance is skipped.
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() allocates the Java counterpart of the actual runtime type. That
			// way a managed subclass gets a Java object whose calls route back to its overrides.
			var __id = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The wrapper takes ownership of the reference returned by the allocation. This
			// happens before FinishCreateInstance so the managed object is already attached when
			// the Java constructor runs.
			SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java no-argument constructor on the instance that was just attached.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
		/// <summary>
		/// Delegate for Java-to-managed getter calls, created on first request and reused after
		/// that.
		/// </summary>
		static Delegate cb_getAnalyticsEndpoint;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContextSettings']/method[@name='getAnalyticsEndpoint' and count(parameter)=0]"
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeServerEndpoint AnalyticsEndpoint {
			// The third Register argument names the static handler method below, and the setter's
			// names the one after it. Those names must match the method names exactly, or Java
			// calls cannot be bound to a managed override.
			[global::Android.Runtime.Register ("getAnalyticsEndpoint", "()Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeServerEndpoint;", "GetGetAnalyticsEndpointHandler")] get;
			[global::Android.Runtime.Register ("setAnalyticsEndpoint", "(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeServerEndpoint;)V", "GetSetAnalyticsEndpoint_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeServerEndpoint_Handler")] set;
		}

		static Delegate cb_setAnalyticsEndpoint_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeServerEndpoint_;

		/// <summary>
		/// Builds the delegate to n_GetAnalyticsEndpoint once and caches it in the static field.
		/// JNINativeWrapper.CreateDelegate wraps the call so that managed exceptions are handled at
		/// the JNI boundary.
		/// </summary>
		static Delegate GetGetAnalyticsEndpointHandler ()
		{
			if (cb_getAnalyticsEndpoint == null)
				cb_getAnalyticsEndpoint = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAnalyticsEndpoint);
			return cb_getAnalyticsEndpoint;
		}

		/// <summary>
		/// Entry point for a Java call to getAnalyticsEndpoint on a managed subclass's counterpart.
		/// jnienv is the JNI environment and native__this is the Java receiver.
		/// </summary>
		static IntPtr n_GetAnalyticsEndpoint (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the receiver reference belongs to the JNI call frame,
			// not to this method.
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContextSettings __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContextSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed endpoint is returned to Java as a new local reference, which becomes the
			// Java method's return value.
			return JNIEnv.ToLocalJniHandle (__this.AnalyticsEndpoint);
		}

		/// <summary>
		/// Same lazy caching as the getter handler, here for the setter callback.
		/// </summary>
		static Delegate GetSetAnalyticsEndpoint_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeServerEndpoint_Handler ()
		{
			if (cb_setAnalyticsEndpoint_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeServerEndpoint_ == null)
				cb_setAnalyticsEndpoint_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeServerEndpoint_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAnalyticsEndpoint_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeServerEndpoint_);
			return cb_setAnalyticsEndpoint_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeServerEndpoint_;
		}

		/// <summary>
		/// Java-to-managed setter. It wraps the receiver and the endpoint argument without taking
		/// over either reference, then assigns the value through the managed override.
		/// </summary>
		static void n_SetAnalyticsEndpoint_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeServerEndpoint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContextSettings __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContextSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeServerEndpoint p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeServerEndpoint> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AnalyticsEndpoint = p0;
		}

		static Delegate cb_getEnabledCpusBitset;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContextSettings']/method[@name='getEnabledCpusBitset' and count(parameter)=0]"
		public abstract string EnabledCpusBitset {
			[global::Android.Runtime.Register ("getEnabledCpusBitset", "()Ljava/lang/String;", "GetGetEnabledCpusBitsetHandler")] get;
			[global::Android.Runtime.Register ("setEnabledCpusBitset", "(Ljava/lang/String;)V", "GetSetEnabledCpusBitset_Ljava_lang_String_Handler")] set;
		}

		static Delegate cb_setEnabledCpusBitset_Ljava_lang_String_;

		/// <summary>
		/// Caches the getter callback for the bitset string, following the same pattern as the
		/// endpoint handlers.
		/// </summary>
		static Delegate GetGetEnabledCpusBitsetHandler ()
		{
			if (cb_getEnabledCpusBitset == null)
				cb_getEnabledCpusBitset = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetEnabledCpusBitset);
			return cb_getEnabledCpusBitset;
		}

		static IntPtr n_GetEnabledCpusBitset (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContextSettings __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContextSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed string is copied into a new Java string, whose local reference becomes
			// the return value.
			return JNIEnv.NewString (__this.EnabledCpusBitset);
		}

		static Delegate GetSetEnabledCpusBitset_Ljava_lang_String_Handler ()
		{
			if (cb_setEnabledCpusBitset_Ljava_lang_String_ == null)
				cb_setEnabledCpusBitset_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetEnabledCpusBitset_Ljava_lang_String_);
			return cb_setEnabledCpusBitset_Ljava_lang_String_;
		}

		static void n_SetEnabledCpusBitset_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContextSettings __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContextSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the Java string argument to managed text and leaves the caller's reference
			// untouched.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.EnabledCpusBitset = p0;
		}

		static Delegate cb_getNumberOfEngineThreads;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContextSettings']/method[@name='getNumberOfEngineThreads' and count(parameter)=0]"
		public abstract int NumberOfEngineThreads {
			[global::Android.Runtime.Register ("getNumberOfEngineThreads", "()I", "GetGetNumberOfEngineThreadsHandler")] get;
			[global::Android.Runtime.Register ("setNumberOfEngineThreads", "(I)V", "GetSetNumberOfEngineThreads_IHandler")] set;
		}

		static Delegate cb_setNumberOfEngineThreads_I;

		/// <summary>
		/// Caches the getter callback for the thread count. An int needs no handle conversion in
		/// either direction.
		/// </summary>
		static Delegate GetGetNumberOfEngineThreadsHandler ()
		{
			if (cb_getNumberOfEngineThreads == null)
				cb_getNumberOfEngineThreads = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetNumberOfEngineThreads);
			return cb_getNumberOfEngineThreads;
		}

		static int n_GetNumberOfEngineThreads (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContextSettings __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContextSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The int crosses JNI as a primitive, so no references are created or released.
			return __this.NumberOfEngineThreads;
		}

		static Delegate GetSetNumberOfEngineThreads_IHandler ()
		{
			if (cb_setNumberOfEngineThreads_I == null)
				cb_setNumberOfEngineThreads_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetNumberOfEngineThreads_I);
			return cb_setNumberOfEngineThreads_I;
		}

		/// <summary>
		/// Stores the Java int through the managed override. No range check happens here, so 0 or a
		/// negative value reaches the override unchanged.
		/// </summary>
		static void n_SetNumberOfEngineThreads_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContextSettings __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContextSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.NumberOfEngineThreads = p0;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContextSettings']/method[@name='create' and count(parameter)=0]"
		[global::Android.Runtime.Register ("create", "()Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContextSettings;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContextSettings Create ()
		{
			// Method name and JNI signature joined by a dot. The peer table uses this key to
			// resolve and cache the static method.
			const string __id = "create.()Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContextSettings;";
			try {
				// Calls the static Java factory with no arguments and receives a reference to the
				// instance it returns.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// TransferLocalRef hands the returned local reference to the managed wrapper. An
				// instance made in Java with no managed subclass is resolved to the invoker,
				// because the abstract class cannot be instantiated.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContextSettings> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}

	/// <summary>
	/// Concrete subclass that wraps Java instances of the abstract class. Each override forwards
	/// the property access to the Java implementation.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContextSettings", DoNotGenerateAcw=true)]
	internal class NativeDataCaptureContextSettingsInvoker : NativeDataCaptureContextSettings {

		public NativeDataCaptureContextSettingsInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Separate peer table keyed to the invoker type, so ThresholdType reports the invoker
		/// while the Java class name stays the same.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContextSettings", typeof (NativeDataCaptureContextSettingsInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContextSettings']/method[@name='getAnalyticsEndpoint' and count(parameter)=0]"
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeServerEndpoint AnalyticsEndpoint {
			[global::Android.Runtime.Register ("getAnalyticsEndpoint", "()Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeServerEndpoint;", "GetGetAnalyticsEndpointHandler")]
			get {
				const string __id = "getAnalyticsEndpoint.()Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeServerEndpoint;";
				try {
					// InvokeAbstractObjectMethod dispatches virtually, so the Java object's own
					// implementation of the getter runs.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// The returned local reference passes to the wrapper, which takes ownership of
					// it.
					return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeServerEndpoint> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setAnalyticsEndpoint", "(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeServerEndpoint;)V", "GetSetAnalyticsEndpoint_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeServerEndpoint_Handler")]
			set {
				const string __id = "setAnalyticsEndpoint.(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeServerEndpoint;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null endpoint is sent as a zero handle, which Java sees as null. Otherwise
					// the existing handle is passed and no new reference is created.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContextSettings']/method[@name='getEnabledCpusBitset' and count(parameter)=0]"
		public override unsafe string EnabledCpusBitset {
			[global::Android.Runtime.Register ("getEnabledCpusBitset", "()Ljava/lang/String;", "GetGetEnabledCpusBitsetHandler")]
			get {
				const string __id = "getEnabledCpusBitset.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// TransferLocalRef lets the conversion release the returned Java string
					// reference after copying its text.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setEnabledCpusBitset", "(Ljava/lang/String;)V", "GetSetEnabledCpusBitset_Ljava_lang_String_Handler")]
			set {
				const string __id = "setEnabledCpusBitset.(Ljava/lang/String;)V";
				// Creates a local reference for the string argument, which this method must free.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					// Runs even if the Java call throws, so the argument's local reference never
					// outlives this call. Without it, repeated sets from a long-running native
					// frame could fill the local reference table.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContextSettings']/method[@name='getNumberOfEngineThreads' and count(parameter)=0]"
		public override unsafe int NumberOfEngineThreads {
			[global::Android.Runtime.Register ("getNumberOfEngineThreads", "()I", "GetGetNumberOfEngineThreadsHandler")]
			get {
				const string __id = "getNumberOfEngineThreads.()I";
				try {
					// The result comes back as a primitive int, so there is nothing to release.
					var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setNumberOfEngineThreads", "(I)V", "GetSetNumberOfEngineThreads_IHandler")]
			set {
				const string __id = "setNumberOfEngineThreads.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The int is stored by value in the single argument slot.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

	}
}
