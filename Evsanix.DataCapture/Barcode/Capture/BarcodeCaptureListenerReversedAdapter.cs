/*
 * Presents a Java listener object as a managed NativeBarcodeCaptureListener, so barcode capture
 * events can be routed through it. The public constructor passes a listener, a BarcodeCapture and
 * a proxy cache to a Java constructor as JNI handles. The other constructor wraps a Java object
 * that already exists. Each of the four event overrides packs its arguments into a JNI argument
 * array and calls the same-named Java method on this object nonvirtually, so the Java
 * implementation handles the event. All instances share the static _members for class lookup and
 * method calls.
 */
using System;
using Android.Runtime;
using Com.Evsanix.Datacapture.Barcode.Internal.Module.Capture;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.Data;
using Com.Evsanix.Datacapture.Tools.Internal.Sdk;
using Java.Interop;

namespace Evsanix.DataCapture.Barcode.Capture
{
    /// <summary>
    /// DoNotGenerateAcw means no Java wrapper class is produced for this type, so the named Java
    /// class must already exist.
    /// </summary>
    [global::Android.Runtime.Register("com/evsanix/datacapture/barcode/capture/BarcodeCaptureListenerReversedAdapter", DoNotGenerateAcw = true)]
    internal sealed class BarcodeCaptureListenerReversedAdapter : NativeBarcodeCaptureListener
    {
        public override JniPeerMembers JniPeerMembers => _members;

        /// <summary>
        /// Binds this type to its Java class, and every JNI call below resolves its method ID
        /// through this one shared object. The new modifier hides the base class's own _members.
        /// </summary>
        internal new static readonly JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/barcode/capture/BarcodeCaptureListenerReversedAdapter", typeof(BarcodeCaptureListenerReversedAdapter));
        internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;
        protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;
        protected override Type ThresholdType => _members.ManagedPeerType;

        /// <summary>
        /// Wraps an existing Java reference without creating an object; transfer decides how the
        /// wrapper treats that reference.
        /// </summary>
        internal BarcodeCaptureListenerReversedAdapter(global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [global::Android.Runtime.Register(".ctor", "(Lcom/evsanix/datacapture/barcode/capture/BarcodeCaptureListener;Lcom/evsanix/datacapture/barcode/capture/BarcodeCapture;Lcom/evsanix/datacapture/tools/internal/sdk/ProxyCache;)V", "")]
        public unsafe BarcodeCaptureListenerReversedAdapter(IBarcodeCaptureListener? _BarcodeCaptureListener, BarcodeCapture? _BarcodeCapture, IProxyCache? proxyCache) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero handle means a Java peer is already attached to this instance, so no
            // second Java object is created.
            if ((Handle != IntPtr.Zero)) return;

            const string __id = "(Lcom/evsanix/datacapture/barcode/capture/BarcodeCaptureListener;Lcom/evsanix/datacapture/barcode/capture/BarcodeCapture;Lcom/evsanix/datacapture/tools/internal/sdk/ProxyCache;)V";
            var __args = stackalloc JniArgumentValue[3];
            // A null argument becomes IntPtr.Zero, which Java receives as null. The listener and
            // proxy cache are cast to Java.Lang.Object to reach Handle, so an implementation not
            // derived from it makes the cast throw InvalidCastException.
            __args[0] = new JniArgumentValue(_BarcodeCaptureListener == null ? IntPtr.Zero : ((global::Java.Lang.Object)_BarcodeCaptureListener).Handle);
            // Casting to object forces a plain reference comparison and bypasses any == operator
            // defined on the type.
            __args[1] = new JniArgumentValue((object)_BarcodeCapture == null ? IntPtr.Zero : _BarcodeCapture.Handle);
            __args[2] = new JniArgumentValue((object)proxyCache == null ? IntPtr.Zero : ((global::Java.Lang.Object)proxyCache).Handle);
            // StartCreateInstance produces the Java object, SetHandle attaches it to this wrapper
            // and takes over the local reference, and FinishCreateInstance completes construction
            // with the same arguments. Keep this order, because the last step needs the handle
            // that SetHandle set.
            var __r = _members.InstanceMethods.StartCreateInstance(__id, ((object)this).GetType(), __args);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
        }

        [global::Android.Runtime.Register("onObservationStarted", "(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCapture;)V", "")]
        public sealed override unsafe void OnObservationStarted(NativeBarcodeCapture? mode)
        {
            const string __id = "onObservationStarted.(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCapture;)V";
            var __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue((object)mode == null ? IntPtr.Zero : mode.Handle);
            // A nonvirtual call runs the implementation in the Java class bound in _members, not
            // an override in a Java subclass. Sealed also blocks managed overrides.
            _members.InstanceMethods.InvokeNonvirtualVoidMethod(__id, this, __args);
        }

        [global::Android.Runtime.Register("onObservationStopped", "(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCapture;)V", "")]
        public sealed override unsafe void OnObservationStopped(NativeBarcodeCapture? mode)
        {
            const string __id = "onObservationStopped.(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCapture;)V";
            var __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue((object)mode == null ? IntPtr.Zero : mode.Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod(__id, this, __args);
        }

        [global::Android.Runtime.Register("onScan", "(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCapture;Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCaptureSession;Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;)V", "")]
        public sealed override unsafe void OnScan(NativeBarcodeCapture? mode, NativeBarcodeCaptureSession? session, NativeFrameData? data)
        {
            const string __id = "onScan.(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCapture;Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCaptureSession;Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;)V";
            var __args = stackalloc JniArgumentValue[3];
            __args[0] = new JniArgumentValue((object)mode == null ? IntPtr.Zero : mode.Handle);
            __args[1] = new JniArgumentValue((object)session == null ? IntPtr.Zero : session.Handle);
            // data is cast to Java.Lang.Object to reach its Handle, so a value not derived from it
            // throws InvalidCastException.
            __args[2] = new JniArgumentValue((object)data == null ? IntPtr.Zero : ((global::Java.Lang.Object)data).Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod(__id, this, __args);
        }

        [global::Android.Runtime.Register("onUpdate", "(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCapture;Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCaptureSession;Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;)V", "")]
        public sealed override unsafe void OnUpdate(NativeBarcodeCapture? mode, NativeBarcodeCaptureSession? session, NativeFrameData? data)
        {
            const string __id = "onUpdate.(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCapture;Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCaptureSession;Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;)V";
            var __args = stackalloc JniArgumentValue[3];
            __args[0] = new JniArgumentValue((object)mode == null ? IntPtr.Zero : mode.Handle);
            __args[1] = new JniArgumentValue((object)session == null ? IntPtr.Zero : session.Handle);
            __args[2] = new JniArgumentValue((object)data == null ? IntPtr.Zero : ((global::Java.Lang.Object)data).Handle);
            // Same forwarding as OnScan, but with the onUpdate signature. The argument order of
            // mode, session and data must match the signature in __id.
            _members.InstanceMethods.InvokeNonvirtualVoidMethod(__id, this, __args);
        }
    }
}
