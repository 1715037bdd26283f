/*
 * Connects a listener that is told when deserialization of a capture context starts and finishes
 * between Java objects and .NET code, in both directions. The static class calls the Java class's
 * static methods, passing the listener as the first argument. The invoker wraps a Java listener so
 * that .NET calls go through JNI. Its n_ handlers let Java calls reach a managed listener. The
 * implementor is a Java-visible listener that turns each callback into a .NET EventHandler call
 * carrying one of the two EventArgs types. Each class keeps its own static _members, and the
 * invoker caches method IDs and callback delegates on first use.
 */
using System;
using Android.Runtime;

namespace Evsanix.DataCapture.Core.Capture.Serialization
{
    /// <summary>
    /// Exposes the two static Java methods of the registered class as static .NET methods. The
    /// first argument of each is the listener instance the Java method acts on.
    /// </summary>
    [global::Android.Runtime.Register ("com/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerListener$DefaultImpls", DoNotGenerateAcw=true)]
    public sealed class DataCaptureContextDeserializerListenerDefaultImpls : global::Java.Lang.Object {
        /// <summary>
        /// Handle of the Java class that _members resolved from the registered class name. It is
        /// the same handle that ThresholdClass returns.
        /// </summary>
        internal static global::System.IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Reports this binding's own Java class and managed type to the Java.Lang.Object base,
        /// taken from _members, so both agree with the class that class_ref returns.
        /// </summary>
        protected override global::System.IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }
        /// <summary>
        /// Wraps an existing Java reference. The transfer value says whether this wrapper takes
        /// over ownership of the local or global handle or leaves it with the caller.
        /// </summary>
        internal DataCaptureContextDeserializerListenerDefaultImpls (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}


