/*
 * Exposes the Java class device/common/DecodeStateCallback and two of its nested Java classes to
 * managed code as JNI peer objects. Calls going into Java build a JNI signature string and an
 * argument array, then invoke the method through the type's shared JniPeerMembers. Calls coming
 * from Java arrive at a static n_ function. That function finds the managed peer for the native
 * pointer and calls its virtual method, so a managed override runs. The cb_ fields cache the
 * JNI-callable wrappers around those n_ functions. The invoker class at the end is a concrete
 * subclass that can wrap an existing Java handle of the abstract type.
 */
using System;
using Android.OS;
using Android.Runtime;
using Java.Interop;

namespace Device.Common
{
    [Register("device/common/DecodeStateCallback", DoNotGenerateAcw = true)]
    public abstract class DecodeStateCallback : Java.Lang.Object
    {
        /// <summary>
        /// Binds this managed type to its Java class name. Every member below that reaches Java
        /// goes through this instance, which subclasses also see via the JniPeerMembers override.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("device/common/DecodeStateCallback", typeof(DecodeStateCallback));

        /// <summary>
        /// Each field stays null until its Get...Handler method is first called, then holds the
        /// wrapper created for the matching n_ function.
        /// </summary>
        static Delegate cb_deliverSelfNotification;
        static Delegate cb_getDecodeStateCallback;
        static Delegate cb_onChangedState_I;
        static Delegate cb_releaseDecodeStateCallback;
        static Delegate cb_setHandler_Landroid_os_Handler_;

