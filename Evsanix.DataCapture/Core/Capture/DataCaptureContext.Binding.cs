/*
 * Binds the Java DataCaptureContext class to managed code over JNI. Each member builds an id
 * string of the form "name.signature", packs its arguments into a stack buffer of
 * JniArgumentValue, and calls through the shared _members peer table. Returned Java references are
 * wrapped with GetObject and TransferLocalRef. String arguments become Java local references that
 * are deleted in a finally block. The nested Companion offers builder and forLicenseKey as
 * instance calls on a companion object, while the outer Internal variants call the same Java
 * methods statically. All four frame events share one listener implementor that is registered
 * through AddFrameListener.
 */
using System;


using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Capture
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.capture']/class[@name='DataCaptureContext']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/capture/DataCaptureContext", DoNotGenerateAcw=true)]
	public sealed partial class DataCaptureContext : global::Java.Lang.Object {
		[global::Android.Runtime.Register ("com/evsanix/datacapture/core/capture/DataCaptureContext$Companion", DoNotGenerateAcw=true)]
		internal sealed partial class Companion : global::Java.Lang.Object {

			/// <summary>
			/// Peer table for the nested Java class, keyed by its binary name with the "$Companion"
			/// suffix. Every member of Companion resolves its methods through this table, so the
			/// name must match the Java class exactly or the class can't be found.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/capture/DataCaptureContext$Companion", typeof (global::Evsanix.DataCapture.Core.Capture.DataCaptureContext.Companion));

			/// <summary>
			/// Raw JNI handle of the Java companion class, read from the same peer table rather
			/// than looked up again.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Hands the base Java.Lang.Object this class's own peer table, so that inherited calls
			/// resolve against the companion's Java type.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// The Java class handle the base object treats as its bound class; it is the same
			/// handle class_ref returns.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// The managed type paired with ThresholdClass. The class is sealed, so a runtime
			/// instance can never be a subclass that differs from it.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java reference; transfer tells the base class whether it takes
			/// over, copies or leaves the handle. It is internal, so only this assembly can create
			/// wrappers this way.
			/// </summary>
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.capture']/class[@name='DataCaptureContext$Companion']/method[@name='builder' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("builder", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/capture/DataCaptureContextBuilder;", "")]
			public unsafe global::Evsanix.DataCapture.Core.Capture.DataCaptureContextBuilder Builder (string licenseKey)
			{
				// Converts the managed key into a Java string local reference. That reference is
				// the caller's to free, which is why the call runs inside try and the delete sits
				// in finally.
				IntPtr native_licenseKey = JNIEnv.NewString (licenseKey);
				try {
					// One-slot argument buffer on the stack. It lives only for this method and
					// avoids a heap allocation per call.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_licenseKey);
					// Calls builder on this companion instance non-virtually. The id joins the
					// Java name and JNI signature with a dot, and must match the Register
					// attribute above.
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("builder.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/capture/DataCaptureContextBuilder;", this, __args);
					// With TransferLocalRef the returned wrapper takes ownership of the result's
					// local reference, so only the argument string is deleted below.
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Capture.DataCaptureContextBuilder> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Runs even when the Java call throws, so the argument string never stays
					// behind in the JNI local reference table.
					JNIEnv.DeleteLocalRef (native_licenseKey);
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.capture']/class[@name='DataCaptureContext$Companion']/method[@name='forLicenseKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("forLicenseKey", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/capture/DataCaptureContext;", "")]
			public unsafe global::Evsanix.DataCapture.Core.Capture.DataCaptureContext ForLicenseKey (string licenseKey)
			{
				IntPtr native_licenseKey = JNIEnv.NewString (licenseKey);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_licenseKey);
					// Same shape as Builder, but the signature returns a DataCaptureContext and
					// the result is wrapped as that type.
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("forLicenseKey.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/capture/DataCaptureContext;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Capture.DataCaptureContext> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_licenseKey);
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.capture']/class[@name='DataCaptureContext$Companion']/method[@name='forLicenseKey' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("forLicenseKey", "(Ljava/lang/String;Ljava/lang/String;)Lcom/evsanix/datacapture/core/capture/DataCaptureContext;", "")]
			[global::System.Obsolete (@"deprecated")]
			public unsafe global::Evsanix.DataCapture.Core.Capture.DataCaptureContext ForLicenseKey (string licenseKey, string deviceName)
			{
				IntPtr native_licenseKey = JNIEnv.NewString (licenseKey);
				// Both strings are created up front because both must stay alive until the Java
				// call returns.
				IntPtr native_deviceName = JNIEnv.NewString (deviceName);
				try {
					// The slot order must follow the signature: slot 0 is the license key and slot
					// 1 is the device name.
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_licenseKey);
					__args [1] = new JniArgumentValue (native_deviceName);
					// Resolves the two-String overload of forLicenseKey. The descriptor is what
					// tells it apart from the one-argument version, which has the same name.
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("forLicenseKey.(Ljava/lang/String;Ljava/lang/String;)Lcom/evsanix/datacapture/core/capture/DataCaptureContext;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Capture.DataCaptureContext> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Frees both argument strings. The result reference was already handed to the
					// wrapper, so it is not touched here.
					JNIEnv.DeleteLocalRef (native_licenseKey);
					JNIEnv.DeleteLocalRef (native_deviceName);
				}
			}

		}


		/// <summary>
		/// Peer table for the outer Java class. Every static and instance member below resolves its
		/// JNI ids through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/capture/DataCaptureContext", typeof (global::Evsanix.DataCapture.Core.Capture.DataCaptureContext));

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.capture']/class[@name='DataCaptureContext']/field[@name='DEVICE_ID']"
		[global::Android.Runtime.Register ("DEVICE_ID")]
		public static string DeviceId {
			get {
				// The field id is the Java field name plus its JNI type descriptor. The value is
				// read from Java on every get and is not cached.
				const string __id = "DEVICE_ID.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				// Copies the Java string into a managed string. TransferLocalRef makes GetString
				// release the field value's local reference afterwards.
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Raw JNI class handle for the outer class, taken from the peer table.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Same role as in Companion, but it reports the outer class's handle.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Sealed, so this always equals the runtime type of any instance.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java DataCaptureContext reference. Instances reach managed code
		/// through this constructor, for example from GetObject in the factory methods.
		/// </summary>
		internal DataCaptureContext (IntPtr javaReference, JniHandleOwnership transfer) : base   (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.capture']/class[@name='DataCaptureContext']/method[@name='getFrameSource' and count(parameter)=0]"
		public unsafe global::Evsanix.DataCapture.Core.Source.IFrameSource FrameSource {
			// Only a getter is bound. Changing the source goes through SetFrameSourceInternal or
			// SetFrameSourceAsync instead of a property setter.
			[global::Android.Runtime.Register ("getFrameSource", "()Lcom/evsanix/datacapture/core/source/FrameSource;", "")]
			get {
				const string __id = "getFrameSource.()Lcom/evsanix/datacapture/core/source/FrameSource;";

				// getFrameSource takes no arguments, so null is passed in place of an argument
				// buffer.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Wraps the result as the IFrameSource interface type. TransferLocalRef passes the
				// local reference to that wrapper.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.IFrameSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.capture']/class[@name='DataCaptureContext']/method[@name='addFrameListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.capture.DataCaptureContextFrameListener']]"
		[global::Android.Runtime.Register ("addFrameListener", "(Lcom/evsanix/datacapture/core/capture/DataCaptureContextFrameListener;)V", "")]
		public unsafe void AddFrameListener (global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListener listener)
		{
			// Registers a frame listener with Java. The four frame events below also call this
			// method when they register their shared implementor.
			const string __id = "addFrameListener.(Lcom/evsanix/datacapture/core/capture/DataCaptureContextFrameListener;)V";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null listener is sent as IntPtr.Zero, which Java sees as null. Any other value is
			// cast to Java.Lang.Object for its handle, so a listener that isn't one throws
			// InvalidCastException before the call.
			__args [0] = new JniArgumentValue ((object) listener == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			// A void call with no result to wrap, so no references need freeing.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.capture']/class[@name='DataCaptureContext']/method[@name='addListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.capture.DataCaptureContextListener']]"
		[global::Android.Runtime.Register ("addListener", "(Lcom/evsanix/datacapture/core/capture/DataCaptureContextListener;)V", "")]
		public unsafe void AddListener (global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextListener listener)
		{
			// Registers a general context listener the same way. Pass the same managed instance to
			// RemoveListener later so that the same Java handle reaches Java.
			const string __id = "addListener.(Lcom/evsanix/datacapture/core/capture/DataCaptureContextListener;)V";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Same null-to-IntPtr.Zero mapping and Java.Lang.Object cast as AddFrameListener.
			__args [0] = new JniArgumentValue ((object) listener == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.capture']/class[@name='DataCaptureContext']/method[@name='addMode' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.capture.DataCaptureMode']]"
		[global::Android.Runtime.Register ("addMode", "(Lcom/evsanix/datacapture/core/capture/DataCaptureMode;)V", "")]
		public unsafe void AddMode (global::Evsanix.DataCapture.Core.Capture.IDataCaptureMode mode)
		{
			// Adds a capture mode to this context through the mode's Java handle.
			const string __id = "addMode.(Lcom/evsanix/datacapture/core/capture/DataCaptureMode;)V";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The mode must be a Java.Lang.Object for the cast; null becomes IntPtr.Zero.
			__args [0] = new JniArgumentValue ((object) mode == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.capture']/class[@name='DataCaptureContext']/method[@name='applySettings' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.capture.DataCaptureContextSettings']]"
		[global::Android.Runtime.Register ("applySettings", "(Lcom/evsanix/datacapture/core/capture/DataCaptureContextSettings;)V", "")]
		public unsafe void ApplySettings (global::Evsanix.DataCapture.Core.Capture.DataCaptureContextSettings settings)
		{
			// Pushes a settings object to the Java context.
			const string __id = "applySettings.(Lcom/evsanix/datacapture/core/capture/DataCaptureContextSettings;)V";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// settings is declared as a class type, so it is compared to null directly; the
			// interface parameters elsewhere are first cast to object.
			__args [0] = new JniArgumentValue (settings == null ? IntPtr.Zero : ((global::Java.Lang.Object) settings).Handle);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.capture']/class[@name='DataCaptureContext']/method[@name='builder' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("builder", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/capture/DataCaptureContextBuilder;", "")]
		internal static unsafe global::Evsanix.DataCapture.Core.Capture.DataCaptureContextBuilder BuilderInternal (string licenseKey)
		{
			// Static counterpart of Companion.Builder. The public Builder calls it after its own
			// argument check.
			const string __id = "builder.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/capture/DataCaptureContextBuilder;";
			IntPtr native_licenseKey = JNIEnv.NewString (licenseKey);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_licenseKey);
				// Static call on the Java class with no instance; the result local reference goes
				// to the wrapper.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Capture.DataCaptureContextBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_licenseKey);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.capture']/class[@name='DataCaptureContext']/method[@name='forLicenseKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("forLicenseKey", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/capture/DataCaptureContext;", "")]
		internal static unsafe global::Evsanix.DataCapture.Core.Capture.DataCaptureContext ForLicenseKeyInternal (string licenseKey)
		{
			// Static forLicenseKey. The public ForLicenseKey goes through Builder and Build and
			// does not call this method.
			const string __id = "forLicenseKey.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/capture/DataCaptureContext;";
			IntPtr native_licenseKey = JNIEnv.NewString (licenseKey);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_licenseKey);
				// Wraps the returned context; the license key string is freed in the finally below
				// whatever the call does.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Capture.DataCaptureContext> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_licenseKey);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.capture']/class[@name='DataCaptureContext']/method[@name='forLicenseKey' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("forLicenseKey", "(Ljava/lang/String;Ljava/lang/String;)Lcom/evsanix/datacapture/core/capture/DataCaptureContext;", "")]
		[global::System.Obsolete (@"deprecated")]
		internal static unsafe global::Evsanix.DataCapture.Core.Capture.DataCaptureContext ForLicenseKeyInternal (string licenseKey, string deviceName)
		{
			// Two-string static variant, marked Obsolete like its Companion twin.
			const string __id = "forLicenseKey.(Ljava/lang/String;Ljava/lang/String;)Lcom/evsanix/datacapture/core/capture/DataCaptureContext;";
			IntPtr native_licenseKey = JNIEnv.NewString (licenseKey);
			IntPtr native_deviceName = JNIEnv.NewString (deviceName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_licenseKey);
				__args [1] = new JniArgumentValue (native_deviceName);
				// Two arguments in signature order; the device name string is deleted alongside
				// the key in finally.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Capture.DataCaptureContext> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_licenseKey);
				JNIEnv.DeleteLocalRef (native_deviceName);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.capture']/class[@name='DataCaptureContext']/method[@name='release' and count(parameter)=0]"
		[global::Android.Runtime.Register ("release", "()V", "")]
		public unsafe void Release ()
		{
			// Calls release on the Java context. It takes no arguments and returns nothing.
			const string __id = "release.()V";

			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.capture']/class[@name='DataCaptureContext']/method[@name='removeAllModes' and count(parameter)=0]"
		[global::Android.Runtime.Register ("removeAllModes", "()V", "")]
		public unsafe void RemoveAllModes ()
		{
			// Asks Java to drop every mode at once, as a single call rather than one RemoveMode
			// per mode.
			const string __id = "removeAllModes.()V";

			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.capture']/class[@name='DataCaptureContext']/method[@name='removeFrameListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.capture.DataCaptureContextFrameListener']]"
		[global::Android.Runtime.Register ("removeFrameListener", "(Lcom/evsanix/datacapture/core/capture/DataCaptureContextFrameListener;)V", "")]
		public unsafe void RemoveFrameListener (global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListener listener)
		{
			// Unregisters a frame listener. The event remove accessors call it once the shared
			// implementor has no handlers left.
			const string __id = "removeFrameListener.(Lcom/evsanix/datacapture/core/capture/DataCaptureContextFrameListener;)V";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Null maps to IntPtr.Zero as in AddFrameListener. Removal sends the handle of the
			// wrapper it is given, so pass the one that was added.
			__args [0] = new JniArgumentValue ((object) listener == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.capture']/class[@name='DataCaptureContext']/method[@name='removeListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.capture.DataCaptureContextListener']]"
		[global::Android.Runtime.Register ("removeListener", "(Lcom/evsanix/datacapture/core/capture/DataCaptureContextListener;)V", "")]
		public unsafe void RemoveListener (global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextListener listener)
		{
			// Counterpart of AddListener, taking the same listener type and argument mapping.
			const string __id = "removeListener.(Lcom/evsanix/datacapture/core/capture/DataCaptureContextListener;)V";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((object) listener == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.capture']/class[@name='DataCaptureContext']/method[@name='removeMode' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.capture.DataCaptureMode']]"
		[global::Android.Runtime.Register ("removeMode", "(Lcom/evsanix/datacapture/core/capture/DataCaptureMode;)V", "")]
		public unsafe void RemoveMode (global::Evsanix.DataCapture.Core.Capture.IDataCaptureMode mode)
		{
			// Counterpart of AddMode. The mode's handle is passed so Java can identify which mode
			// to drop.
			const string __id = "removeMode.(Lcom/evsanix/datacapture/core/capture/DataCaptureMode;)V";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((object) mode == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.capture']/class[@name='DataCaptureContext']/method[@name='setFrameSource' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.FrameSource']]"
		[global::Android.Runtime.Register ("setFrameSource", "(Lcom/evsanix/datacapture/core/source/FrameSource;)V", "")]
		internal unsafe void SetFrameSourceInternal (global::Evsanix.DataCapture.Core.Source.IFrameSource frameSource)
		{
			// Sets the frame source without a completion callback.
			const string __id = "setFrameSource.(Lcom/evsanix/datacapture/core/source/FrameSource;)V";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null frame source is sent as Java null.
			__args [0] = new JniArgumentValue ((object) frameSource == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) frameSource).Handle);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.capture']/class[@name='DataCaptureContext']/method[@name='setFrameSource' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.source.FrameSource'] and parameter[2][@type='java.lang.Runnable']]"
		[global::Android.Runtime.Register ("setFrameSource", "(Lcom/evsanix/datacapture/core/source/FrameSource;Ljava/lang/Runnable;)V", "")]
		internal unsafe void SetFrameSourceInternal (global::Evsanix.DataCapture.Core.Source.IFrameSource frameSource, global::Java.Lang.IRunnable whenDone)
		{
			// Overload that also passes a Runnable. SetFrameSourceAsync supplies one that
			// completes its task.
			const string __id = "setFrameSource.(Lcom/evsanix/datacapture/core/source/FrameSource;Ljava/lang/Runnable;)V";

			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((object) frameSource == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) frameSource).Handle);
			// whenDone follows the same null and cast rules as the frame source. It must be a
			// Java.Lang.Object so Java receives a real Runnable handle.
			__args [1] = new JniArgumentValue ((object) whenDone == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) whenDone).Handle);
			// Both handles go in one non-virtual call, frame source first and callback second, to
			// match the descriptor.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}
		// event FrameProcessingFinished

		public event global::System.EventHandler<Evsanix.DataCapture.Core.Capture.FrameProcessingFinishedEventArgs> FrameProcessingFinished {
			add {
				// EventHelper reads the implementor held in weak_implementor_AddFrameListener. If
				// none is alive, it builds one with the factory, registers it via AddFrameListener
				// and stores it, then attaches this handler to it.
				global::Java.Interop.EventHelper.AddEventHandler<global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListener, global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListenerImplementor> (
					ref weak_implementor_AddFrameListener,
					__CreateIDataCaptureContextFrameListenerImplementor,
					AddFrameListener,
					__h => __h.OnFrameProcessingFinishedHandler += value
				);
			}
			remove {
				// Detaches the handler. Only when __IsEmpty reports that none of the four events
				// has a handler left is the implementor unregistered through RemoveFrameListener.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListener, global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListenerImplementor> (
					ref weak_implementor_AddFrameListener,
					global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListenerImplementor.__IsEmpty,
					__v => RemoveFrameListener (__v),
					__h => __h.OnFrameProcessingFinishedHandler -= value
				);
			}
		}

		// event FrameProcessingStarted

		public event global::System.EventHandler<Evsanix.DataCapture.Core.Capture.FrameProcessingStartedEventArgs> FrameProcessingStarted {
			add {
				// Shares the implementor with the other frame events. Subscribing to Started after
				// Finished therefore adds no second Java listener and only sets
				// OnFrameProcessingStartedHandler.
				global::Java.Interop.EventHelper.AddEventHandler<global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListener, global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListenerImplementor> (
					ref weak_implementor_AddFrameListener,
					__CreateIDataCaptureContextFrameListenerImplementor,
					AddFrameListener,
					__h => __h.OnFrameProcessingStartedHandler += value
				);
			}
			remove {
				// Example: with Started and Finished both subscribed, removing Started leaves
				// Finished on the implementor, so it stays registered. Removing Finished next
				// empties it and unregisters it.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListener, global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListenerImplementor> (
					ref weak_implementor_AddFrameListener,
					global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListenerImplementor.__IsEmpty,
					__v => RemoveFrameListener (__v),
					__h => __h.OnFrameProcessingStartedHandler -= value
				);
			}
		}

		// event FrameObservationStarted

		public event global::System.EventHandler<Evsanix.DataCapture.Core.Capture.FrameObservationStartedEventArgs> FrameObservationStarted {
			add {
				// This event is backed by the implementor's OnObservationStartedHandler, whose
				// name has no Frame prefix.
				global::Java.Interop.EventHelper.AddEventHandler<global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListener, global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListenerImplementor> (
					ref weak_implementor_AddFrameListener,
					__CreateIDataCaptureContextFrameListenerImplementor,
					AddFrameListener,
					__h => __h.OnObservationStartedHandler += value
				);
			}
			remove {
				// Detaching from OnObservationStartedHandler unregisters the shared listener only
				// if every other frame event is also empty.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListener, global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListenerImplementor> (
					ref weak_implementor_AddFrameListener,
					global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListenerImplementor.__IsEmpty,
					__v => RemoveFrameListener (__v),
					__h => __h.OnObservationStartedHandler -= value
				);
			}
		}

		// event FrameObservationStopped

		public event global::System.EventHandler<Evsanix.DataCapture.Core.Capture.FrameObservationStoppedEventArgs> FrameObservationStopped {
			add {
				// Backed by OnObservationStoppedHandler on the same shared implementor.
				global::Java.Interop.EventHelper.AddEventHandler<global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListener, global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListenerImplementor> (
					ref weak_implementor_AddFrameListener,
					__CreateIDataCaptureContextFrameListenerImplementor,
					AddFrameListener,
					__h => __h.OnObservationStoppedHandler += value
				);
			}
			remove {
				// The same emptiness check as the other remove accessors applies before
				// RemoveFrameListener runs.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListener, global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListenerImplementor> (
					ref weak_implementor_AddFrameListener,
					global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListenerImplementor.__IsEmpty,
					__v => RemoveFrameListener (__v),
					__h => __h.OnObservationStoppedHandler -= value
				);
			}
		}

		/// <summary>
		/// One weak reference shared by all four frame events. It is the only way the accessors
		/// find the already registered implementor, so it must not be split per event.
		/// </summary>
		System.WeakReference weak_implementor_AddFrameListener;

		/// <summary>
		/// Factory the add accessors use when no live implementor exists. It builds the implementor
		/// around this context.
		/// </summary>
		global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListenerImplementor __CreateIDataCaptureContextFrameListenerImplementor ()
		{
			return new global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextFrameListenerImplementor (this);
		}

		/// <summary>
		/// Builds a context-listener implementor around this context, in the same way as the
		/// frame-listener factory.
		/// </summary>
		global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextListenerImplementor __CreateIDataCaptureContextListenerImplementor ()
		{
			return new global::Evsanix.DataCapture.Core.Capture.IDataCaptureContextListenerImplementor (this);
		}
	}
}
