/*
 * Binds the Java TrackedBarcodeAugmenter class. Each managed A, B or D forwards to the Java method
 * with that short name and the signature given in its Register attribute, and callers pick among
 * the A overloads by argument types. Three methods, A(), A(TrackedBarcode, View) and B(), are
 * virtual and registered with a connector, so Java can call back into managed overrides. Each
 * connector lazily builds a cached delegate around a static n_ method, which wraps the native
 * handles and calls the virtual method. The remaining methods are non-virtual instance calls plus
 * one static call.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Barcode.Internal.Module.Tracking.UI.Overlay
{
    [Register("com/evsanix/datacapture/barcode/internal/module/tracking/ui/overlay/TrackedBarcodeAugmenter", DoNotGenerateAcw = true)]
    public class TrackedBarcodeAugmenter : Java.Lang.Object
    {
        internal static readonly JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/barcode/internal/module/tracking/ui/overlay/TrackedBarcodeAugmenter", typeof(TrackedBarcodeAugmenter));

        /// <summary>
        /// Delegate caches, one for each overridable method. Each is filled by its handler on first
        /// request and reused afterwards.
        /// </summary>
        static Delegate cb_a;
        static Delegate cb_a_Lcom_evsanix_datacapture_barcode_tracking_data_TrackedBarcode_Landroid_view_View_;
        static Delegate cb_b;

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

        /// <summary>
        /// There is no public constructor, so instances arise from the runtime wrapping Java
        /// references or from subclass constructors.
        /// </summary>
        protected TrackedBarcodeAugmenter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        static Delegate GetAHandler()
        {
            // Built once, on the first lookup through the "GetAHandler" connector, and stored in
            // cb_a so later lookups return the same delegate.
            if (cb_a == null)
            {
                cb_a = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr>(n_A));
            }
            return cb_a;
        }

        /// <summary>
        /// Entry point when Java calls a(). DoNotTransfer leaves ownership of the calling object's
        /// reference with Java, and the call dispatches to the virtual A so a managed override
        /// runs.
        /// </summary>
        static void n_A(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<TrackedBarcodeAugmenter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.A();
        }

        [Register("a", "()V", "GetAHandler")]
        public virtual unsafe void A()
        {
            const string __id = "a.()V";
            // The call is made virtually, so the Java side dispatches to whichever override of a()
            // the object's class provides.
            _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
        }

        /// <summary>
        /// A static helper that passes a View, or a null reference when p0 is null, and wraps the
        /// returned Size2 with ownership of the local reference.
        /// </summary>
        [Register("a", "(Landroid/view/View;)Lcom/evsanix/datacapture/core/common/geometry/Size2;", "")]
        protected static unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Size2 A(global::Android.Views.View p0)
        {
            const string __id = "a.(Landroid/view/View;)Lcom/evsanix/datacapture/core/common/geometry/Size2;";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((Java.Lang.Object)p0).Handle);
            var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
            return Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Size2>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate GetA_Lcom_evsanix_datacapture_barcode_tracking_data_TrackedBarcode_Landroid_view_View_Handler()
        {
            // The same lazy caching as GetAHandler, here for the two-argument callback named by
            // this handler's Register attribute.
            if (cb_a_Lcom_evsanix_datacapture_barcode_tracking_data_TrackedBarcode_Landroid_view_View_ == null)
            {
                cb_a_Lcom_evsanix_datacapture_barcode_tracking_data_TrackedBarcode_Landroid_view_View_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr>(n_A_Lcom_evsanix_datacapture_barcode_tracking_data_TrackedBarcode_Landroid_view_View_));
            }
            return cb_a_Lcom_evsanix_datacapture_barcode_tracking_data_TrackedBarcode_Landroid_view_View_;
        }

        static void n_A_Lcom_evsanix_datacapture_barcode_tracking_data_TrackedBarcode_Landroid_view_View_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            // All three handles are wrapped without taking ownership, because the references
            // belong to the Java caller for the duration of the callback.
            var __this = Java.Lang.Object.GetObject<TrackedBarcodeAugmenter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Tracking.Data.TrackedBarcode>(native_p0, JniHandleOwnership.DoNotTransfer);
            var p1 = Java.Lang.Object.GetObject<global::Android.Views.View>(native_p1, JniHandleOwnership.DoNotTransfer);
            __this.A(p0, p1);
        }

        /// <summary>
        /// Virtual, with a connector, so a managed subclass can override how a tracked barcode and
        /// its View are handled when Java calls a.
        /// </summary>
        [Register("a", "(Lcom/evsanix/datacapture/barcode/tracking/data/TrackedBarcode;Landroid/view/View;)V", "GetA_Lcom_evsanix_datacapture_barcode_tracking_data_TrackedBarcode_Landroid_view_View_Handler")]
        public virtual unsafe void A(global::Evsanix.DataCapture.Barcode.Tracking.Data.TrackedBarcode p0, global::Android.Views.View p1)
        {
            const string __id = "a.(Lcom/evsanix/datacapture/barcode/tracking/data/TrackedBarcode;Landroid/view/View;)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue[2];
            __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : p0.Handle);
            __args[1] = new JniArgumentValue((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object)p1).Handle);
            _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
        }

        /// <summary>
        /// There is no connector and the call is non-virtual, so this class's Java implementation
        /// runs directly and managed code cannot override it.
        /// </summary>
        [Register("a", "(Lcom/evsanix/datacapture/barcode/tracking/data/TrackedBarcode;Lcom/evsanix/datacapture/core/common/geometry/Anchor;)V", "")]
        public unsafe void A(global::Evsanix.DataCapture.Barcode.Tracking.Data.TrackedBarcode p0, global::Evsanix.DataCapture.Core.Common.Geometry.Anchor p1)
        {
            const string __id = "a.(Lcom/evsanix/datacapture/barcode/tracking/data/TrackedBarcode;Lcom/evsanix/datacapture/core/common/geometry/Anchor;)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue[2];
            __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : p0.Handle);
            __args[1] = new JniArgumentValue((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object)p1).Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod(__id, this, __args);
        }

        /// <summary>
        /// Same shape as the Anchor overload, but positions by a PointWithUnit; both arguments may
        /// be null and are then passed as null references.
        /// </summary>
        [Register("a", "(Lcom/evsanix/datacapture/barcode/tracking/data/TrackedBarcode;Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V", "")]
        public unsafe void A(global::Evsanix.DataCapture.Barcode.Tracking.Data.TrackedBarcode p0, global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit p1)
        {
            const string __id = "a.(Lcom/evsanix/datacapture/barcode/tracking/data/TrackedBarcode;Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue[2];
            __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : p0.Handle);
            __args[1] = new JniArgumentValue((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object)p1).Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod(__id, this, __args);
        }

        /// <summary>
        /// Sends a Point, a PointWithUnit and a Size2 to Java and wraps the resulting Point, owning
        /// its local reference.
        /// </summary>
        [Register("a", "(Lcom/evsanix/datacapture/core/common/geometry/Point;Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;Lcom/evsanix/datacapture/core/common/geometry/Size2;)Lcom/evsanix/datacapture/core/common/geometry/Point;", "")]
        protected unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Point A(global::Evsanix.DataCapture.Core.Common.Geometry.Point p0, global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit p1, global::Evsanix.DataCapture.Core.Common.Geometry.Size2 p2)
        {
            const string __id = "a.(Lcom/evsanix/datacapture/core/common/geometry/Point;Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;Lcom/evsanix/datacapture/core/common/geometry/Size2;)Lcom/evsanix/datacapture/core/common/geometry/Point;";
            JniArgumentValue* __args = stackalloc JniArgumentValue[3];
            __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((Java.Lang.Object)p0).Handle);
            __args[1] = new JniArgumentValue((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object)p1).Handle);
            __args[2] = new JniArgumentValue((p2 == null) ? IntPtr.Zero : ((Java.Lang.Object)p2).Handle);
            var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, __args);
            return Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Point>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Each Iterable is cast to Java.Lang.Object to read its JNI handle, and null arguments
        /// become null references.
        /// </summary>
        [Register("a", "(Ljava/lang/Iterable;Ljava/lang/Iterable;Ljava/lang/Iterable;)V", "")]
        public unsafe void A(Java.Lang.IIterable p0, Java.Lang.IIterable p1, Java.Lang.IIterable p2)
        {
            const string __id = "a.(Ljava/lang/Iterable;Ljava/lang/Iterable;Ljava/lang/Iterable;)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue[3];
            __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((Java.Lang.Object)p0).Handle);
            __args[1] = new JniArgumentValue((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object)p1).Handle);
            __args[2] = new JniArgumentValue((p2 == null) ? IntPtr.Zero : ((Java.Lang.Object)p2).Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod(__id, this, __args);
        }

        /// <summary>
        /// The same lazy caching for the b() callback, stored in cb_b.
        /// </summary>
        static Delegate GetBHandler()
        {
            if (cb_b == null)
            {
                cb_b = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr>(n_B));
            }
            return cb_b;
        }

        static void n_B(IntPtr jnienv, IntPtr native__this)
        {
            // Wraps the calling Java object and dispatches to the virtual B, so a managed override
            // receives the call.
            var __this = Java.Lang.Object.GetObject<TrackedBarcodeAugmenter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.B();
        }

        [Register("b", "()V", "GetBHandler")]
        public virtual unsafe void B()
        {
            const string __id = "b.()V";
            _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
        }

        /// <summary>
        /// D has no connector and is called non-virtually, so managed subclasses cannot intercept
        /// it.
        /// </summary>
        [Register("d", "()V", "")]
        public unsafe void D()
        {
            const string __id = "d.()V";
            _members.InstanceMethods.InvokeNonvirtualVoidMethod(__id, this, null);
        }
    }
}
