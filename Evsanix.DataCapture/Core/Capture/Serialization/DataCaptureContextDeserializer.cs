/*
 * Wraps a Java deserializer object so managed code can turn a JSON string into a result holding a
 * capture context, a view and warnings. Every property and method forwards to the Java object
 * through JNI, using the shared _members table to find the Java method by name and signature and
 * calling it nonvirtually. Arguments are packed into a stack-allocated argument array, and
 * returned Java references are adopted as managed wrappers with TransferLocalRef. Beyond the Java
 * handle, no state is kept on the managed side, so the listener, the thread flag and the inner
 * deserializer all live in the Java object.
 */
using System;
using Android.Runtime;

namespace Evsanix.DataCapture.Core.Capture.Serialization
{
    /// <summary>
    /// Turns a JSON string into a capture context, view and warnings, reporting start and end
    /// through an optional listener.
    /// </summary>
    [global::Android.Runtime.Register ("com/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializer", DoNotGenerateAcw=true)]
    public sealed unsafe class DataCaptureContextDeserializer : global::Java.Lang.Object {
        /// <summary>
        /// Returns the JNI class handle of the Java class named in _members, taken from the peer
        /// type it resolved.
        /// </summary>
        internal static global::System.IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Hands the base Java.Lang.Object this class's member table, so base operations look up
        /// methods on this Java class.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType report this class's Java class handle and managed type
        /// to the base Java.Lang.Object.
        /// </summary>
        protected override global::System.IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }
        /// <summary>
        /// Wraps an existing Java reference, and transfer says whether the wrapper takes over the
        /// handle. There is no public constructor, so instances reach managed code only as wrappers
        /// of Java objects.
        /// </summary>
        internal DataCaptureContextDeserializer (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Each read and write calls into Java; nothing is cached on the managed side.
        /// </summary>
        public bool AvoidThreadDependencies {
            [global::Android.Runtime.Register ("getAvoidThreadDependencies", "()Z", "")]
            get {
                // The id joins the Java method name and its JNI signature, which here takes no
                // arguments and returns a boolean.
                const string __id = "getAvoidThreadDependencies.()Z";
                var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
                return __rm;
            }
            [global::Android.Runtime.Register ("setAvoidThreadDependencies", "(Z)V", "")]
            set {
                // Signature (Z)V takes one boolean argument and returns void. The single argument
                // is placed in a one-slot array on the stack that lives only for this call.
                const string __id = "setAvoidThreadDependencies.(Z)V";
                unsafe {
                    const int __argc = 1;
                    global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [__argc] ;
                    __args [0] = new global::Java.Interop.JniArgumentValue (value);
                    _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
                }
            }
        }

        /// <summary>
        /// Reading may return an invoker wrapper rather than the managed object first assigned.
        /// </summary>
        public Evsanix.DataCapture.Core.Capture.Serialization.IDataCaptureContextDeserializerListener Listener {
            [global::Android.Runtime.Register ("getListener", "()Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerListener;", "")]
            get {
                const string __id = "getListener.()Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerListener;";
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                // TransferLocalRef lets the wrapper take over the returned local reference, and a
                // null Java listener yields null.
                return global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.Capture.Serialization.IDataCaptureContextDeserializerListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [global::Android.Runtime.Register ("setListener", "(Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerListener;)V", "")]
            set {
                const string __id = "setListener.(Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerListener;)V";
                unsafe {
                    const int __argc = 1;
                    global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [__argc] ;
                    // Assigning null passes a null reference to Java; a non-null listener must
                    // derive from Java.Lang.Object or the cast throws.
                    __args [0] = new global::Java.Interop.JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
                }
            }
        }

        [global::Android.Runtime.Register ("_deserializer", "()Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializer;", "")]
        public unsafe Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializer _deserializer ()
        {
            // Reads back the deserializer object the Java side holds and wraps it for managed
            // code, adopting the returned local reference.
            const string __id = "_deserializer.()Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializer;";
            var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
            return global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        [global::Android.Runtime.Register ("_setDeserializer", "(Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializer;)V", "")]
        public unsafe void _setDeserializer (Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializer deserializer)
        {
            const string __id = "_setDeserializer.(Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializer;)V";
            const int __argc = 1;
            global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [__argc] ;
            // Null passes a null reference, and a non-null argument is cast to Java.Lang.Object to
            // get its handle.
            __args [0] = new global::Java.Interop.JniArgumentValue ((deserializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) deserializer).Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Calls the Java method _setListener, which is a separate Java method from the setListener
        /// used by the Listener setter, though both receive the same handle.
        /// </summary>
        [global::Android.Runtime.Register ("_setListener", "(Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerListener;)V", "")]
        public unsafe void _setListener (Evsanix.DataCapture.Core.Capture.Serialization.IDataCaptureContextDeserializerListener listener)
        {
            const string __id = "_setListener.(Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerListener;)V";
            const int __argc = 1;
            global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [__argc] ;
            __args [0] = new global::Java.Interop.JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// The JSON string is turned into a new Java string and passed to contextFromJson, and the
        /// returned object is wrapped as DataCaptureContextDeserializerResult, from which the
        /// context, view and warnings are then read.
        /// </summary>
        [global::Android.Runtime.Register ("contextFromJson", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerResult;", "")]
        public unsafe Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializerResult ContextFromJson (string jsonData)
        {
            // A null jsonData is passed to JNIEnv.NewString as given; no managed check is made
            // here.
            IntPtr native_jsonData = global::Android.Runtime.JNIEnv.NewString (jsonData);
            const string __id = "contextFromJson.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerResult;";
            try {
                const int __argc = 1;
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [__argc] ;
                __args [0] = new global::Java.Interop.JniArgumentValue (native_jsonData);
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                // The result wrapper adopts the returned local reference, so that reference is not
                // deleted here, unlike the argument string below.
                return global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializerResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // The local string reference is freed even when the Java call throws, so repeated
                // failures do not exhaust the local reference table.
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_jsonData);
            }
        }

        /// <summary>
        /// Builds the event implementor with this deserializer as sender, so event handlers receive
        /// it.
        /// </summary>
        private IDataCaptureContextDeserializerListenerImplementor __CreateIDataCaptureContextDeserializerListenerImplementor ()
        {
            // Each call makes a new implementor, and nothing here stores it.
            return new IDataCaptureContextDeserializerListenerImplementor (this);
        }

        /// <summary>
        /// Shared by every instance and by all members above, it binds the Java class name to this
        /// managed type and serves the method lookups keyed by the __id strings.
        /// </summary>
        internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializer", typeof (DataCaptureContextDeserializer));
    }
}