        /// <summary>
        /// Calls the Java static onContextDeserializationFinished with the listener and the three
        /// values, and returns once Java returns.
        /// </summary>
        [global::Android.Runtime.Register ("onContextDeserializationFinished", "(Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerListener;Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializer;Lcom/evsanix/datacapture/core/capture/DataCaptureContext;Lcom/evsanix/datacapture/core/json/JsonValue;)V", "")]
        public static void OnContextDeserializationFinished (global::Evsanix.DataCapture.Core.Capture.Serialization.IDataCaptureContextDeserializerListener _this, global::Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializer deserializer, global::Evsanix.DataCapture.Core.Capture.DataCaptureContext dataCaptureContext, global::Evsanix.DataCapture.Core.Json.JsonValue json)
        {
            // Key for the lookup: the method name joined to its exact JNI signature. If it differs
            // from the Java declaration by one character the lookup fails at call time, so it must
            // change together with the Register attribute above.
            const string __id = "onContextDeserializationFinished.(Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerListener;Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializer;Lcom/evsanix/datacapture/core/capture/DataCaptureContext;Lcom/evsanix/datacapture/core/json/JsonValue;)V";
            unsafe {
                const int __argc = 4;
                // Four argument slots on the stack, filled in the same order as the parameter
                // types in the signature.
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [__argc] ;
                // A null argument becomes IntPtr.Zero, which Java receives as null. A non-null
                // argument is cast to Java.Lang.Object to read its Handle, so an object that is
                // not a Java.Lang.Object subclass throws InvalidCastException here.
                __args [0] = new global::Java.Interop.JniArgumentValue ((_this == null) ? IntPtr.Zero : ((global::Java.Lang.Object) (object)_this).Handle);
		            __args [1] = new global::Java.Interop.JniArgumentValue ((deserializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) (object)deserializer).Handle);
		            __args [2] = new global::Java.Interop.JniArgumentValue ((dataCaptureContext == null) ? IntPtr.Zero : ((global::Java.Lang.Object) (object)dataCaptureContext).Handle);
		            __args [3] = new global::Java.Interop.JniArgumentValue ((json == null) ? IntPtr.Zero : ((global::Java.Lang.Object) (object)json).Handle);
                // Resolves the method ID through _members on first use and makes the static void
                // call with the four handles.
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            }
        }

        /// <summary>
        /// Same steps as OnContextDeserializationFinished, aimed at the Java static
        /// onContextDeserializationStarted with the same four-argument signature.
        /// </summary>
        [global::Android.Runtime.Register ("onContextDeserializationStarted", "(Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerListener;Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializer;Lcom/evsanix/datacapture/core/capture/DataCaptureContext;Lcom/evsanix/datacapture/core/json/JsonValue;)V", "")]
        public static void OnContextDeserializationStarted (global::Evsanix.DataCapture.Core.Capture.Serialization.IDataCaptureContextDeserializerListener _this, global::Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializer deserializer, global::Evsanix.DataCapture.Core.Capture.DataCaptureContext dataCaptureContext, global::Evsanix.DataCapture.Core.Json.JsonValue json)
        {
            const string __id = "onContextDeserializationStarted.(Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerListener;Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializer;Lcom/evsanix/datacapture/core/capture/DataCaptureContext;Lcom/evsanix/datacapture/core/json/JsonValue;)V";
            unsafe {
                const int __argc = 4;
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [__argc] ;
                __args [0] = new global::Java.Interop.JniArgumentValue ((_this == null) ? IntPtr.Zero : ((global::Java.Lang.Object) (object)_this).Handle);
		            __args [1] = new global::Java.Interop.JniArgumentValue ((deserializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) (object)deserializer).Handle);
		            __args [2] = new global::Java.Interop.JniArgumentValue ((dataCaptureContext == null) ? IntPtr.Zero : ((global::Java.Lang.Object) (object)dataCaptureContext).Handle);
		            __args [3] = new global::Java.Interop.JniArgumentValue ((json == null) ? IntPtr.Zero : ((global::Java.Lang.Object) (object)json).Handle);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            }
        }

        /// <summary>
        /// Built once for the type from the Java class name. class_ref, the threshold members and
        /// both static calls all resolve through it.
        /// </summary>
        internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerListener$DefaultImpls", typeof (DataCaptureContextDeserializerListenerDefaultImpls));
    }

    /// <summary>
    /// Managed view of a Java object that implements the listener interface. .NET calls to its two
    /// methods are made as JNI instance calls on the wrapped object.
    /// </summary>
    [global::Android.Runtime.Register ("com/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerListener", DoNotGenerateAcw=true)]
    internal class IDataCaptureContextDeserializerListenerInvoker : global::Java.Lang.Object, global::Evsanix.DataCapture.Core.Capture.Serialization.IDataCaptureContextDeserializerListener {
        /// <summary>
        /// Global reference to the runtime class of this wrapped object, not to the interface.
        /// Method IDs are looked up against it. It is released in Dispose.
        /// </summary>
        IntPtr class_ref;

        /// <summary>
        /// Handle of the listener interface's class, resolved through _members and used only by
        /// Validate for the instance check.
        /// </summary>
        static IntPtr java_class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Returns the managed object for a Java handle. The transfer value decides who owns the
        /// handle afterwards.
        /// </summary>
        public static Evsanix.DataCapture.Core.Capture.Serialization.IDataCaptureContextDeserializerListener GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.Capture.Serialization.IDataCaptureContextDeserializerListener> (handle, transfer);
        }

        /// <summary>
        /// Runs inside the base-constructor argument list, so a handle whose object does not
        /// implement the interface is refused before any wrapper state is created.
        /// </summary>
        static IntPtr Validate (IntPtr handle)
        {
            if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                            global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.evsanix.datacapture.core.capture.serialization.DataCaptureContextDeserializerListener"));
            return handle;
        }

        /// <summary>
        /// Deletes the class global reference once and sets the field to zero. A second Dispose
        /// then skips the delete and only the base cleanup runs again.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (this.class_ref != IntPtr.Zero)
                global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        /// <summary>
        /// Validate is checked first, then the base takes the handle. Only after that can Handle be
        /// used to fetch the object's class.
        /// </summary>
        public IDataCaptureContextDeserializerListenerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // GetObjectClass returns a local reference, which is valid only in the current JNI
            // frame. It is promoted to a global reference so it can be kept in the field, and the
            // local copy is freed at once.
            IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
            this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
            global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
        }

        /// <summary>
        /// Cached delegate wrapping the n_ handler for the finished callback. It is null until the
        /// getter below first runs.
        /// </summary>
        static Delegate cb_onContextDeserializationFinished_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_;
