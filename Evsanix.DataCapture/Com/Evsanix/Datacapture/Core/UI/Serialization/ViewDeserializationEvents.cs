/*
 * Bridges a Java deserializer and its two-callback listener interface into .NET. The
 * deserializer's methods take a context or a view plus JSON and return a view. The invoker wraps
 * any Java object that implements the listener, so managed code can call its started and finished
 * callbacks, and its static n_ methods route calls from Java to the managed implementation. The
 * implementor works the other way: it is a Java object whose callbacks build an event-args object
 * and raise the matching .NET handler with a stored sender. The deserializer wrapper forwards each
 * member to its Java counterpart through _members, turning arguments into JNI handles and wrapping
 * returned references.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Evsanix.Datacapture.Core.UI.Serialization
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.serialization']/interface[@name='DataCaptureViewDeserializerListener']"
    [Register("com/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializerListener", DoNotGenerateAcw = true)]
    internal class IDataCaptureViewDeserializerListenerInvoker : global::Java.Lang.Object, IDataCaptureViewDeserializerListener
    {
        /// <summary>
        /// Peer table for the Java listener interface; java_class_ref reads the interface class
        /// from it.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializerListener", typeof (IDataCaptureViewDeserializerListenerInvoker));

        /// <summary>
        /// Interface class handle, used by Validate to check that a handle really implements the
        /// listener before it is wrapped.
        /// </summary>
        static IntPtr java_class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Reports the concrete Java class of the wrapped object, captured in the constructor,
        /// instead of the interface class held in _members.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Global reference to the wrapped object's concrete class. This invoker owns it, uses it
        /// for method ID lookups and releases it in Dispose.
        /// </summary>
        IntPtr class_ref;

        /// <summary>
        /// Resolves a handle to a managed listener through the Java.Lang.Object peer lookup, with
        /// ownership passed as given by transfer.
        /// </summary>
        public static IDataCaptureViewDeserializerListener GetObject (IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<IDataCaptureViewDeserializerListener> (handle, transfer);
        }

        static IntPtr Validate (IntPtr handle)
        {
            // Evaluated as the base constructor's argument, so it runs before anything is bound
            // and rejects a handle that does not implement the interface. The exception message
            // names the object's actual Java class.
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                            JNIEnv.GetClassNameFromInstance (handle), "com.evsanix.datacapture.core.ui.serialization.DataCaptureViewDeserializerListener"));
            return handle;
        }

        protected override void Dispose (bool disposing)
        {
            // Zeroing after the delete stops a repeated Dispose from deleting the same global
            // reference twice; the base is disposed last.
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        public IDataCaptureViewDeserializerListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // GetObjectClass returns a local reference that is valid only in the current JNI
            // frame. It is promoted to a global reference for the invoker's lifetime, and the
            // local one is freed at once.
            IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
            this.class_ref = JNIEnv.NewGlobalRef (local_ref);
            JNIEnv.DeleteLocalRef (local_ref);
        }

        /// <summary>
        /// Static, so one delegate serves all invokers; the handler getter below builds it lazily.
        /// </summary>
        static Delegate cb_onViewDeserializationFinished_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_;

        /// <summary>
        /// Returns the marshalling delegate for the finished callback, creating it on the first
        /// request and returning the same instance after that.
        /// </summary>
        static Delegate GetOnViewDeserializationFinished_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_Handler ()
        {
            if (cb_onViewDeserializationFinished_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_ == null)
                cb_onViewDeserializationFinished_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_OnViewDeserializationFinished_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_);
            return cb_onViewDeserializationFinished_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_;
        }

        /// <summary>
        /// Runs when Java invokes the finished callback on an object with a managed implementation.
        /// Java still owns all four references, hence DoNotTransfer.
        /// </summary>
        static void n_OnViewDeserializationFinished_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            global::Com.Evsanix.Datacapture.Core.UI.Serialization.IDataCaptureViewDeserializerListener __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.UI.Serialization.IDataCaptureViewDeserializerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Evsanix.Datacapture.Core.UI.Serialization.DataCaptureViewDeserializer p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.UI.Serialization.DataCaptureViewDeserializer> (native_p0, JniHandleOwnership.DoNotTransfer);
            global::Evsanix.DataCapture.Core.UI.DataCaptureView p1 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.DataCaptureView> (native_p1, JniHandleOwnership.DoNotTransfer);
            global::Evsanix.DataCapture.Core.Json.JsonValue p2 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Json.JsonValue> (native_p2, JniHandleOwnership.DoNotTransfer);
            // Dispatches through the interface, so whichever managed type implements the listener
            // receives the wrapped arguments.
            __this.OnViewDeserializationFinished (p0, p1, p2);
        }

        /// <summary>
        /// Method ID cached per invoker instance; zero means it has not been looked up yet.
        /// </summary>
        IntPtr id_onViewDeserializationFinished_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_;

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.serialization']/interface[@name='DataCaptureViewDeserializerListener']/method[@name='onViewDeserializationFinished' and count(parameter)=3 and parameter[1][@type='com.evsanix.datacapture.core.ui.serialization.DataCaptureViewDeserializer'] and parameter[2][@type='com.evsanix.datacapture.core.ui.DataCaptureView'] and parameter[3][@type='com.evsanix.datacapture.core.json.JsonValue']]"
        public unsafe void OnViewDeserializationFinished(Com.Evsanix.Datacapture.Core.UI.Serialization.DataCaptureViewDeserializer p0, global::Evsanix.DataCapture.Core.UI.DataCaptureView p1, global::Evsanix.DataCapture.Core.Json.JsonValue p2)
        {
            // Looked up on first use against the object's concrete class, not the interface, so
            // later calls reuse the ID without another lookup.
            if (id_onViewDeserializationFinished_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_ == IntPtr.Zero)
                id_onViewDeserializationFinished_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_ = JNIEnv.GetMethodID(class_ref, "onViewDeserializationFinished", "(Lcom/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializer;Lcom/evsanix/datacapture/core/ui/DataCaptureView;Lcom/evsanix/datacapture/core/json/JsonValue;)V");
            // Arguments are packed in declaration order. A null argument becomes a zero handle,
            // which Java receives as null.
            JValue* __args = stackalloc JValue[3];
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Android.Runtime.IJavaObject)p0).Handle);
            __args[1] = new JValue(p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
            __args[2] = new JValue(p2 == null ? IntPtr.Zero : ((global::Android.Runtime.IJavaObject)p2).Handle);
            // Calls the wrapped Java object's own implementation of the finished callback with the
            // three packed handles.
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_onViewDeserializationFinished_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_, __args);
        }

        /// <summary>
        /// Cached delegate for the started callback, filled the same way as the finished one.
        /// </summary>
        static Delegate cb_onViewDeserializationStarted_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_;

        static Delegate GetOnViewDeserializationStarted_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_Handler ()
        {
            // Built only on the first request; later requests return the stored delegate.
            if (cb_onViewDeserializationStarted_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_ == null)
                cb_onViewDeserializationStarted_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_OnViewDeserializationStarted_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_);
            return cb_onViewDeserializationStarted_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_;
        }

        /// <summary>
        /// Mirrors the finished entry point: Java keeps ownership of the references, and the
        /// managed OnViewDeserializationStarted receives the wrapped arguments.
        /// </summary>
        static void n_OnViewDeserializationStarted_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            global::Com.Evsanix.Datacapture.Core.UI.Serialization.IDataCaptureViewDeserializerListener __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.UI.Serialization.IDataCaptureViewDeserializerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Evsanix.Datacapture.Core.UI.Serialization.DataCaptureViewDeserializer p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.UI.Serialization.DataCaptureViewDeserializer> (native_p0, JniHandleOwnership.DoNotTransfer);
            global::Evsanix.DataCapture.Core.UI.DataCaptureView p1 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.DataCaptureView> (native_p1, JniHandleOwnership.DoNotTransfer);
            global::Evsanix.DataCapture.Core.Json.JsonValue p2 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Json.JsonValue> (native_p2, JniHandleOwnership.DoNotTransfer);
            // Forwards to the managed implementation found for native__this.
            __this.OnViewDeserializationStarted (p0, p1, p2);
        }

        /// <summary>
        /// Per-instance method ID for the started callback; it stays zero until the first outgoing
        /// call.
        /// </summary>
        IntPtr id_onViewDeserializationStarted_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_;

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.serialization']/interface[@name='DataCaptureViewDeserializerListener']/method[@name='onViewDeserializationStarted' and count(parameter)=3 and parameter[1][@type='com.evsanix.datacapture.core.ui.serialization.DataCaptureViewDeserializer'] and parameter[2][@type='com.evsanix.datacapture.core.ui.DataCaptureView'] and parameter[3][@type='com.evsanix.datacapture.core.json.JsonValue']]"
        public unsafe void OnViewDeserializationStarted(Com.Evsanix.Datacapture.Core.UI.Serialization.DataCaptureViewDeserializer p0, global::Evsanix.DataCapture.Core.UI.DataCaptureView p1, global::Evsanix.DataCapture.Core.Json.JsonValue p2)
        {
            // Uses the same signature as the finished callback and differs only in the method
            // name.
            if (id_onViewDeserializationStarted_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_ == IntPtr.Zero)
                id_onViewDeserializationStarted_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_ = JNIEnv.GetMethodID(class_ref, "onViewDeserializationStarted", "(Lcom/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializer;Lcom/evsanix/datacapture/core/ui/DataCaptureView;Lcom/evsanix/datacapture/core/json/JsonValue;)V");
            // Same packing as the finished call: deserializer, view, then JSON value, with null
            // passed as a zero handle.
            JValue* __args = stackalloc JValue[3];
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Android.Runtime.IJavaObject)p0).Handle);
            __args[1] = new JValue(p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
            __args[2] = new JValue(p2 == null ? IntPtr.Zero : ((global::Android.Runtime.IJavaObject)p2).Handle);
            // Invokes the started callback on the wrapped Java object.
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_onViewDeserializationStarted_Lcom_evsanix_datacapture_core_ui_serialization_DataCaptureViewDeserializer_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Lcom_evsanix_datacapture_core_json_JsonValue_, __args);
        }
    }

    /// <summary>
    /// Carries the three finished-callback arguments to .NET handlers. They are stored as received
    /// with no null check, so a null argument stays null.
    /// </summary>
    public class ViewDeserializationFinishedEventArgs : global::System.EventArgs
    {
        public ViewDeserializationFinishedEventArgs(Com.Evsanix.Datacapture.Core.UI.Serialization.DataCaptureViewDeserializer p0, global::Evsanix.DataCapture.Core.UI.DataCaptureView p1, global::Evsanix.DataCapture.Core.Json.JsonValue p2) : base()
        {
            // The constructor is the only place these fields are written, so the arguments cannot
            // change after the event is raised.
            this.p0 = p0;
            this.p1 = p1;
            this.p2 = p2;
        }

        /// <summary>
        /// P0 is the deserializer that raised the callback.
        /// </summary>
        public Com.Evsanix.Datacapture.Core.UI.Serialization.DataCaptureViewDeserializer P0 { get { return p0; } }
        private Com.Evsanix.Datacapture.Core.UI.Serialization.DataCaptureViewDeserializer p0;

        /// <summary>
        /// P1 is the view passed by the callback.
        /// </summary>
        public global::Evsanix.DataCapture.Core.UI.DataCaptureView P1 { get { return p1; } }
        private global::Evsanix.DataCapture.Core.UI.DataCaptureView p1;

        /// <summary>
        /// P2 is the JSON value passed by the callback.
        /// </summary>
        public global::Evsanix.DataCapture.Core.Json.JsonValue P2 { get { return p2; } }
        private global::Evsanix.DataCapture.Core.Json.JsonValue p2;
    }

    /// <summary>
    /// Same shape as the finished arguments, used for the started callback.
    /// </summary>
    public class ViewDeserializationStartedEventArgs : global::System.EventArgs
    {
        public ViewDeserializationStartedEventArgs(Com.Evsanix.Datacapture.Core.UI.Serialization.DataCaptureViewDeserializer p0, global::Evsanix.DataCapture.Core.UI.DataCaptureView p1, global::Evsanix.DataCapture.Core.Json.JsonValue p2) : base()
        {
            // Fields are set once here; the properties below only read them.
            this.p0 = p0;
            this.p1 = p1;
            this.p2 = p2;
        }

        /// <summary>
        /// P0, P1 and P2 hold the deserializer, the view and the JSON value, in the order Java
        /// passed them.
        /// </summary>
        public Com.Evsanix.Datacapture.Core.UI.Serialization.DataCaptureViewDeserializer P0 { get { return p0; } }
        private Com.Evsanix.Datacapture.Core.UI.Serialization.DataCaptureViewDeserializer p0;

        public global::Evsanix.DataCapture.Core.UI.DataCaptureView P1 { get { return p1; } }
        private global::Evsanix.DataCapture.Core.UI.DataCaptureView p1;

        public global::Evsanix.DataCapture.Core.Json.JsonValue P2 { get { return p2; } }
        private global::Evsanix.DataCapture.Core.Json.JsonValue p2;
    }


    // Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.serialization']/interface[@name='DataCaptureViewDeserializerListener']"
    [global::Android.Runtime.Register("mono/com/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializerListenerImplementor")]
    internal sealed class IDataCaptureViewDeserializerListenerImplementor : global::Java.Lang.Object, IDataCaptureViewDeserializerListener
    {
        /// <summary>
        /// Passed as sender to every handler this implementor raises; it is set once, in the
        /// constructor.
        /// </summary>
        object sender;

        /// <summary>
        /// StartCreateInstance creates a Java instance of the registered implementor class, and the
        /// wrapper takes over its local reference.
        /// </summary>
        public IDataCaptureViewDeserializerListenerImplementor(object sender) : base(
            global::Android.Runtime.JNIEnv.StartCreateInstance("mono/com/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializerListenerImplementor", "()V"),
            JniHandleOwnership.TransferLocalRef)
        {
            // Runs the Java no-argument constructor; the sender is stored only after that.
            global::Android.Runtime.JNIEnv.FinishCreateInstance(((global::Java.Lang.Object)this).Handle, "()V");
            this.sender = sender;
        }


		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.serialization']/interface[@name='DataCaptureViewDeserializerListener']/method[@name='onViewDeserializationFinished' and count(parameter)=3 and parameter[1][@type='com.evsanix.datacapture.core.ui.serialization.DataCaptureViewDeserializer'] and parameter[2][@type='com.evsanix.datacapture.core.ui.DataCaptureView'] and parameter[3][@type='com.evsanix.datacapture.core.json.JsonValue']]"
        public void OnViewDeserializationFinished(global::Com.Evsanix.Datacapture.Core.UI.Serialization.DataCaptureViewDeserializer p0, global::Evsanix.DataCapture.Core.UI.DataCaptureView p1, global::Evsanix.DataCapture.Core.Json.JsonValue p2)
        {
            // Reads the field once into a local, so a handler removed between the null check and
            // the call cannot cause a null invocation. With no handler, the callback is dropped.
            EventHandler<global::Com.Evsanix.Datacapture.Core.UI.Serialization.ViewDeserializationFinishedEventArgs> __h = OnViewDeserializationFinishedHandler;
            if (__h != null)
                __h (this.sender, new global::Com.Evsanix.Datacapture.Core.UI.Serialization.ViewDeserializationFinishedEventArgs (p0, p1, p2));
        }
        /// <summary>
        /// Public multicast field; subscribers combine into it, and each callback invokes the whole
        /// invocation list in order.
        /// </summary>
        public EventHandler<global::Com.Evsanix.Datacapture.Core.UI.Serialization.ViewDeserializationFinishedEventArgs> OnViewDeserializationFinishedHandler;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.serialization']/interface[@name='DataCaptureViewDeserializerListener']/method[@name='onViewDeserializationStarted' and count(parameter)=3 and parameter[1][@type='com.evsanix.datacapture.core.ui.serialization.DataCaptureViewDeserializer'] and parameter[2][@type='com.evsanix.datacapture.core.ui.DataCaptureView'] and parameter[3][@type='com.evsanix.datacapture.core.json.JsonValue']]"
        public void OnViewDeserializationStarted(global::Com.Evsanix.Datacapture.Core.UI.Serialization.DataCaptureViewDeserializer p0, global::Evsanix.DataCapture.Core.UI.DataCaptureView p1, global::Evsanix.DataCapture.Core.Json.JsonValue p2)
        {
            // Same snapshot pattern as the finished callback; each call creates a new args object.
            EventHandler<global::Com.Evsanix.Datacapture.Core.UI.Serialization.ViewDeserializationStartedEventArgs> __h = OnViewDeserializationStartedHandler;
            if (__h != null)
                __h (this.sender, new global::Com.Evsanix.Datacapture.Core.UI.Serialization.ViewDeserializationStartedEventArgs (p0, p1, p2));
        }
        /// <summary>
        /// Counterpart field for the started callback.
        /// </summary>
        public EventHandler<global::Com.Evsanix.Datacapture.Core.UI.Serialization.ViewDeserializationStartedEventArgs> OnViewDeserializationStartedHandler;
        /// <summary>
        /// True only when both handler fields are null, meaning no subscriber remains on either
        /// callback; value must not be null, or the field access throws.
        /// </summary>
        internal static bool __IsEmpty (IDataCaptureViewDeserializerListenerImplementor value)
        {
            return value.OnViewDeserializationFinishedHandler == null && value.OnViewDeserializationStartedHandler == null;
        }
    }

    // Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.serialization']/class[@name='DataCaptureViewDeserializer']"
    [global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializer", DoNotGenerateAcw=true)]
    public sealed class DataCaptureViewDeserializer : global::Java.Lang.Object {
        /// <summary>
        /// Peer table for the Java deserializer class. Each member below resolves its JNI method by
        /// the name-and-signature string it passes in.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializer", typeof (DataCaptureViewDeserializer));

        /// <summary>
        /// Class handle of the Java deserializer, read from the shared peer table.
        /// </summary>
        internal static IntPtr class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Reports the deserializer class itself, since this type is sealed and has no managed
        /// subclasses.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java deserializer. No public constructor is declared, so managed code
        /// cannot create a new Java instance through this type.
        /// </summary>
        internal DataCaptureViewDeserializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.serialization']/class[@name='DataCaptureViewDeserializer']/field[@name='listener']"
        public unsafe Com.Evsanix.Datacapture.Core.UI.Serialization.IDataCaptureViewDeserializerListener Listener {
            [global::Android.Runtime.Register ("getListener", "()Lcom/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializerListener;", "")]
            get {
                const string __id = "getListener.()Lcom/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializerListener;";
        		// Calls the Java getter without virtual dispatch; the wrapper then takes over the
        		// returned local reference.
        		var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
        		return global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.UI.Serialization.IDataCaptureViewDeserializerListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [global::Android.Runtime.Register ("setListener", "(Lcom/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializerListener;)V", "")]
            set {
                const string __id = "setListener.(Lcom/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializerListener;)V";
                var __args = stackalloc JniArgumentValue [1];
                // The value must derive from Java.Lang.Object, or the cast throws
                // InvalidCastException. Null becomes a zero handle, which Java receives as null.
                __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                // The handle is passed as an argument only; the managed listener keeps its own
                // reference.
                _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.serialization']/class[@name='DataCaptureViewDeserializer']/field[@name='warnings']"
        public unsafe System.Collections.Generic.IList<string> Warnings {
            [global::Android.Runtime.Register ("getWarnings", "()Ljava/util/List;", "")]
            get {
                const string __id = "getWarnings.()Ljava/util/List;";
        		var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
        		// Wraps the returned Java list as an IList<string>, which takes over the local
        		// reference.
        		return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }


        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.serialization']/class[@name='DataCaptureViewDeserializer']/method[@name='_deserializer' and count(parameter)=0]"
        [global::Android.Runtime.Register ("_deserializer", "()Lcom/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializer;", "")]
        public unsafe global::Com.Evsanix.Datacapture.Core.UI.Serialization.DataCaptureViewDeserializer _deserializer ()
        {
            const string __id = "_deserializer.()Lcom/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializer;";
            // Nonvirtual call on this Java object with no arguments.
            var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
            // The result is wrapped as the same managed type and takes over the returned local
            // reference.
            return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.UI.Serialization.DataCaptureViewDeserializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.serialization']/class[@name='DataCaptureViewDeserializer']/method[@name='_setDeserializer' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.serialization.DataCaptureViewDeserializer']]"
        [global::Android.Runtime.Register ("_setDeserializer", "(Lcom/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializer;)V", "")]
        public unsafe void _setDeserializer (global::Com.Evsanix.Datacapture.Core.UI.Serialization.DataCaptureViewDeserializer deserializer)
        {
            const string __id = "_setDeserializer.(Lcom/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializer;)V";
            var __args = stackalloc JniArgumentValue [1];
            // Null becomes a zero handle, passed to Java as null; otherwise the argument's
            // existing handle is passed without transferring ownership.
            __args [0] = new JniArgumentValue ((deserializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) deserializer).Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.serialization']/class[@name='DataCaptureViewDeserializer']/method[@name='_setListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.serialization.DataCaptureViewDeserializerListener']]"
        [global::Android.Runtime.Register ("_setListener", "(Lcom/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializerListener;)V", "")]
        public unsafe void _setListener (global::Com.Evsanix.Datacapture.Core.UI.Serialization.IDataCaptureViewDeserializerListener listener)
        {
            const string __id = "_setListener.(Lcom/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializerListener;)V";
            var __args = stackalloc JniArgumentValue [1];
            // As with the Listener setter, the listener must be a Java.Lang.Object for the cast to
            // succeed; null is passed as a Java null.
            __args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.serialization']/class[@name='DataCaptureViewDeserializer']/method[@name='_updateViewFromJson' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.ui.DataCaptureView'] and parameter[2][@type='com.evsanix.datacapture.core.json.JsonValue']]"
        [global::Android.Runtime.Register ("_updateViewFromJson", "(Lcom/evsanix/datacapture/core/ui/DataCaptureView;Lcom/evsanix/datacapture/core/json/JsonValue;)Lcom/evsanix/datacapture/core/ui/DataCaptureView;", "")]
        public unsafe global::Evsanix.DataCapture.Core.UI.DataCaptureView _updateViewFromJson (global::Evsanix.DataCapture.Core.UI.DataCaptureView view, global::Evsanix.DataCapture.Core.Json.JsonValue json)
        {
            const string __id = "_updateViewFromJson.(Lcom/evsanix/datacapture/core/ui/DataCaptureView;Lcom/evsanix/datacapture/core/json/JsonValue;)Lcom/evsanix/datacapture/core/ui/DataCaptureView;";
            // The view and the JSON value are packed in that order to match the Java signature;
            // either may be null.
            var __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
            __args [1] = new JniArgumentValue ((json == null) ? IntPtr.Zero : ((global::Java.Lang.Object) json).Handle);
            var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
            // The returned view is wrapped from a local reference that the wrapper now owns.
            return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.DataCaptureView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.serialization']/class[@name='DataCaptureViewDeserializer']/method[@name='_viewFromJson' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.capture.DataCaptureContext'] and parameter[2][@type='com.evsanix.datacapture.core.json.JsonValue']]"
        [global::Android.Runtime.Register ("_viewFromJson", "(Lcom/evsanix/datacapture/core/capture/DataCaptureContext;Lcom/evsanix/datacapture/core/json/JsonValue;)Lcom/evsanix/datacapture/core/ui/DataCaptureView;", "")]
        public unsafe global::Evsanix.DataCapture.Core.UI.DataCaptureView _viewFromJson (global::Evsanix.DataCapture.Core.Capture.DataCaptureContext dataCaptureContext, global::Evsanix.DataCapture.Core.Json.JsonValue json)
        {
            const string __id = "_viewFromJson.(Lcom/evsanix/datacapture/core/capture/DataCaptureContext;Lcom/evsanix/datacapture/core/json/JsonValue;)Lcom/evsanix/datacapture/core/ui/DataCaptureView;";
            // Context first, then JSON value, matching the Java signature; null arguments are
            // passed as zero handles.
            var __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue ((dataCaptureContext == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dataCaptureContext).Handle);
            __args [1] = new JniArgumentValue ((json == null) ? IntPtr.Zero : ((global::Java.Lang.Object) json).Handle);
            var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
            // The returned view's local reference passes to the new wrapper.
            return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.DataCaptureView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.serialization']/class[@name='DataCaptureViewDeserializer']/method[@name='updateViewFromJson' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.ui.DataCaptureView'] and parameter[2][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("updateViewFromJson", "(Lcom/evsanix/datacapture/core/ui/DataCaptureView;Ljava/lang/String;)Lcom/evsanix/datacapture/core/ui/DataCaptureView;", "")]
        public unsafe global::Evsanix.DataCapture.Core.UI.DataCaptureView UpdateViewFromJson (global::Evsanix.DataCapture.Core.UI.DataCaptureView view, string jsonData)
        {
            // Converts the .NET string to a Java string local reference before the try, so the
            // finally block frees only a reference that was actually created.
            var native_jsonData = global::Android.Runtime.JNIEnv.NewString (jsonData);
            const string __id = "updateViewFromJson.(Lcom/evsanix/datacapture/core/ui/DataCaptureView;Ljava/lang/String;)Lcom/evsanix/datacapture/core/ui/DataCaptureView;";
            try {
                var __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
                // Passes the Java string created above, not the managed string.
                __args [1] = new JniArgumentValue (native_jsonData);
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                // The returned view is wrapped with ownership of its local reference, separate
                // from the temporary string.
                return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.DataCaptureView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Frees the temporary Java string whether the call returns or throws.
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_jsonData);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.serialization']/class[@name='DataCaptureViewDeserializer']/method[@name='viewFromJson' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.capture.DataCaptureContext'] and parameter[2][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("viewFromJson", "(Lcom/evsanix/datacapture/core/capture/DataCaptureContext;Ljava/lang/String;)Lcom/evsanix/datacapture/core/ui/DataCaptureView;", "")]
        public unsafe global::Evsanix.DataCapture.Core.UI.DataCaptureView ViewFromJson (global::Evsanix.DataCapture.Core.Capture.DataCaptureContext dataCaptureContext, string jsonData)
        {
            // Same string conversion as UpdateViewFromJson; here the JSON string is paired with a
            // context instead of an existing view.
            var native_jsonData = global::Android.Runtime.JNIEnv.NewString (jsonData);
            const string __id = "viewFromJson.(Lcom/evsanix/datacapture/core/capture/DataCaptureContext;Ljava/lang/String;)Lcom/evsanix/datacapture/core/ui/DataCaptureView;";
            try {
                var __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue ((dataCaptureContext == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dataCaptureContext).Handle);
                __args [1] = new JniArgumentValue (native_jsonData);
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                // Wraps the returned view and takes over its local reference before the finally
                // block runs.
                return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.DataCaptureView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Releases the temporary Java string on every exit path.
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_jsonData);
            }
        }

        /// <summary>
        /// Builds an implementor whose raised events carry this deserializer as the sender.
        /// </summary>
        IDataCaptureViewDeserializerListenerImplementor __CreateIDataCaptureViewDeserializerListenerImplementor ()
        {
            return new IDataCaptureViewDeserializerListenerImplementor (this);
        }
    }
}
