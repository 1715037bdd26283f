/*
 * Wraps a Java object that implements the deserializer listener interface so managed code can call
 * it, and routes calls arriving from Java into a managed implementation of that interface.
 * Outbound, each public On* method resolves its Java method ID once, packs its three arguments
 * into JValues and calls the method on the wrapped handle. Inbound, each static n_ method turns
 * raw JNI handles into managed peers and forwards them to the interface method of the object
 * behind native__this. The Get…Handler methods build and cache delegates over those n_ methods.
 * The constructor validates the handle and keeps a global reference to the object's class; every
 * method-ID lookup depends on that reference, and Dispose releases it.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Evsanix.DataCapture.Core.Json;
using Evsanix.DataCapture.Core.Source;

namespace Com.Evsanix.Datacapture.Core.Source.Serialization;

/// <summary>
/// Binds this type to the Java interface name. DoNotGenerateAcw keeps a Java callable wrapper from
/// being produced for it, because it only wraps Java objects that already exist.
/// </summary>
[Register ("com/evsanix/datacapture/core/source/serialization/FrameSourceDeserializerListener", DoNotGenerateAcw=true)]
internal class IFrameSourceDeserializerListenerInvoker : global::Java.Lang.Object, global::Com.Evsanix.Datacapture.Core.Source.Serialization.IFrameSourceDeserializerListener {

	/// <summary>
	/// Peer member table keyed by the Java interface name. Its JniPeerType supplies java_class_ref
	/// for Validate, and its ManagedPeerType becomes ThresholdType. It is static and shared by
	/// every invoker instance.
	/// </summary>
	internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/source/serialization/FrameSourceDeserializerListener", typeof (IFrameSourceDeserializerListenerInvoker));

	/// <summary>
	/// Global reference to the wrapped object's concrete runtime class, not the interface. The
	/// constructor creates it, Dispose frees it, and all four method-ID lookups resolve against it.
	/// </summary>
	IntPtr class_ref;

	/// <summary>
	/// Resolves handle to its managed IFrameSourceDeserializerListener peer through
	/// Java.Lang.Object.GetObject. transfer is passed through unchanged, so the caller decides who
	/// owns the JNI reference.
	/// </summary>
	public static global::Com.Evsanix.Datacapture.Core.Source.Serialization.IFrameSourceDeserializerListener GetObject (IntPtr handle, JniHandleOwnership transfer)
	{
		return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Source.Serialization.IFrameSourceDeserializerListener> (handle, transfer);
	}

	/// <summary>
	/// Runs inside the base-constructor argument, so it executes before any peer exists. If the
	/// object is not an instance of the Java listener interface, it throws InvalidCastException
	/// naming the object's actual Java class. A matching handle is returned unchanged.
	/// </summary>
	static IntPtr Validate (IntPtr handle)
	{
		if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
			throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
					JNIEnv.GetClassNameFromInstance (handle), "com.evsanix.datacapture.core.source.serialization.FrameSourceDeserializerListener"));
		return handle;
	}

	/// <summary>
	/// The class reference is deleted at most once: setting class_ref to zero makes a repeated
	/// Dispose skip the delete. The base Dispose runs only after this cleanup, so the object handle
	/// is still available while the class reference is released.
	/// </summary>
	protected override void Dispose (bool disposing)
	{
		if (this.class_ref != IntPtr.Zero)
			JNIEnv.DeleteGlobalRef (this.class_ref);
		this.class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	/// <summary>
	/// GetObjectClass returns a local reference that is valid only for the current JNI frame. It is
	/// promoted to a global reference stored in class_ref so later calls can use it, and the local
	/// reference is deleted at once so local references do not accumulate.
	/// </summary>
	public IFrameSourceDeserializerListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
		this.class_ref = JNIEnv.NewGlobalRef (local_ref);
		JNIEnv.DeleteLocalRef (local_ref);
	}

	/// <summary>
	/// Static cache for the delegate over the camera-settings finished entry point. It is null
	/// until the handler method below first runs, and is shared by all instances.
	/// </summary>
	static Delegate cb_onCameraSettingsDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_;
#pragma warning disable 0169
	/// <summary>
	/// On first call, wraps the static n_ method in a delegate through
	/// JNINativeWrapper.CreateDelegate. The Action type mirrors the JNI shape: environment,
	/// receiver, then the three object arguments. Later calls return the cached instance.
	/// </summary>
	static Delegate GetOnCameraSettingsDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_Handler ()
	{
		if (cb_onCameraSettingsDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_ == null)
			cb_onCameraSettingsDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_OnCameraSettingsDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_);
		return cb_onCameraSettingsDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_;
	}

	/// <summary>
	/// Entry point for calls arriving from Java. native__this is resolved to its managed listener,
	/// and each argument handle is resolved to its managed peer with DoNotTransfer, so the JNI
	/// caller keeps ownership of every reference. The converted values are then passed to the
	/// interface method.
	/// </summary>
	static void n_OnCameraSettingsDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
	{
		global::Com.Evsanix.Datacapture.Core.Source.Serialization.IFrameSourceDeserializerListener __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Source.Serialization.IFrameSourceDeserializerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		global::Com.Evsanix.Datacapture.Core.Source.Serialization.FrameSourceDeserializer? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Source.Serialization.FrameSourceDeserializer> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		global::Evsanix.DataCapture.Core.Source.CameraSettings? p1 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.CameraSettings> (native_p1, JniHandleOwnership.DoNotTransfer)!;
		global::Evsanix.DataCapture.Core.Json.JsonValue? p2 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Json.JsonValue> (native_p2, JniHandleOwnership.DoNotTransfer)!;
		__this.OnCameraSettingsDeserializationFinished (p0, p1, p2);
	}
#pragma warning restore 0169

	/// <summary>
	/// Per-instance cache of the Java method ID. It stays IntPtr.Zero until the first outbound call
	/// and is looked up only once after that.
	/// </summary>
	IntPtr id_onCameraSettingsDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_;
	/// <summary>
	/// Calls the Java method on the wrapped object. The signature string must match the Java
	/// declaration exactly: three object parameters of the listed Java classes and a void return.
	/// Otherwise GetMethodID cannot resolve the method on class_ref.
	/// </summary>
	public unsafe void OnCameraSettingsDeserializationFinished (global::Com.Evsanix.Datacapture.Core.Source.Serialization.FrameSourceDeserializer? p0, global::Evsanix.DataCapture.Core.Source.CameraSettings? p1, global::Evsanix.DataCapture.Core.Json.JsonValue? p2)
	{
		if (id_onCameraSettingsDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_ == IntPtr.Zero)
			id_onCameraSettingsDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_ = JNIEnv.GetMethodID (class_ref, "onCameraSettingsDeserializationFinished", "(Lcom/evsanix/datacapture/core/source/serialization/FrameSourceDeserializer;Lcom/evsanix/datacapture/core/source/CameraSettings;Lcom/evsanix/datacapture/core/json/JsonValue;)V");
		// A three-slot argument block on the stack, with no heap allocation. The slot order p0,
		// p1, p2 must follow the parameter order in the signature above.
		JValue* __args = stackalloc JValue [3];
		__args [0] = new JValue (p0);
		__args [1] = new JValue (p1);
		__args [2] = new JValue (p2);
		// Invokes on this object's own Java handle. No value comes back to managed code.
		JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onCameraSettingsDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_, __args);
	}

	/// <summary>
	/// Delegate cache for the camera-settings started entry point, following the same lazy pattern
	/// as the finished one.
	/// </summary>
	static Delegate cb_onCameraSettingsDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_;
#pragma warning disable 0169
	/// <summary>
	/// Built once on first request. The delegate type must keep the five IntPtr parameters that the
	/// n_ method below takes.
	/// </summary>
	static Delegate GetOnCameraSettingsDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_Handler ()
	{
		if (cb_onCameraSettingsDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_ == null)
			cb_onCameraSettingsDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_OnCameraSettingsDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_);
		return cb_onCameraSettingsDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_;
	}

	/// <summary>
	/// Mirrors the finished entry point: same conversions and the same DoNotTransfer ownership,
	/// forwarding to OnCameraSettingsDeserializationStarted instead.
	/// </summary>
	static void n_OnCameraSettingsDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
	{
		global::Com.Evsanix.Datacapture.Core.Source.Serialization.IFrameSourceDeserializerListener __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Source.Serialization.IFrameSourceDeserializerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		global::Com.Evsanix.Datacapture.Core.Source.Serialization.FrameSourceDeserializer? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Source.Serialization.FrameSourceDeserializer> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		global::Evsanix.DataCapture.Core.Source.CameraSettings? p1 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.CameraSettings> (native_p1, JniHandleOwnership.DoNotTransfer)!;
		global::Evsanix.DataCapture.Core.Json.JsonValue? p2 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Json.JsonValue> (native_p2, JniHandleOwnership.DoNotTransfer)!;
		__this.OnCameraSettingsDeserializationStarted (p0, p1, p2);
	}
#pragma warning restore 0169

	/// <summary>
	/// Method-ID cache for the started call, kept separately from the finished one because the two
	/// Java method names differ.
	/// </summary>
	IntPtr id_onCameraSettingsDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_;
	/// <summary>
	/// Outbound call to onCameraSettingsDeserializationStarted. It uses the same signature shape
	/// and argument packing as the finished variant, but its own cached ID.
	/// </summary>
	public unsafe void OnCameraSettingsDeserializationStarted (global::Com.Evsanix.Datacapture.Core.Source.Serialization.FrameSourceDeserializer? p0, global::Evsanix.DataCapture.Core.Source.CameraSettings? p1, global::Evsanix.DataCapture.Core.Json.JsonValue? p2)
	{
		if (id_onCameraSettingsDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_ == IntPtr.Zero)
			id_onCameraSettingsDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_ = JNIEnv.GetMethodID (class_ref, "onCameraSettingsDeserializationStarted", "(Lcom/evsanix/datacapture/core/source/serialization/FrameSourceDeserializer;Lcom/evsanix/datacapture/core/source/CameraSettings;Lcom/evsanix/datacapture/core/json/JsonValue;)V");
		JValue* __args = stackalloc JValue [3];
		__args [0] = new JValue (p0);
		__args [1] = new JValue (p1);
		__args [2] = new JValue (p2);
		JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onCameraSettingsDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_CameraSettings_Lcom_evsanix_datacapture_core_json_JsonValue_, __args);
	}

	/// <summary>
	/// Delegate cache for the frame-source finished entry point.
	/// </summary>
	static Delegate cb_onFrameSourceDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_;
#pragma warning disable 0169
	/// <summary>
	/// Creates the wrapper over the frame-source finished n_ method the first time it is asked for,
	/// then reuses it.
	/// </summary>
	static Delegate GetOnFrameSourceDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_Handler ()
	{
		if (cb_onFrameSourceDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_ == null)
			cb_onFrameSourceDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_OnFrameSourceDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_);
		return cb_onFrameSourceDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_;
	}

	/// <summary>
	/// Here the second handle resolves to IFrameSource, the managed view of the Java FrameSource
	/// type named in the signature below.
	/// </summary>
	static void n_OnFrameSourceDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
	{
		global::Com.Evsanix.Datacapture.Core.Source.Serialization.IFrameSourceDeserializerListener __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Source.Serialization.IFrameSourceDeserializerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		global::Com.Evsanix.Datacapture.Core.Source.Serialization.FrameSourceDeserializer? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Source.Serialization.FrameSourceDeserializer> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		global::Evsanix.DataCapture.Core.Source.IFrameSource? p1 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.IFrameSource> (native_p1, JniHandleOwnership.DoNotTransfer)!;
		global::Evsanix.DataCapture.Core.Json.JsonValue? p2 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Json.JsonValue> (native_p2, JniHandleOwnership.DoNotTransfer)!;
		__this.OnFrameSourceDeserializationFinished (p0, p1, p2);
	}
#pragma warning restore 0169

	/// <summary>
	/// Stays IntPtr.Zero until the first call to the method below.
	/// </summary>
	IntPtr id_onFrameSourceDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_;
	/// <summary>
	/// The JNI signature names the Java class FrameSource for p1, even though the managed parameter
	/// is IFrameSource. The signature has to use the Java type name for GetMethodID to find the
	/// method.
	/// </summary>
	public unsafe void OnFrameSourceDeserializationFinished (global::Com.Evsanix.Datacapture.Core.Source.Serialization.FrameSourceDeserializer? p0, global::Evsanix.DataCapture.Core.Source.IFrameSource? p1, global::Evsanix.DataCapture.Core.Json.JsonValue? p2)
	{
		if (id_onFrameSourceDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_ == IntPtr.Zero)
			id_onFrameSourceDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_ = JNIEnv.GetMethodID (class_ref, "onFrameSourceDeserializationFinished", "(Lcom/evsanix/datacapture/core/source/serialization/FrameSourceDeserializer;Lcom/evsanix/datacapture/core/source/FrameSource;Lcom/evsanix/datacapture/core/json/JsonValue;)V");
		// Packs the deserializer, the frame source and the JSON value in signature order before
		// the call.
		JValue* __args = stackalloc JValue [3];
		__args [0] = new JValue (p0);
		__args [1] = new JValue (p1);
		__args [2] = new JValue (p2);
		JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onFrameSourceDeserializationFinished_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_, __args);
	}

	/// <summary>
	/// Delegate cache for the frame-source started entry point, the last of the four callbacks.
	/// </summary>
	static Delegate cb_onFrameSourceDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_;
#pragma warning disable 0169
	/// <summary>
	/// Same lazy construction as the other three handler methods, over the frame-source started n_
	/// method.
	/// </summary>
	static Delegate GetOnFrameSourceDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_Handler ()
	{
		if (cb_onFrameSourceDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_ == null)
			cb_onFrameSourceDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_OnFrameSourceDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_);
		return cb_onFrameSourceDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_;
	}

	/// <summary>
	/// Converts the incoming handles the same way as the frame-source finished entry point, then
	/// calls OnFrameSourceDeserializationStarted.
	/// </summary>
	static void n_OnFrameSourceDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
	{
		global::Com.Evsanix.Datacapture.Core.Source.Serialization.IFrameSourceDeserializerListener __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Source.Serialization.IFrameSourceDeserializerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		global::Com.Evsanix.Datacapture.Core.Source.Serialization.FrameSourceDeserializer? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Source.Serialization.FrameSourceDeserializer> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		global::Evsanix.DataCapture.Core.Source.IFrameSource? p1 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.IFrameSource> (native_p1, JniHandleOwnership.DoNotTransfer)!;
		global::Evsanix.DataCapture.Core.Json.JsonValue? p2 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Json.JsonValue> (native_p2, JniHandleOwnership.DoNotTransfer)!;
		__this.OnFrameSourceDeserializationStarted (p0, p1, p2);
	}
#pragma warning restore 0169

	/// <summary>
	/// Per-instance method-ID cache for the frame-source started call.
	/// </summary>
	IntPtr id_onFrameSourceDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_;
	/// <summary>
	/// Outbound frame-source started call: the ID is resolved on first use against class_ref, then
	/// the three packed arguments are passed to CallVoidMethod.
	/// </summary>
	public unsafe void OnFrameSourceDeserializationStarted (global::Com.Evsanix.Datacapture.Core.Source.Serialization.FrameSourceDeserializer? p0, global::Evsanix.DataCapture.Core.Source.IFrameSource? p1, global::Evsanix.DataCapture.Core.Json.JsonValue? p2)
	{
		if (id_onFrameSourceDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_ == IntPtr.Zero)
			id_onFrameSourceDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_ = JNIEnv.GetMethodID (class_ref, "onFrameSourceDeserializationStarted", "(Lcom/evsanix/datacapture/core/source/serialization/FrameSourceDeserializer;Lcom/evsanix/datacapture/core/source/FrameSource;Lcom/evsanix/datacapture/core/json/JsonValue;)V");
		JValue* __args = stackalloc JValue [3];
		__args [0] = new JValue (p0);
		__args [1] = new JValue (p1);
		__args [2] = new JValue (p2);
		JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onFrameSourceDeserializationStarted_Lcom_evsanix_datacapture_core_source_serialization_FrameSourceDeserializer_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_json_JsonValue_, __args);
	}

	/// <summary>
	/// Handle of the Java interface class, taken from _members. Validate tests instances against
	/// it, whereas class_ref holds the concrete class of one particular object.
	/// </summary>
	static nint java_class_ref =>
		_members.JniPeerType.PeerReference.Handle;

	/// <summary>
	/// Exposes the interface-keyed member table shared by all invoker instances.
	/// </summary>
	public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

	/// <summary>
	/// Reports the wrapped object's concrete class to the base type, reusing the global reference
	/// the constructor created.
	/// </summary>
	protected override nint ThresholdClass => class_ref;

	/// <summary>
	/// ManagedPeerType is typeof(IFrameSourceDeserializerListenerInvoker), as registered in
	/// _members.
	/// </summary>
	protected override global::System.Type ThresholdType => _members.ManagedPeerType;

}
