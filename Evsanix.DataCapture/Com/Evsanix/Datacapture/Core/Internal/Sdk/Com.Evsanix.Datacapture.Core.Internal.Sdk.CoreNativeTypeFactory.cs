/*
 * Exposes a single Java-side converter object to C# and forwards each Convert overload to the Java
 * method named convert that has the matching JNI signature. Every overload follows the same path:
 * it turns the argument into a JNI value, calls the Java method nonvirtually through the shared
 * static _members table, and then either wraps the returned local reference as a managed object or
 * returns the int directly. The overloads map public types to their Native counterparts and back,
 * and also map int to NativeColor and string to NativeJsonValue. Callers reach the object only
 * through Instance, because the constructor is internal.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk {
	/// <summary>
	/// DoNotGenerateAcw=true means no Java wrapper class is generated for this type. It binds to
	/// the existing Java class named here, so that name must match the Java class exactly.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/CoreNativeTypeFactory", DoNotGenerateAcw=true)]
	public sealed class CoreNativeTypeFactory : global::Java.Lang.Object {
		/// <summary>
		/// Shared lookup table for the Java class, its static fields and its instance methods,
		/// keyed by name and JNI signature. Every member below resolves through it. As a static
		/// readonly field, it is built once, when the type is first initialized.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/CoreNativeTypeFactory", typeof (CoreNativeTypeFactory));

		/// <summary>
		/// Reads the Java static field on every access instead of caching a managed reference, so
		/// each get crosses JNI. Callers that convert often can keep the returned object.
		/// </summary>
		public static global::Com.Evsanix.Datacapture.Core.Internal.Sdk.CoreNativeTypeFactory Instance {
			[global::Android.Runtime.Register ("INSTANCE")]
			get {
				// The lookup key joins the field name and its JNI type descriptor with a dot.
				// TransferLocalRef hands the local reference from the field read to the wrapper,
				// which then takes charge of releasing it.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.CoreNativeTypeFactory> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/evsanix/datacapture/core/internal/sdk/CoreNativeTypeFactory;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// Raw JNI class handle taken from the shared table. The new modifier hides the inherited
		/// static member of the same name, so code in this type gets this class's handle.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		/// <summary>
		/// Returning the shared table lets the base-class plumbing resolve members against this
		/// Java class instead of java.lang.Object.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		/// <summary>
		/// This and ThresholdType identify this binding's Java class and managed type to
		/// Java.Lang.Object. Both come from the same _members table, so they stay consistent with
		/// the class name registered above.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
		/// <summary>
		/// Runtime entry point for wrapping an existing Java object; transfer states whether the
		/// wrapper takes over the incoming reference. Because it is internal, code outside the
		/// assembly obtains the object through Instance.
		/// </summary>
		internal CoreNativeTypeFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk']/class[@name='CoreNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.area.LocationSelection']]"
		[Register ("convert", "(Lcom/evsanix/datacapture/core/area/LocationSelection;)Lcom/evsanix/datacapture/core/internal/sdk/area/NativeLocationSelection;", "")]
		public unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Area.NativeLocationSelection Convert (global::Evsanix.DataCapture.Core.Area.ILocationSelection source)
		{
			// The key is the Java method name plus its full JNI signature. Every overload calls a
			// Java method named convert, so only this signature string selects the right one, and
			// it must match the Java declaration character for character.
			const string __id = "convert.(Lcom/evsanix/datacapture/core/area/LocationSelection;)Lcom/evsanix/datacapture/core/internal/sdk/area/NativeLocationSelection;";
			// The finally block is empty here because this method creates no local reference of
			// its own. The string overload at the end is the one that uses finally for cleanup.
			try {
				// One-slot argument buffer on the stack, so a call allocates nothing on the heap.
				// The pointer is valid only until this method returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null source becomes IntPtr.Zero, the JNI null. The parameter is an interface,
				// so it is cast to Java.Lang.Object to reach Handle; an implementation that does
				// not derive from Java.Lang.Object makes this cast throw InvalidCastException.
				__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
				// Nonvirtual invocation calls this class's own convert directly. The returned
				// local reference is passed with TransferLocalRef, so the wrapper that GetObject
				// builds takes over releasing it.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Area.NativeLocationSelection> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk']/class[@name='CoreNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.ContextStatus']]"
		[Register ("convert", "(Lcom/evsanix/datacapture/core/common/ContextStatus;)Lcom/evsanix/datacapture/core/internal/sdk/common/NativeContextStatus;", "")]
		public unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.NativeContextStatus Convert (global::Evsanix.DataCapture.Core.Common.ContextStatus source)
		{
			// Same pattern as the overload above, with the signature selecting the
			// public-to-native direction for ContextStatus. The native-to-public direction has its
			// own overload further down, with the opposite signature.
			const string __id = "convert.(Lcom/evsanix/datacapture/core/common/ContextStatus;)Lcom/evsanix/datacapture/core/internal/sdk/common/NativeContextStatus;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The argument is cast to Java.Lang.Object before Handle is read, so a source that
				// does not derive from it throws here instead of reaching Java.
				__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.NativeContextStatus> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk']/class[@name='CoreNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeCameraSettings']]"
		[Register ("convert", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraSettings;)Lcom/evsanix/datacapture/core/source/CameraSettings;", "")]
		public unsafe global::Evsanix.DataCapture.Core.Source.CameraSettings Convert (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraSettings source)
		{
			// Converts NativeCameraSettings to the public CameraSettings. The CameraSettings
			// overload below handles the opposite direction.
			const string __id = "convert.(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraSettings;)Lcom/evsanix/datacapture/core/source/CameraSettings;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.CameraSettings> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk']/class[@name='CoreNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.capture.NativeDataCaptureContext']]"
		[Register ("convert", "(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;)Lcom/evsanix/datacapture/core/capture/DataCaptureContext;", "")]
		public unsafe global::Evsanix.DataCapture.Core.Capture.DataCaptureContext Convert (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContext source)
		{
			// Converts the internal context to the public DataCaptureContext. No public-to-native
			// overload for the context appears in this class.
			const string __id = "convert.(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;)Lcom/evsanix/datacapture/core/capture/DataCaptureContext;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Capture.DataCaptureContext> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk']/class[@name='CoreNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.common.graphics.NativeColor']]"
		[Register ("convert", "(Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;)I", "")]
		public unsafe int Convert (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor source)
		{
			// The signature ends in I, so the Java method returns a primitive int instead of an
			// object.
			const string __id = "convert.(Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
				// The int comes back by value, so there is no reference to wrap or release, unlike
				// the object-returning overloads.
				var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk']/class[@name='CoreNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.common.NativeContextStatus']]"
		[Register ("convert", "(Lcom/evsanix/datacapture/core/internal/sdk/common/NativeContextStatus;)Lcom/evsanix/datacapture/core/common/ContextStatus;", "")]
		public unsafe global::Evsanix.DataCapture.Core.Common.ContextStatus Convert (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.NativeContextStatus source)
		{
			// Reverse of the earlier ContextStatus overload: a native status goes in and a public
			// ContextStatus comes out.
			const string __id = "convert.(Lcom/evsanix/datacapture/core/internal/sdk/common/NativeContextStatus;)Lcom/evsanix/datacapture/core/common/ContextStatus;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The parameter type already exposes Handle, so no cast is needed here; null still
				// maps to IntPtr.Zero.
				__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : source.Handle);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.ContextStatus> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk']/class[@name='CoreNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.data.NativeFrameData']]"
		[Register ("convert", "(Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;)Lcom/evsanix/datacapture/core/data/FrameData;", "")]
		public unsafe global::Evsanix.DataCapture.Core.Data.IFrameData Convert (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData source)
		{
			// The Java method returns the class FrameData, while the managed method returns the
			// interface IFrameData.
			const string __id = "convert.(Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;)Lcom/evsanix/datacapture/core/data/FrameData;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
				// GetObject is asked for IFrameData, so callers should rely only on that
				// interface's members and not on a concrete wrapper type.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Data.IFrameData> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk']/class[@name='CoreNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.json.NativeJsonValue']]"
		[Register ("convert", "(Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/core/json/JsonValue;", "")]
		public unsafe global::Evsanix.DataCapture.Core.Json.JsonValue Convert (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue source)
		{
			// Converts NativeJsonValue to JsonValue. The string overload at the end produces a
			// NativeJsonValue, so calling that overload and then this one turns a JSON string into
			// the public JsonValue.
			const string __id = "convert.(Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/core/json/JsonValue;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// No cast is needed because the parameter type exposes Handle directly.
				__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : source.Handle);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Json.JsonValue> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk']/class[@name='CoreNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.ui.style.NativeBrush']]"
		[Register ("convert", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;)Lcom/evsanix/datacapture/core/ui/style/Brush;", "")]
		public unsafe global::Evsanix.DataCapture.Core.UI.Style.Brush Convert (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush source)
		{
			// Converts NativeBrush to the public Brush. The Brush overload below handles the
			// opposite direction.
			const string __id = "convert.(Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;)Lcom/evsanix/datacapture/core/ui/style/Brush;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : source.Handle);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Style.Brush> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk']/class[@name='CoreNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.Camera']]"
		[Register ("convert", "(Lcom/evsanix/datacapture/core/source/Camera;)Lcom/evsanix/datacapture/core/internal/module/source/NativeAbstractCamera;", "")]
		public unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeAbstractCamera Convert (global::Evsanix.DataCapture.Core.Source.Camera camera)
		{
			// This overload names its parameter camera instead of source and returns
			// NativeAbstractCamera. No reverse overload for cameras appears in this class.
			const string __id = "convert.(Lcom/evsanix/datacapture/core/source/Camera;)Lcom/evsanix/datacapture/core/internal/module/source/NativeAbstractCamera;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Camera is cast to Java.Lang.Object to reach Handle, in the same way as the other
				// public-type parameters.
				__args [0] = new JniArgumentValue ((camera == null) ? IntPtr.Zero : ((global::Java.Lang.Object) camera).Handle);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeAbstractCamera> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk']/class[@name='CoreNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.CameraSettings']]"
		[Register ("convert", "(Lcom/evsanix/datacapture/core/source/CameraSettings;)Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraSettings;", "")]
		public unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraSettings Convert (global::Evsanix.DataCapture.Core.Source.CameraSettings source)
		{
			// Converts the public CameraSettings to NativeCameraSettings, the reverse of the
			// earlier NativeCameraSettings overload.
			const string __id = "convert.(Lcom/evsanix/datacapture/core/source/CameraSettings;)Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraSettings;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraSettings> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk']/class[@name='CoreNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.style.Brush']]"
		[Register ("convert", "(Lcom/evsanix/datacapture/core/ui/style/Brush;)Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "")]
		public unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush Convert (global::Evsanix.DataCapture.Core.UI.Style.Brush source)
		{
			// Converts the public Brush to NativeBrush, paired with the NativeBrush overload
			// above.
			const string __id = "convert.(Lcom/evsanix/datacapture/core/ui/style/Brush;)Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk']/class[@name='CoreNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("convert", "(I)Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;", "")]
		public unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor Convert (int source)
		{
			// Takes a plain int and returns a NativeColor. It is paired with the overload that
			// converts a NativeColor to an int.
			const string __id = "convert.(I)Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The int goes straight into the argument slot as a JNI int, so there is no handle
				// to build and none to release.
				__args [0] = new JniArgumentValue (source);
				// From here on the wrapper owns the returned NativeColor reference, as with the
				// other object results.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk']/class[@name='CoreNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("convert", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;", "")]
		public unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue Convert (string source)
		{
			// NewString makes a Java string local reference from the managed string. It runs
			// before the try, so if creation itself throws, finally has nothing to delete.
			IntPtr native_source = JNIEnv.NewString (source);
			const string __id = "convert.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_source);
				// Result handling matches the other object overloads; only the argument needs
				// extra cleanup.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deleting the string's local reference in finally releases it even when the Java
				// call throws. Without this step, every call would leave one more entry in the JNI
				// local reference table, which has a limited size.
				JNIEnv.DeleteLocalRef (native_source);
			}
		}

	}
}
#pragma warning restore 1591