        /// <summary>
        /// Handle of the Java class itself, not of any instance.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// Reports this binding's Java class and managed type to the base object, which compares
        /// them with an instance's actual type.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an already existing Java object; transfer says whether this peer takes over the
        /// given reference or leaves it with the caller.
        /// </summary>
        protected DecodeStateCallback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Creates a new Java object through its constructor taking an android.os.Handler; a null
        /// handler is sent to Java as a null reference.
        /// </summary>
        [Register(".ctor", "(Landroid/os/Handler;)V", "")]
        public unsafe DecodeStateCallback(Handler p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "(Landroid/os/Handler;)V";

            // A non-zero handle means a Java object is already attached to this peer, and
            // returning keeps a second one from being created.
            if (Handle != IntPtr.Zero)
                return;

            // One slot for the single constructor argument, allocated on the stack for the
            // duration of the call.
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
            var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), __args);
            // The handle is stored between the two creation calls so that FinishCreateInstance
            // works on this peer's Java object. TransferLocalRef lets the peer take over the local
            // reference returned by StartCreateInstance.
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
        }

        /// <summary>
        /// Same creation sequence as the Handler constructor, with no arguments and the "()V"
        /// signature.
        /// </summary>
        [Register(".ctor", "()V", "")]
        public unsafe DecodeStateCallback() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "()V";

            if (Handle != IntPtr.Zero)
                return;

            var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), null);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance(__id, this, null);
        }

        /// <summary>
        /// This handler is named in DeliverSelfNotification's Register attribute. It returns the
        /// cached wrapper through which Java reaches n_DeliverSelfNotification, creating the
        /// wrapper on first use.
        /// </summary>
        static Delegate GetDeliverSelfNotificationHandler()
        {
            if (cb_deliverSelfNotification == null)
                cb_deliverSelfNotification = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>)n_DeliverSelfNotification);
            return cb_deliverSelfNotification;
        }

        /// <summary>
        /// Looks up the managed peer without taking ownership of the caller's reference, then calls
        /// the virtual method so that a managed override's result is what Java receives.
        /// </summary>
        static bool n_DeliverSelfNotification(IntPtr jnienv, IntPtr native__this)
        {
            var __this = GetObject<DecodeStateCallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.DeliverSelfNotification();
        }

        /// <summary>
        /// The base body calls the Java method virtually; a managed subclass that overrides this
        /// replaces that call.
        /// </summary>
        [Register("deliverSelfNotification", "()Z", "GetDeliverSelfNotificationHandler")]
        public virtual unsafe bool DeliverSelfNotification()
        {
            const string __id = "deliverSelfNotification.()Z";
            return _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, null);
        }

        /// <summary>
        /// The empty handler name in the Register attribute means Java cannot route this method to
        /// managed code. The call is nonvirtual, so the Java class's own implementation runs even
        /// on a subclass, with p0 passed through unchanged.
        /// </summary>
        [Register("dispatchChangedState", "(I)V", "")]
        public unsafe void DispatchChangedState(int p0)
        {
            const string __id = "dispatchChangedState.(I)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod(__id, this, __args);
        }

        static Delegate GetGetDecodeStateCallbackHandler()
        {
            if (cb_getDecodeStateCallback == null)
                cb_getDecodeStateCallback = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetDecodeStateCallback);
            return cb_getDecodeStateCallback;
        }

        /// <summary>
        /// The returned object is turned into a local JNI reference for Java; a null result becomes
        /// a null reference.
        /// </summary>
        static IntPtr n_GetDecodeStateCallback(IntPtr jnienv, IntPtr native__this)
        {
            var __this = GetObject<DecodeStateCallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(__this.GetDecodeStateCallback());
        }

        /// <summary>
        /// GetObject takes over the local reference returned by Java, so none is left behind in the
        /// current JNI frame.
        /// </summary>
        [Register("getDecodeStateCallback", "()Ldevice/common/IDecodeStateCallback;", "GetGetDecodeStateCallbackHandler")]
        public virtual unsafe IDecodeStateCallback GetDecodeStateCallback()
        {
            const string __id = "getDecodeStateCallback.()Ldevice/common/IDecodeStateCallback;";
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
            return GetObject<IDecodeStateCallback>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate GetOnChangedState_IHandler()
        {
            if (cb_onChangedState_I == null)
                cb_onChangedState_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_OnChangedState_I);
            return cb_onChangedState_I;
        }

        /// <summary>
        /// Forwards the int unchanged to the virtual method on the managed peer.
        /// </summary>
        static void n_OnChangedState_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = GetObject<DecodeStateCallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnChangedState(p0);
        }

        /// <summary>
        /// Virtual call into Java with the same single-int argument layout as DispatchChangedState,
        /// but overridable from managed code through the handler named here.
        /// </summary>
        [Register("onChangedState", "(I)V", "GetOnChangedState_IHandler")]
        public virtual unsafe void OnChangedState(int p0)
        {
            const string __id = "onChangedState.(I)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
        }

        static Delegate GetReleaseDecodeStateCallbackHandler()
        {
            if (cb_releaseDecodeStateCallback == null)
                cb_releaseDecodeStateCallback = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_ReleaseDecodeStateCallback);
            return cb_releaseDecodeStateCallback;
        }

        /// <summary>
        /// Same shape as n_GetDecodeStateCallback: the managed result goes back to Java as a new
        /// local reference.
        /// </summary>
        static IntPtr n_ReleaseDecodeStateCallback(IntPtr jnienv, IntPtr native__this)
        {
            var __this = GetObject<DecodeStateCallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(__this.ReleaseDecodeStateCallback());
        }

        /// <summary>
        /// Same calling pattern as GetDecodeStateCallback, with a different Java method.
        /// </summary>
        [Register("releaseDecodeStateCallback", "()Ldevice/common/IDecodeStateCallback;", "GetReleaseDecodeStateCallbackHandler")]
        public virtual unsafe IDecodeStateCallback ReleaseDecodeStateCallback()
        {
            const string __id = "releaseDecodeStateCallback.()Ldevice/common/IDecodeStateCallback;";
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
            return GetObject<IDecodeStateCallback>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate GetSetHandler_Landroid_os_Handler_Handler()
        {
            if (cb_setHandler_Landroid_os_Handler_ == null)
                cb_setHandler_Landroid_os_Handler_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetHandler_Landroid_os_Handler_);
            return cb_setHandler_Landroid_os_Handler_;
        }

        /// <summary>
        /// Both the receiver and the Handler argument are borrowed from the Java caller, so neither
        /// lookup takes ownership of its reference.
        /// </summary>
        static void n_SetHandler_Landroid_os_Handler_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = GetObject<DecodeStateCallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = GetObject<Handler>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetHandler(p0);
        }

        /// <summary>
        /// A null handler is passed to Java as a null reference, the same as in the constructor.
        /// </summary>
        [Register("setHandler", "(Landroid/os/Handler;)V", "GetSetHandler_Landroid_os_Handler_Handler")]
        public virtual unsafe void SetHandler(Handler p0)
        {
            const string __id = "setHandler.(Landroid/os/Handler;)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
            _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
        }

        /// <summary>
        /// Wraps the nested Java class that implements Runnable. Because the class is sealed and
        /// its members register no handlers, Java calls to it are never routed to managed code.
        /// </summary>
        [Register("device/common/DecodeStateCallback$NotificationRunnable", DoNotGenerateAcw = true)]
        public sealed class NotificationRunnable : Java.Lang.Object, Java.Lang.IRunnable
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("device/common/DecodeStateCallback$NotificationRunnable", typeof(NotificationRunnable));

            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            internal NotificationRunnable(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Creates the nested runnable with the outer instance first and the int second,
            /// matching the two argument slots below.
            /// </summary>
            [Register(".ctor", "(Ldevice/common/DecodeStateCallback;I)V", "")]
            public unsafe NotificationRunnable(DecodeStateCallback __self, int p1) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // Built at run time from the declaring type's JNI name. Because the class is
                // sealed, GetType().DeclaringType is DecodeStateCallback, so the string becomes
                // "(Ldevice/common/DecodeStateCallback;I)V", the same signature as the Register
                // attribute.
                string __id = "(L" + JNIEnv.GetJniName(GetType().DeclaringType) + ";I)V";

                if (Handle != IntPtr.Zero)
                    return;

                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(__self == null ? IntPtr.Zero : __self.Handle);
                __args[1] = new JniArgumentValue(p1);
                var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), __args);
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
            }

            /// <summary>
            /// Dispatches the call through the Java object rather than running any managed body.
            /// </summary>
            [Register("run", "()V", "")]
            public unsafe void Run()
            {
                const string __id = "run.()V";
                _members.InstanceMethods.InvokeAbstractVoidMethod(__id, this, null);
            }
        }

        /// <summary>
        /// Wraps the nested Transport class. It is created from a DecodeStateCallback, which is
        /// passed to Java as a null reference when null.
        /// </summary>
        [Register("device/common/DecodeStateCallback$Transport", DoNotGenerateAcw = true)]
        public sealed class Transport : DecodeStateCallbackStub
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("device/common/DecodeStateCallback$Transport", typeof(Transport));

            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            internal Transport(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            [Register(".ctor", "(Ldevice/common/DecodeStateCallback;)V", "")]
            public unsafe Transport(DecodeStateCallback p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string __id = "(Ldevice/common/DecodeStateCallback;)V";

                if (Handle != IntPtr.Zero)
                    return;

                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
                var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), __args);
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
            }

            /// <summary>
            /// Overrides the base method but still calls the Java implementation; the empty handler
            /// name keeps Java from routing this back to managed code.
            /// </summary>
            [Register("onChangedState", "(I)V", "")]
            public override unsafe void OnChangedState(int p0)
            {
                const string __id = "onChangedState.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(p0);
                _members.InstanceMethods.InvokeAbstractVoidMethod(__id, this, __args);
            }

            /// <summary>
            /// Returns nothing, unlike the outer class's method with the same name, matching its
            /// "()V" signature.
            /// </summary>
            [Register("releaseDecodeStateCallback", "()V", "")]
            public unsafe void ReleaseDecodeStateCallback()
            {
                const string __id = "releaseDecodeStateCallback.()V";
                _members.InstanceMethods.InvokeAbstractVoidMethod(__id, this, null);
            }
        }
    }

    /// <summary>
    /// Non-abstract subclass registered to the same Java class, so an existing Java handle of the
    /// abstract type can be wrapped in a managed object.
    /// </summary>
    [Register("device/common/DecodeStateCallback", DoNotGenerateAcw = true)]
    internal class DecodeStateCallbackInvoker : DecodeStateCallback
    {
        /// <summary>
        /// A separate instance keyed to the invoker type, so ManagedPeerType reports the invoker
        /// rather than the abstract class.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("device/common/DecodeStateCallback", typeof(DecodeStateCallbackInvoker));

        public DecodeStateCallbackInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        /// <summary>
        /// Overridden so that calls made through an invoker resolve against the invoker's own
        /// members.
        /// </summary>
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }
    }
}
