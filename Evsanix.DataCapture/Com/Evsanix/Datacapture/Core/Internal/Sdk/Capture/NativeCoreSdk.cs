/*
 * Provides C# peer classes for four Java types of one package, so that managed code can call into
 * Java objects over JNI. NativeDataCaptureContextInvoker wraps an existing Java context object and
 * forwards every property and method to it. ResourceLoader can create its own Java object and
 * fetch byte arrays from it. NativeSdcSpecificContextError and NativeFeatureAvailability expose
 * Java enum constants, plus valueOf and values. Every type shares one static _members descriptor,
 * and all JNI lookups for that type are resolved through it using "javaName.descriptor" key
 * strings.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContext']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext", DoNotGenerateAcw=true)]
	internal class NativeDataCaptureContextInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContext {

		/// <summary>
		/// Class descriptor tying the Java class name to this invoker type; each member below
		/// passes a "name.descriptor" key to it, and that key must match the Java method exactly or
		/// the lookup fails with a Java error when the member is called.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext", typeof (NativeDataCaptureContextInvoker));

		/// <summary>
		/// Returns the invoker's own descriptor so that calls made through base-class code resolve
		/// against this Java class and not another one.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the invoker as the managed peer type, which the runtime compares with the
		/// instance's actual type when it chooses how to dispatch calls.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Only wraps a Java object that already exists; transfer states whether this peer takes
		/// over the JNI reference behind handle. No Java object is created here.
		/// </summary>
		public NativeDataCaptureContextInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public unsafe override global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeFrameOfReference FrameOfReference {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContext']/method[@name='getFrameOfReference' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getFrameOfReference", "()Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeFrameOfReference;", "GetGetFrameOfReferenceHandler")]
			get {
				// Calls getFrameOfReference with no arguments through virtual dispatch, so the
				// Java object's own override runs. TransferLocalRef hands the returned local
				// reference to the new peer, which keeps it from leaking; a null Java result
				// yields null.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeFrameOfReference> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getFrameOfReference.()Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeFrameOfReference;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe override global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource FrameSource {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContext']/method[@name='getFrameSource' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getFrameSource", "()Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;", "GetGetFrameSourceHandler")]
			get {
				// Same pattern as FrameOfReference. Nothing is cached on the managed side, so each
				// read of the property makes a new JNI call.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getFrameSource.()Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe override global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeLicenseInfo LicenseInfo {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContext']/method[@name='getLicenseInfo' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getLicenseInfo", "()Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeLicenseInfo;", "GetGetLicenseInfoHandler")]
			get {
				// Asks the Java context for its license info on every read; a null Java result
				// becomes null.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeLicenseInfo> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getLicenseInfo.()Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeLicenseInfo;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe override global::Com.Evsanix.Datacapture.Core.Internal.Module.Capture.NativeRecognitionContextSettings Settings {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContext']/method[@name='getSettings' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getSettings", "()Lcom/evsanix/datacapture/core/internal/module/capture/NativeRecognitionContextSettings;", "GetGetSettingsHandler")]
			get {
				// The settings object returned here has a different type from the
				// NativeDataCaptureContextSettings that ApplySettings accepts; the two are not
				// interchangeable.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Capture.NativeRecognitionContextSettings> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getSettings.()Lcom/evsanix/datacapture/core/internal/module/capture/NativeRecognitionContextSettings;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContext']/method[@name='addFrameListenerAsync' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.capture.NativeDataCaptureContextFrameListener']]"
		[global::Android.Runtime.Register ("addFrameListenerAsync", "(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContextFrameListener;)V", "GetAddFrameListenerAsync_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContextFrameListener_Handler")]
		public unsafe override void AddFrameListenerAsync (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContextFrameListener p0)
		{
			// The argument buffer lives on the stack and is only valid for the single call below,
			// so it is not kept anywhere.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null listener is sent as a null Java reference instead of throwing here; how the
			// Java side reacts to null is decided there. The listener's handle is passed as is,
			// and ownership is not transferred.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			// Returns as soon as the Java method returns; any asynchronous work the name suggests
			// happens on the Java side after this returns.
			_members.InstanceMethods.InvokeAbstractVoidMethod ("addFrameListenerAsync.(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContextFrameListener;)V", this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContext']/method[@name='addListenerAsync' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.capture.NativeDataCaptureContextListener'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("addListenerAsync", "(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContextListener;I)V", "GetAddListenerAsync_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContextListener_IHandler")]
		public unsafe override void AddListenerAsync (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContextListener p0, int p1)
		{
			// Two slots are needed because the descriptor "(L...;I)V" takes an object and then an
			// int, and the slot order must follow it.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			// The int is passed by value as a JNI int; the meaning of p1 is decided by the Java
			// method.
			__args [1] = new JniArgumentValue (p1);
			// Arguments are matched to the descriptor by position only, so swapping the two slots
			// would pass wrong data without any type error.
			_members.InstanceMethods.InvokeAbstractVoidMethod ("addListenerAsync.(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContextListener;I)V", this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContext']/method[@name='addModeAsyncWrapped' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.capture.NativeDataCaptureMode']]"
		[global::Android.Runtime.Register ("addModeAsyncWrapped", "(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureMode;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;", "GetAddModeAsyncWrapped_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureMode_Handler")]
		public unsafe override global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture AddModeAsyncWrapped (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureMode p0)
		{
			// One slot for the mode handle, or for a null reference when p0 is null.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			// Returns the future object from Java right away; this code never waits for it to
			// complete. A null Java return gives null.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture> (_members.InstanceMethods.InvokeAbstractObjectMethod ("addModeAsyncWrapped.(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureMode;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContext']/method[@name='applySettings' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.capture.NativeDataCaptureContextSettings']]"
		[global::Android.Runtime.Register ("applySettings", "(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContextSettings;)V", "GetApplySettings_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContextSettings_Handler")]
		public unsafe override void ApplySettings (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContextSettings p0)
		{
			// The settings argument is passed by handle, so the Java object receives the same
			// settings instance that the caller holds.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			// A void call; any failure on the Java side surfaces as a Java exception thrown back
			// into the caller.
			_members.InstanceMethods.InvokeAbstractVoidMethod ("applySettings.(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContextSettings;)V", this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContext']/method[@name='disposeAsync' and count(parameter)=0]"
		[global::Android.Runtime.Register ("disposeAsync", "()V", "GetDisposeAsyncHandler")]
		public unsafe override void DisposeAsync ()
		{
			// No arguments, so null is passed in place of an argument buffer.
			_members.InstanceMethods.InvokeAbstractVoidMethod ("disposeAsync.()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContext']/method[@name='getFeatureAvailability' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.capture.NativeLicensedFeature']]"
		[global::Android.Runtime.Register ("getFeatureAvailability", "(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeLicensedFeature;)Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeFeatureAvailability;", "GetGetFeatureAvailability_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeLicensedFeature_Handler")]
		public unsafe override global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeFeatureAvailability GetFeatureAvailability (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeLicensedFeature p0)
		{
			// Single-slot buffer for the licensed-feature argument.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// p0 is cast to Java.Lang.Object so that Handle is read through that base class; null
			// still maps to IntPtr.Zero.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// The result is wrapped as a NativeFeatureAvailability enum peer, which is declared at
			// the end of this file and has the constants Supported, Unknown and Unsupported.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeFeatureAvailability> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getFeatureAvailability.(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeLicensedFeature;)Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeFeatureAvailability;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContext']/method[@name='removeAllModesAsyncWrapped' and count(parameter)=0]"
		[global::Android.Runtime.Register ("removeAllModesAsyncWrapped", "()Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;", "GetRemoveAllModesAsyncWrappedHandler")]
		public unsafe override global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture RemoveAllModesAsyncWrapped ()
		{
			// No argument is needed; the returned future is passed back unawaited, in the same way
			// as in AddModeAsyncWrapped.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture> (_members.InstanceMethods.InvokeAbstractObjectMethod ("removeAllModesAsyncWrapped.()Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContext']/method[@name='removeFrameListenerAsync' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.capture.NativeDataCaptureContextFrameListener']]"
		[global::Android.Runtime.Register ("removeFrameListenerAsync", "(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContextFrameListener;)V", "GetRemoveFrameListenerAsync_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContextFrameListener_Handler")]
		public unsafe override void RemoveFrameListenerAsync (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContextFrameListener p0)
		{
			// Mirrors AddFrameListenerAsync: the frame listener handle, or a null reference, goes
			// into the only slot.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			// Java is given the same handle as at registration; whether a listener that was never
			// added is ignored is decided by the Java method.
			_members.InstanceMethods.InvokeAbstractVoidMethod ("removeFrameListenerAsync.(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContextFrameListener;)V", this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContext']/method[@name='removeListenerAsync' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.capture.NativeDataCaptureContextListener']]"
		[global::Android.Runtime.Register ("removeListenerAsync", "(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContextListener;)V", "GetRemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContextListener_Handler")]
		public unsafe override void RemoveListenerAsync (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContextListener p0)
		{
			// Same single-slot layout as AddListenerAsync, but without the int, because removal
			// takes only the listener.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			// The descriptor for removal has no int parameter, unlike addListenerAsync, so the key
			// strings of the two calls differ in more than the method name.
			_members.InstanceMethods.InvokeAbstractVoidMethod ("removeListenerAsync.(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContextListener;)V", this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContext']/method[@name='removeModeAsyncWrapped' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.capture.NativeDataCaptureMode']]"
		[global::Android.Runtime.Register ("removeModeAsyncWrapped", "(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureMode;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;", "GetRemoveModeAsyncWrapped_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureMode_Handler")]
		public unsafe override global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture RemoveModeAsyncWrapped (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureMode p0)
		{
			// The mode handle to remove, or a null reference.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			// Returns the Java future for removing the mode, wrapped as a peer; null if Java
			// returned null.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture> (_members.InstanceMethods.InvokeAbstractObjectMethod ("removeModeAsyncWrapped.(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureMode;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContext']/method[@name='setCurrentContextStatusCode' and count(parameter)=1 and parameter[1][@type='java.util.EnumSet']]"
		[global::Android.Runtime.Register ("setCurrentContextStatusCode", "(Ljava/util/EnumSet;)V", "GetSetCurrentContextStatusCode_Ljava_util_EnumSet_Handler")]
		public unsafe override void SetCurrentContextStatusCode (global::Java.Util.EnumSet p0)
		{
			// The caller must build the java.util.EnumSet itself; it is passed by handle and is
			// not converted from any managed collection.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Cast to Java.Lang.Object so that Handle is read through the base class, as in
			// GetFeatureAvailability.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// The set reaches Java as one object argument, matching the "(Ljava/util/EnumSet;)V"
			// descriptor.
			_members.InstanceMethods.InvokeAbstractVoidMethod ("setCurrentContextStatusCode.(Ljava/util/EnumSet;)V", this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContext']/method[@name='setFrameOfReferenceViewSizeAndOrientation' and count(parameter)=3 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.SizeWithUnit'] and parameter[2][@type='float'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("setFrameOfReferenceViewSizeAndOrientation", "(Lcom/evsanix/datacapture/core/common/geometry/SizeWithUnit;FI)V", "GetSetFrameOfReferenceViewSizeAndOrientation_Lcom_evsanix_datacapture_core_common_geometry_SizeWithUnit_FIHandler")]
		public unsafe override void SetFrameOfReferenceViewSizeAndOrientation (global::Evsanix.DataCapture.Core.Common.Geometry.SizeWithUnit p0, float p1, int p2)
		{
			// Three slots in descriptor order "(L...SizeWithUnit;FI)V": size object, then float,
			// then int.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			// Casting p0 to object forces a plain reference null check, which bypasses any ==
			// operator that SizeWithUnit might define.
			__args [0] = new JniArgumentValue (((object) p0 == null) ? IntPtr.Zero : p0.Handle);
			// Passed as a JNI float, matching F in the descriptor; passing a double here would not
			// match.
			__args [1] = new JniArgumentValue (p1);
			// Passed as a JNI int, matching I; the meaning of this int is decided by the Java
			// method.
			__args [2] = new JniArgumentValue (p2);
			_members.InstanceMethods.InvokeAbstractVoidMethod ("setFrameOfReferenceViewSizeAndOrientation.(Lcom/evsanix/datacapture/core/common/geometry/SizeWithUnit;FI)V", this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeDataCaptureContext']/method[@name='setFrameSourceAsyncWrapped' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeFrameSource']]"
		[global::Android.Runtime.Register ("setFrameSourceAsyncWrapped", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;", "GetSetFrameSourceAsyncWrapped_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Handler")]
		public unsafe override global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture SetFrameSourceAsyncWrapped (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource p0)
		{
			// The frame source handle, or a null reference, is the only argument.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			// The Java method gets a frame source and returns a future, which is wrapped and
			// returned without waiting for it.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture> (_members.InstanceMethods.InvokeAbstractObjectMethod ("setFrameSourceAsyncWrapped.(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

	}

	/// <summary>
	/// A concrete, sealed peer, unlike the invoker above, so it can create its own Java object
	/// through its public constructor.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/capture/ResourceLoader", DoNotGenerateAcw=true)]
	public sealed class ResourceLoader : global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeResourceLoader {

		/// <summary>
		/// new hides the base class's descriptor, so that lookups from this class resolve against
		/// the ResourceLoader Java class and not NativeResourceLoader.
		/// </summary>
		internal static readonly new JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/capture/ResourceLoader", typeof (ResourceLoader));

		/// <summary>
		/// The JNI handle of the ResourceLoader Java class, taken from the descriptor each time it
		/// is read.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns this class's own descriptor so that shared base code resolves members on
		/// ResourceLoader.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The Java class handle that the runtime uses, together with ThresholdType, when it
		/// decides on call dispatch for this peer.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type that pairs with ThresholdClass; both come from the same descriptor.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java ResourceLoader reference without creating a new Java object.
		/// </summary>
		internal ResourceLoader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='ResourceLoader']/constructor[@name='ResourceLoader' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ResourceLoader () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle at this point means the Java object already exists and this
			// constructor is running as its managed peer, so creating a second Java object would
			// be wrong.
			if (Handle != IntPtr.Zero)
				return;

			// Allocates the Java object for the no-argument constructor "()V" using GetType(),
			// which is always ResourceLoader because the class is sealed.
			var __id = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The handle is bound before the Java constructor runs, so any call back into managed
			// code during construction finds this peer.
			SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor on the object allocated above; this must come after
			// SetHandle.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='ResourceLoader']/method[@name='load' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("load", "(Ljava/lang/String;)[B", "")]
		public unsafe override byte[] Load (string identifier)
		{
			// Converts the managed identifier into a Java string local reference; a null
			// identifier gives a null reference.
			IntPtr native_identifier = JNIEnv.NewString (identifier);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_identifier);
				// Non-virtual call straight to ResourceLoader's own load; because the class is
				// sealed, no subclass override is skipped.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("load.(Ljava/lang/String;)[B", this, __args);
				// Converts the returned Java byte[] into a managed byte[] and takes over the local
				// reference; a null Java array gives null.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Deleted in finally so that the string's local reference is released even when
				// the Java call throws, because JNI local references are limited per call frame.
				JNIEnv.DeleteLocalRef (native_identifier);
			}
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeSdcSpecificContextError']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/capture/NativeSdcSpecificContextError", DoNotGenerateAcw=true)]
	public sealed class NativeSdcSpecificContextError : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeSdcSpecificContextError']/field[@name='AUGMENTED_REALITY_DISABLED']"
		[Register ("AUGMENTED_REALITY_DISABLED")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeSdcSpecificContextError AugmentedRealityDisabled {
			// Each read fetches the static field from Java again; no managed copy of the constant
			// is kept.
			get {
				// The local reference from the static field read is handed to the returned peer.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeSdcSpecificContextError> (_members.StaticFields.GetObjectValue ("AUGMENTED_REALITY_DISABLED.Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeSdcSpecificContextError;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeSdcSpecificContextError']/field[@name='CONFLICTING_REQUIREMENTS']"
		[Register ("CONFLICTING_REQUIREMENTS")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeSdcSpecificContextError ConflictingRequirements {
			// Same static-field read as AugmentedRealityDisabled, with a different field key.
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeSdcSpecificContextError> (_members.StaticFields.GetObjectValue ("CONFLICTING_REQUIREMENTS.Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeSdcSpecificContextError;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeSdcSpecificContextError']/field[@name='DISPOSED_CONTEXT']"
		[Register ("DISPOSED_CONTEXT")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeSdcSpecificContextError DisposedContext {
			// The field key must keep the exact constant name and class descriptor, or the read
			// fails at run time.
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeSdcSpecificContextError> (_members.StaticFields.GetObjectValue ("DISPOSED_CONTEXT.Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeSdcSpecificContextError;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Descriptor for this enum's Java class; new hides the one inherited from Java.Lang.Enum,
		/// so that the static field and method lookups above and below resolve here.
		/// </summary>
		internal static readonly new JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/capture/NativeSdcSpecificContextError", typeof (NativeSdcSpecificContextError));

		/// <summary>
		/// Java class handle for this enum, read from the descriptor.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns this enum's descriptor for shared base-class code.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Class handle paired with ThresholdType for dispatch decisions.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports this enum as the managed peer type.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Only wraps existing Java constants; managed code cannot create new enum values.
		/// </summary>
		internal NativeSdcSpecificContextError (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeSdcSpecificContextError']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeSdcSpecificContextError;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeSdcSpecificContextError ValueOf (string name)
		{
			// Converts the name to a Java string; the name must match a Java constant exactly,
			// including case, such as "DISPOSED_CONTEXT" and not "DisposedContext".
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Static call to Java valueOf, which throws for an unknown name and also for a
				// null name; the exception surfaces in the managed caller.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeSdcSpecificContextError;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeSdcSpecificContextError> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases the name string's local reference whether or not valueOf threw.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeSdcSpecificContextError']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeSdcSpecificContextError;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeSdcSpecificContextError[] Values ()
		{
			// Calls Java values() and converts the returned Java array into a managed array of
			// peers; each call makes a new JNI round trip.
			return (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeSdcSpecificContextError[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeSdcSpecificContextError;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeSdcSpecificContextError));
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeFeatureAvailability']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/capture/NativeFeatureAvailability", DoNotGenerateAcw=true)]
	public sealed class NativeFeatureAvailability : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeFeatureAvailability']/field[@name='SUPPORTED']"
		[Register ("SUPPORTED")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeFeatureAvailability Supported {
			// Reads the static Java field for this constant on every access.
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeFeatureAvailability> (_members.StaticFields.GetObjectValue ("SUPPORTED.Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeFeatureAvailability;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeFeatureAvailability']/field[@name='UNKNOWN']"
		[Register ("UNKNOWN")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeFeatureAvailability Unknown {
			// Same pattern for this constant; on this enum only valueOf takes a string to look up.
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeFeatureAvailability> (_members.StaticFields.GetObjectValue ("UNKNOWN.Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeFeatureAvailability;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeFeatureAvailability']/field[@name='UNSUPPORTED']"
		[Register ("UNSUPPORTED")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeFeatureAvailability Unsupported {
			// Same pattern for this constant, using its own field key.
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeFeatureAvailability> (_members.StaticFields.GetObjectValue ("UNSUPPORTED.Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeFeatureAvailability;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Descriptor for the NativeFeatureAvailability Java class, hiding the inherited one so
		/// that lookups resolve on this enum.
		/// </summary>
		internal static readonly new JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/capture/NativeFeatureAvailability", typeof (NativeFeatureAvailability));

		/// <summary>
		/// Handle of this enum's Java class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns this enum's descriptor for use by base-class code.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Class handle used with ThresholdType when dispatch is chosen.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed peer type of this enum.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java constant; there is no public way to create new values.
		/// </summary>
		internal NativeFeatureAvailability (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeFeatureAvailability']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeFeatureAvailability;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeFeatureAvailability ValueOf (string name)
		{
			// The string must be an exact Java constant name, such as "SUPPORTED".
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Java valueOf throws for a name that matches no constant, and for null.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeFeatureAvailability;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeFeatureAvailability> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The name's local reference is freed in finally, so a throwing valueOf does not
				// leak it.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.capture']/class[@name='NativeFeatureAvailability']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeFeatureAvailability;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeFeatureAvailability[] Values ()
		{
			// Converts Java values() into a managed array; because each read of a static constant
			// property goes through JNI again, code that needs all constants can fetch them once
			// with this call instead.
			return (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeFeatureAvailability[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeFeatureAvailability;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeFeatureAvailability));
		}

	}
}

#pragma warning restore 1591
