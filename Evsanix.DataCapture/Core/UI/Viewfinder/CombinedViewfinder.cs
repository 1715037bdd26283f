/*
 * Wraps the Java CombinedViewfinder, which collects other viewfinders through add and remove calls
 * and itself implements IViewfinder, so it can be passed wherever one is expected. A managed
 * instance is created either empty or around a NativeCombinedViewfinder object. After that,
 * AddViewfinder, RemoveViewfinder and RemoveAll call the Java methods of the same names on this
 * object. _impl and _viewfinderImpl return the native objects behind it. Every call goes through
 * the shared _members table and passes managed objects as their Java handles.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI.Viewfinder
{
    [Android.Runtime.Register("com/evsanix/datacapture/core/ui/viewfinder/CombinedViewfinder", DoNotGenerateAcw=true)]
    public sealed class CombinedViewfinder : global::Java.Lang.Object, global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder
    {
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }
        /// <summary>
        /// ThresholdClass and ThresholdType tell the runtime which Java class and managed type this
        /// wrapper maps to.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }
        /// <summary>
        /// Used by the runtime to wrap an existing Java CombinedViewfinder; transfer says whether
        /// this wrapper takes over javaReference.
        /// </summary>
        internal CombinedViewfinder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe CombinedViewfinder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // If the runtime has already bound this wrapper to a Java object, returning avoids
            // creating a second Java instance.
            if (Handle != IntPtr.Zero)
                return;

            // Creates the Java object with no arguments, takes its reference and then runs the
            // Java constructor; the handle has to be set before FinishCreateInstance.
            var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }
        [global::Android.Runtime.Register (".ctor", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeCombinedViewfinder;)V", "")]
        internal unsafe CombinedViewfinder (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeCombinedViewfinder impl) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Same guard as in the public constructor.
            if (Handle != IntPtr.Zero)
                return;

            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // A null impl is passed as a null Java reference, and what follows from that is
            // decided by the Java constructor.
            __args [0] = new JniArgumentValue ((impl == null) ? IntPtr.Zero : ((global::Java.Lang.Object) impl).Handle);
            var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeCombinedViewfinder;)V", GetType (), __args);
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("(Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeCombinedViewfinder;)V", this, __args);
        }

        [global::Android.Runtime.Register ("_impl", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeCombinedViewfinder;", "")]
        internal unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeCombinedViewfinder _impl ()
        {
            // Each call asks the Java object again and wraps the reference it returns, so no
            // native object is cached here.
            return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeCombinedViewfinder> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("_impl.()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeCombinedViewfinder;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        [global::Android.Runtime.Register ("_viewfinderImpl", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;", "")]
        public unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder _viewfinderImpl ()
        {
            // Like _impl, but returns the NativeViewfinder form, and it is public while _impl is
            // internal.
            return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("_viewfinderImpl.()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        [global::Android.Runtime.Register ("addViewfinder", "(Lcom/evsanix/datacapture/core/ui/viewfinder/Viewfinder;)V", "")]
        public unsafe void AddViewfinder (global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder viewfinder)
        {
            const string __id = "addViewfinder.(Lcom/evsanix/datacapture/core/ui/viewfinder/Viewfinder;)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // The viewfinder is cast to Java.Lang.Object to reach its handle, so an IViewfinder
            // that is not a Java.Lang.Object throws InvalidCastException here; null goes through
            // as a null reference.
            __args [0] = new JniArgumentValue ((viewfinder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewfinder).Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
        }

        [global::Android.Runtime.Register ("addViewfinder", "(Lcom/evsanix/datacapture/core/ui/viewfinder/Viewfinder;Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V", "")]
        public unsafe void AddViewfinder (global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder viewfinder, global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit pointOfInterest)
        {
            const string __id = "addViewfinder.(Lcom/evsanix/datacapture/core/ui/viewfinder/Viewfinder;Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue ((viewfinder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewfinder).Handle);
            // pointOfInterest is handled the same way as the viewfinder, and the two are passed in
            // the order of the JNI signature, viewfinder first.
            __args [1] = new JniArgumentValue ((pointOfInterest == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pointOfInterest).Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
        }

        [global::Android.Runtime.Register ("removeAll", "()V", "")]
        public unsafe void RemoveAll ()
        {
            const string __id = "removeAll.()V";
            _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
        }

        [global::Android.Runtime.Register ("removeViewfinder", "(Lcom/evsanix/datacapture/core/ui/viewfinder/Viewfinder;)V", "")]
        public unsafe void RemoveViewfinder (global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder viewfinder)
        {
            const string __id = "removeViewfinder.(Lcom/evsanix/datacapture/core/ui/viewfinder/Viewfinder;)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // The null and cast rules match AddViewfinder.
            __args [0] = new JniArgumentValue ((viewfinder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewfinder).Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Lookup table keyed by the Java class name; every constructor and method above resolves
        /// its Java member through it.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/viewfinder/CombinedViewfinder", typeof (CombinedViewfinder));
    }
}
