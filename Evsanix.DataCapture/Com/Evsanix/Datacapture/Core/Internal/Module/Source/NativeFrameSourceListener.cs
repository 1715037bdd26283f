/*
 * Binds an abstract Java listener with four callbacks (frame output, observation start,
 * observation stop and state change) so managed code can implement it and receive calls from Java.
 * Java reaches each callback through a static n_ handler, which the runtime obtains from the
 * connector method named in the Register attribute. The handler wraps the raw JNI handles into
 * managed peers and calls the abstract override. When Java hands over a listener with no managed
 * subclass, NativeFrameSourceListenerInvoker wraps it, and its overrides call the Java
 * implementation instead.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.Data;
using Java.Interop;
using Evsanix.DataCapture.Core.Source;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Source
{
    /// <summary>
    /// Registered against the Java listener class. DoNotGenerateAcw keeps this abstract type from
    /// producing its own Java wrapper, while a managed subclass passes its own runtime type to the
    /// constructor below.
    /// </summary>
    [global::Android.Runtime.Register("com/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener", DoNotGenerateAcw = true)]
    public abstract class NativeFrameSourceListener : global::Java.Lang.Object
    {
        /// <summary>
        /// Cache of the Java class and method IDs for this listener type. The class_ref member, the
        /// threshold members and the default constructor all use it.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener", typeof(NativeFrameSourceListener));

        internal static new IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used to wrap an existing Java object without running a Java constructor. It is
        /// protected, so only subclasses, including the invoker, can bind a handle this way.
        /// </summary>
        protected NativeFrameSourceListener(IntPtr javaReference, JniHandleOwnership transfer) : 
                base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Creates a Java listener for a managed subclass. The early return skips creation when the
        /// base call has already bound a handle.
        /// </summary>
        [Register(".ctor", "()V", "")]
        public unsafe NativeFrameSourceListener() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            // GetType() is the concrete managed subclass, so the Java instance is created for that
            // subclass's peer class rather than for the abstract base.
            JniObjectReference reference = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            // Ownership of the new reference moves to this peer before FinishCreateInstance. This
            // way a callback fired during Java construction already finds the managed object.
            SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        /// <summary>
        /// Holds the wrapped delegate for onFrameOutputAndroid. The static field keeps it
        /// reachable, so the garbage collector cannot reclaim a delegate that native code still
        /// points to, and repeated lookups reuse one instance.
        /// </summary>
        static Delegate cb_onFrameOutputAndroid_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_;

        /// <summary>
        /// Called from Java with the frame source and the frame data. The third Register argument
        /// names the connector method that the runtime calls to get the native handler.
        /// </summary>
        [Register("onFrameOutputAndroid", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;)V", "GetOnFrameOutputAndroid_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Handler")]
        public abstract void OnFrameOutputAndroid(global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData p1);

        /// <summary>
        /// Builds the delegate on the first call only, by wrapping the static handler with
        /// JNINativeWrapper.CreateDelegate. The Action type arguments must match the handler's four
        /// IntPtr parameters: JNI env, this, p0 and p1.
        /// </summary>
        static Delegate GetOnFrameOutputAndroid_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Handler()
        {
            if (cb_onFrameOutputAndroid_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_ == null)
                cb_onFrameOutputAndroid_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, IntPtr>)n_OnFrameOutputAndroid_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_);
            return cb_onFrameOutputAndroid_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_;
        }

        /// <summary>
        /// Entry point from Java. It resolves the listener peer for the receiving object and peers
        /// for both arguments, then dispatches to the subclass override. DoNotTransfer is used
        /// because these references belong to the JNI call, so the managed wrappers must not
        /// release them.
        /// </summary>
        static void n_OnFrameOutputAndroid_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // A null Java argument arrives as a zero handle and becomes null, so overrides can
            // receive a null p0 or p1.
            var p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource>(native_p0, JniHandleOwnership.DoNotTransfer);
            var p1 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData>(native_p1, JniHandleOwnership.DoNotTransfer);
            __this.OnFrameOutputAndroid(p0, p1);
        }

        static Delegate cb_onObservationStarted_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_;

        /// <summary>
        /// Same wiring as the frame callback but with one argument: a connector, a cached delegate,
        /// and a static handler that unwraps the frame source.
        /// </summary>
        [Register("onObservationStarted", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;)V", "GetOnObservationStarted_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Handler")]
        public abstract void OnObservationStarted(global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource p0);

        /// <summary>
        /// There are three IntPtr parameters here (env, this and p0), so the cast is to
        /// Action&lt;IntPtr, IntPtr, IntPtr&gt;; a mismatch with the handler's parameter list would
        /// not compile.
        /// </summary>
        static Delegate GetOnObservationStarted_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Handler()
        {
            if (cb_onObservationStarted_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_ == null)
                cb_onObservationStarted_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_OnObservationStarted_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_);
            return cb_onObservationStarted_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_;
        }

        static void n_OnObservationStarted_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.OnObservationStarted(p0);
        }

        static Delegate cb_onObservationStopped_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_;

        /// <summary>
        /// Mirrors OnObservationStarted, with the same single-argument connector, delegate cache
        /// and handler.
        /// </summary>
        [Register("onObservationStopped", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;)V", "GetOnObservationStopped_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Handler")]
        public abstract void OnObservationStopped(global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource p0);

        static Delegate GetOnObservationStopped_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Handler()
        {
            if (cb_onObservationStopped_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_ == null)
                cb_onObservationStopped_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_OnObservationStopped_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_);
            return cb_onObservationStopped_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_;
        }

        static void n_OnObservationStopped_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.OnObservationStopped(p0);
        }

        static Delegate cb_onStateChanged_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Lcom_evsanix_datacapture_core_source_FrameSourceState_;

        /// <summary>
        /// Delivers the new state. FrameSourceState is passed as a Java object reference, not an
        /// int, so the handler unwraps it with GetObject just like the frame source.
        /// </summary>
        [Register("onStateChanged", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;Lcom/evsanix/datacapture/core/source/FrameSourceState;)V", "GetOnStateChanged_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Lcom_evsanix_datacapture_core_source_FrameSourceState_Handler")]
        public abstract void OnStateChanged(global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource p0, FrameSourceState p1);

        static Delegate GetOnStateChanged_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Lcom_evsanix_datacapture_core_source_FrameSourceState_Handler()
        {
            if (cb_onStateChanged_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Lcom_evsanix_datacapture_core_source_FrameSourceState_ == null)
                cb_onStateChanged_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Lcom_evsanix_datacapture_core_source_FrameSourceState_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, IntPtr>)n_OnStateChanged_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Lcom_evsanix_datacapture_core_source_FrameSourceState_);
            return cb_onStateChanged_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Lcom_evsanix_datacapture_core_source_FrameSourceState_;
        }

        static void n_OnStateChanged_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Lcom_evsanix_datacapture_core_source_FrameSourceState_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource>(native_p0, JniHandleOwnership.DoNotTransfer);
            // A zero state handle becomes a null FrameSourceState before the override is called.
            var p1 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.FrameSourceState>(native_p1, JniHandleOwnership.DoNotTransfer);
            __this.OnStateChanged(p0, p1);
        }
    }

    /// <summary>
    /// Concrete wrapper for Java listener objects that have no managed subclass. It is registered
    /// under the same Java class name as the abstract type.
    /// </summary>
    [global::Android.Runtime.Register("com/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener", DoNotGenerateAcw = true)]
    internal class NativeFrameSourceListenerInvoker : NativeFrameSourceListener
    {
        /// <summary>
        /// Separate cache keyed to the invoker type. The new modifier hides the base field, so the
        /// invoker's method calls resolve through this instance.
        /// </summary>
        internal static new readonly JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener", typeof(NativeFrameSourceListenerInvoker));

        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Only wraps a handle it is given. No constructor here creates a Java object.
        /// </summary>
        public NativeFrameSourceListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        /// <summary>
        /// Sends both arguments to the Java object's own onFrameOutputAndroid, so the Java
        /// implementation runs. Null arguments go across as Java null.
        /// </summary>
        [Register("onFrameOutputAndroid", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;)V", "GetOnFrameOutputAndroid_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Handler")]
        public override unsafe void OnFrameOutputAndroid(global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData p1)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[2];
            __args[0] = new JniArgumentValue(((object)p0) == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            __args[1] = new JniArgumentValue(((object)p1) == null ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
            // InvokeAbstractVoidMethod looks up the method ID in the invoker's cache and calls it
            // with virtual dispatch, unlike the nonvirtual calls used by NativeCameraSettings.
            _members.InstanceMethods.InvokeAbstractVoidMethod("onFrameOutputAndroid.(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;)V", this, __args);
        }

        /// <summary>
        /// Single-argument form of the same forwarding to the Java implementation.
        /// </summary>
        [Register("onObservationStarted", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;)V", "GetOnObservationStarted_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Handler")]
        public override unsafe void OnObservationStarted(global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource p0)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(((object)p0) == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            _members.InstanceMethods.InvokeAbstractVoidMethod("onObservationStarted.(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;)V", this, __args);
        }

        /// <summary>
        /// Forwards the stop notification to the Java implementation in the same way as the start
        /// notification.
        /// </summary>
        [Register("onObservationStopped", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;)V", "GetOnObservationStopped_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Handler")]
        public override unsafe void OnObservationStopped(global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource p0)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(((object)p0) == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            _members.InstanceMethods.InvokeAbstractVoidMethod("onObservationStopped.(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;)V", this, __args);
        }

        [Register("onStateChanged", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;Lcom/evsanix/datacapture/core/source/FrameSourceState;)V", "GetOnStateChanged_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Lcom_evsanix_datacapture_core_source_FrameSourceState_Handler")]
        public override unsafe void OnStateChanged(global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource p0, FrameSourceState p1)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[2];
            __args[0] = new JniArgumentValue(((object)p0) == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            // The state goes across as an object handle, matching the object type given for
            // FrameSourceState in the signature.
            __args[1] = new JniArgumentValue(((object)p1) == null ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
            _members.InstanceMethods.InvokeAbstractVoidMethod("onStateChanged.(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;Lcom/evsanix/datacapture/core/source/FrameSourceState;)V", this, __args);
        }
    }
}