#pragma warning disable 0169
        /// <summary>
        /// Builds the delegate on first request and returns the cached one after that. Two
        /// concurrent first calls can each build one, and the later assignment wins. Both wrap the
        /// same static method.
        /// </summary>
        static Delegate GetOnContextDeserializationFinished_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_Handler ()
        {
            if (cb_onContextDeserializationFinished_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_ == null)
                cb_onContextDeserializationFinished_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_OnContextDeserializationFinished_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_);
            return cb_onContextDeserializationFinished_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_;
        }

        /// <summary>
        /// Entry point for a Java call: the JNI environment, the receiving Java object and the
        /// three argument handles. It resolves each to a managed object and calls the managed
        /// listener.
        /// </summary>
        static void n_OnContextDeserializationFinished_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            // DoNotTransfer leaves the incoming references owned by the Java caller, so no handle
            // is released here. The receiver is looked up through jnienv, and the three arguments
            // without it.
            global::Evsanix.DataCapture.Core.Capture.Serialization.IDataCaptureContextDeserializerListener __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Capture.Serialization.IDataCaptureContextDeserializerListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            global::Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializer p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializer> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            global::Evsanix.DataCapture.Core.Capture.DataCaptureContext p1 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Capture.DataCaptureContext> (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            global::Evsanix.DataCapture.Core.Json.JsonValue p2 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Json.JsonValue> (native_p2, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            // Dispatches to whatever managed type implements the interface for this Java object,
            // for example the implementor class below.
            __this.OnContextDeserializationFinished (p0, p1, p2);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method ID cached per invoker instance, because it is resolved against that instance's
        /// class_ref. IntPtr.Zero means not yet looked up.
        /// </summary>
        IntPtr id_onContextDeserializationFinished_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_;
        public void OnContextDeserializationFinished (global::Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializer p0, global::Evsanix.DataCapture.Core.Capture.DataCaptureContext p1, global::Evsanix.DataCapture.Core.Json.JsonValue p2)
        {
            // The instance signature has three parameters and no listener parameter, because the
            // receiver is the object itself. The static DefaultImpls signature takes the listener
            // as an explicit first argument.
            if (id_onContextDeserializationFinished_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_ == IntPtr.Zero)
                id_onContextDeserializationFinished_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_ = JNIEnv.GetMethodID (class_ref, "onContextDeserializationFinished", "(Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializer;Lcom/evsanix/datacapture/core/capture/DataCaptureContext;Lcom/evsanix/datacapture/core/json/JsonValue;)V");
            unsafe {
                // Three argument slots for the deserializer, the context and the JSON value, in
                // signature order.
                JValue* __args = stackalloc JValue [3];
                __args [0] = new JValue (p0);
                __args [1] = new JValue (p1);
                __args [2] = new JValue (p2);
                // Calls the method on the wrapped object's Handle. The method returns void, so
                // nothing comes back.
                global::Android.Runtime.JNIEnv.CallVoidMethod (Handle, id_onContextDeserializationFinished_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_, __args);
            }
        }

        /// <summary>
        /// Cached delegate for the started callback, filled lazily by the getter below in the same
        /// way as the finished one.
        /// </summary>
        static Delegate cb_onContextDeserializationStarted_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_;
#pragma warning disable 0169
        static Delegate GetOnContextDeserializationStarted_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_Handler ()
        {
            if (cb_onContextDeserializationStarted_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_ == null)
                cb_onContextDeserializationStarted_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_OnContextDeserializationStarted_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_);
            return cb_onContextDeserializationStarted_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_;
        }

        /// <summary>
        /// Java-to-managed handler for onContextDeserializationStarted. It resolves the handles
        /// with DoNotTransfer, as the finished handler does, and then calls the managed listener.
        /// </summary>
        static void n_OnContextDeserializationStarted_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            global::Evsanix.DataCapture.Core.Capture.Serialization.IDataCaptureContextDeserializerListener __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Capture.Serialization.IDataCaptureContextDeserializerListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            global::Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializer p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializer> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            global::Evsanix.DataCapture.Core.Capture.DataCaptureContext p1 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Capture.DataCaptureContext> (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            global::Evsanix.DataCapture.Core.Json.JsonValue p2 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Json.JsonValue> (native_p2, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this.OnContextDeserializationStarted (p0, p1, p2);
        }
#pragma warning restore 0169

        /// <summary>
        /// Per-instance method ID for the started call, zero until first use.
        /// </summary>
        IntPtr id_onContextDeserializationStarted_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_;
        public void OnContextDeserializationStarted (global::Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializer p0, global::Evsanix.DataCapture.Core.Capture.DataCaptureContext p1, global::Evsanix.DataCapture.Core.Json.JsonValue p2)
        {
            // Looked up against the object's own class with the three-parameter instance
            // signature, the same as for the finished call.
            if (id_onContextDeserializationStarted_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_ == IntPtr.Zero)
                id_onContextDeserializationStarted_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_ = JNIEnv.GetMethodID (class_ref, "onContextDeserializationStarted", "(Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializer;Lcom/evsanix/datacapture/core/capture/DataCaptureContext;Lcom/evsanix/datacapture/core/json/JsonValue;)V");
            unsafe {
                JValue* __args = stackalloc JValue [3];
                __args [0] = new JValue (p0);
                __args [1] = new JValue (p1);
                __args [2] = new JValue (p2);
                // Instance void call on the wrapped object with the three argument values.
                global::Android.Runtime.JNIEnv.CallVoidMethod (Handle, id_onContextDeserializationStarted_Lcom_evsanix_datacapture_core_capture_serialization_DataCaptureContextDeserializer_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Lcom_evsanix_datacapture_core_json_JsonValue_, __args);
            }
        }

        /// <summary>
        /// Resolves the interface class for java_class_ref. The invoker's ThresholdClass does not
        /// use it and returns the per-instance class_ref instead.
        /// </summary>
        internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerListener", typeof (IDataCaptureContextDeserializerListenerInvoker));
    }

    /// <summary>
    /// Carries the three values of a finished callback to event handlers, unchanged and read-only.
    /// P0 is the deserializer, P1 the context and P2 the JSON value, in callback order.
    /// </summary>
    public class ContextDeserializationFinishedEventArgs : global::System.EventArgs {

        Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializer p0;
        Evsanix.DataCapture.Core.Capture.DataCaptureContext p1;
        Evsanix.DataCapture.Core.Json.JsonValue p2;

        public ContextDeserializationFinishedEventArgs (Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializer p0, Evsanix.DataCapture.Core.Capture.DataCaptureContext p1, Evsanix.DataCapture.Core.Json.JsonValue p2)
        {
			this.p0 = p0;
			this.p1 = p1;
			this.p2 = p2;
        }

        public Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializer P0 {
            get { return p0; }
        }

        public Evsanix.DataCapture.Core.Capture.DataCaptureContext P1 {
            get { return p1; }
        }

        public Evsanix.DataCapture.Core.Json.JsonValue P2 {
            get { return p2; }
        }
    }

    /// <summary>
    /// Same shape as the finished args, filled from a started callback. P0, P1 and P2 hold the
    /// deserializer, the context and the JSON value.
    /// </summary>
    public class ContextDeserializationStartedEventArgs : global::System.EventArgs {

        Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializer p0;
        Evsanix.DataCapture.Core.Capture.DataCaptureContext p1;
        Evsanix.DataCapture.Core.Json.JsonValue p2;

        public ContextDeserializationStartedEventArgs (Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializer p0, Evsanix.DataCapture.Core.Capture.DataCaptureContext p1, Evsanix.DataCapture.Core.Json.JsonValue p2)
        {
			this.p0 = p0;
			this.p1 = p1;
			this.p2 = p2;
        }

        public Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializer P0 {
            get { return p0; }
        }

        public Evsanix.DataCapture.Core.Capture.DataCaptureContext P1 {
            get { return p1; }
        }

        public Evsanix.DataCapture.Core.Json.JsonValue P2 {
            get { return p2; }
        }
    }

    /// <summary>
    /// Java-visible listener whose two callbacks are forwarded to public EventHandler fields. Each
    /// handler receives the sender given at construction.
    /// </summary>
    [global::Android.Runtime.Register ("mono/com/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerListenerImplementor")]
    internal sealed class IDataCaptureContextDeserializerListenerImplementor : global::Java.Lang.Object, IDataCaptureContextDeserializerListener {

        /// <summary>
        /// Passed as the sender argument of every handler call, stored exactly as given, including
        /// null.
        /// </summary>
        object sender;

        /// <summary>
        /// Creation happens in two steps. StartCreateInstance makes the Java instance for the
        /// no-argument constructor "()V", and TransferLocalRef hands that local reference to the
        /// base, which takes ownership.
        /// </summary>
        public IDataCaptureContextDeserializerListenerImplementor (object sender) : base (
            global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerListenerImplementor", "()V"),
            JniHandleOwnership.TransferLocalRef)
        {
            // Completes the Java side of the two-step creation with the same "()V" constructor. It
            // must come after the base constructor has bound Handle.
            global::Android.Runtime.JNIEnv.FinishCreateInstance (base.Handle, "()V");
            this.sender = sender;
        }

#pragma warning disable 0169

        /// <summary>
        /// Public delegate field, not an event, so callers combine or remove handlers with += and
        /// -= directly. Null means no subscriber, and the callback is then dropped.
        /// </summary>
        public EventHandler<ContextDeserializationFinishedEventArgs> OnContextDeserializationFinishedHandler;
        public void OnContextDeserializationFinished (global::Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializer p0, global::Evsanix.DataCapture.Core.Capture.DataCaptureContext p1, global::Evsanix.DataCapture.Core.Json.JsonValue p2)
        {
            // Copies the field to a local before the null check, so a handler removed by another
            // thread between the check and the call cannot cause a NullReferenceException.
            var __h = OnContextDeserializationFinishedHandler;
            if (__h != null)
                __h (sender, new ContextDeserializationFinishedEventArgs (p0, p1, p2));
        }

        /// <summary>
        /// Handler list for the started callback. It follows the same null-means-ignored rule as
        /// the finished handler.
        /// </summary>
        public EventHandler<ContextDeserializationStartedEventArgs> OnContextDeserializationStartedHandler;
        public void OnContextDeserializationStarted (global::Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializer p0, global::Evsanix.DataCapture.Core.Capture.DataCaptureContext p1, global::Evsanix.DataCapture.Core.Json.JsonValue p2)
        {
            // Same local copy and null check as the finished path, which keeps the race-free call.
            var __h = OnContextDeserializationStartedHandler;
            if (__h != null)
                __h (sender, new ContextDeserializationStartedEventArgs (p0, p1, p2));
        }

#pragma warning restore 0169

        /// <summary>
        /// True only when neither handler field holds a delegate. For example, after adding and
        /// then removing a finished handler, with no started handler ever set, it returns true. A
        /// null value throws NullReferenceException.
        /// </summary>
        internal static bool __IsEmpty (IDataCaptureContextDeserializerListenerImplementor value)
        {
            return value.OnContextDeserializationFinishedHandler == null && value.OnContextDeserializationStartedHandler == null;
        }
    }
}
