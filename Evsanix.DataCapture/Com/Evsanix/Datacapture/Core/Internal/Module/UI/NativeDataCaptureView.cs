/*
 * Binds a Java data-capture view class so that .NET code can both call it and subclass it. Each
 * Java method appears as an abstract managed member whose Register attribute gives the Java name,
 * its JNI signature and a connector name. The connector is a static method that lazily builds and
 * caches a delegate to an n_ trampoline. When Java invokes the method on an object backed by a
 * managed subclass, the trampoline wraps the raw JNI handles as managed objects without taking
 * ownership of them. It then calls the abstract member and turns any object result back into a
 * local JNI reference. The shared _members lookup supplies the Java class handle and the method
 * lookup that the constructor and the static Create factory use.
 */
using System;
using Android.Runtime;
using Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.UI;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Overlay;
using Java.Interop;
using Java.Lang;
using Evsanix.DataCapture.Core.Common.Geometry;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI
{
    /// <summary>
    /// Maps this type to the Java class of the same path. DoNotGenerateAcw tells the Android build
    /// that the Java class already exists, so no Java wrapper is emitted for this abstract type
    /// itself. Managed subclasses of it still get their own Java wrapper class, which routes the
    /// overridden Java methods to the trampolines below.
    /// </summary>
    [Register("com/evsanix/datacapture/core/internal/module/ui/NativeDataCaptureView", DoNotGenerateAcw = true)]
    public abstract class NativeDataCaptureView : global::Java.Lang.Object
    {
        /// <summary>
        /// A single lookup object for the Java class, shared by every instance and by the static
        /// factory. ThresholdClass, ThresholdType, JniPeerMembers and class_ref all read from it,
        /// so the Java name here must stay identical to the one in the Register attribute on the
        /// class.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/core/internal/module/ui/NativeDataCaptureView", typeof(NativeDataCaptureView));
        /// <summary>
        /// The getter and setter map to Java getDataCaptureContext and setDataCaptureContext. The
        /// runtime finds each connector by its string name, so renaming a handler method below
        /// without updating the string breaks the Java-to-managed link only at run time, not at
        /// build time.
        /// </summary>
        public abstract NativeDataCaptureContext DataCaptureContext
        {
            // The signatures use JNI notation: "()L...;" takes nothing and returns an object of
            // the named class, and "(L...;)V" takes one such object and returns void.
            [Register("getDataCaptureContext", "()Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;", "GetGetDataCaptureContextHandler")] get; [Register("setDataCaptureContext", "(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;)V", "GetSetDataCaptureContext_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_Handler")] set;
        }
        /// <summary>
        /// Bound to getLogoAnchor and setLogoAnchor; values cross the boundary as Anchor wrapper
        /// objects.
        /// </summary>
        public abstract Anchor LogoAnchor
        {
            [Register("getLogoAnchor", "()Lcom/evsanix/datacapture/core/common/geometry/Anchor;", "GetGetLogoAnchorHandler")] get; [Register("setLogoAnchor", "(Lcom/evsanix/datacapture/core/common/geometry/Anchor;)V", "GetSetLogoAnchor_Lcom_evsanix_datacapture_core_common_geometry_Anchor_Handler")] set;
        }
        /// <summary>
        /// The Java getter is named isLogoHidden, and its signature "()Z" returns a JNI boolean.
        /// That is why the connector names end in _ZHandler and the trampolines pass bool values
        /// directly instead of object handles.
        /// </summary>
        public abstract bool LogoHidden
        {
            [Register("isLogoHidden", "()Z", "GetIsLogoHiddenHandler")] get; [Register("setLogoHidden", "(Z)V", "GetSetLogoHidden_ZHandler")] set;
        }
        /// <summary>
        /// Bound to getLogoOffset and setLogoOffset, both carrying a PointWithUnit object.
        /// </summary>
        public abstract PointWithUnit LogoOffset
        {
            [Register("getLogoOffset", "()Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;", "GetGetLogoOffsetHandler")] get; [Register("setLogoOffset", "(Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V", "GetSetLogoOffset_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_Handler")] set;
        }
        /// <summary>
        /// Bound to getPointOfInterest and setPointOfInterest. It uses the same PointWithUnit type
        /// as LogoOffset, but the two are separate Java properties.
        /// </summary>
        public abstract PointWithUnit PointOfInterest
        {
            [Register("getPointOfInterest", "()Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;", "GetGetPointOfInterestHandler")] get; [Register("setPointOfInterest", "(Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V", "GetSetPointOfInterest_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_Handler")] set;
        }
        /// <summary>
        /// Bound to getScanAreaMargins and setScanAreaMargins, both carrying a MarginsWithUnit
        /// object.
        /// </summary>
        public abstract MarginsWithUnit ScanAreaMargins
        {
            [Register("getScanAreaMargins", "()Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;", "GetGetScanAreaMarginsHandler")] get; [Register("setScanAreaMargins", "(Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;)V", "GetSetScanAreaMargins_Lcom_evsanix_datacapture_core_common_geometry_MarginsWithUnit_Handler")] set;
        }
        /// <summary>
        /// Only a Java getter is registered, so Java code cannot assign the preview through this
        /// binding.
        /// </summary>
        public abstract NativeVideoPreview VideoPreview
        {
            [Register("getVideoPreview", "()Lcom/evsanix/datacapture/core/internal/module/ui/video/NativeVideoPreview;", "GetGetVideoPreviewHandler")] get;
        }
        /// <summary>
        /// Gives Java.Lang.Object the JNI handle of this binding's Java class, taken from the
        /// shared lookup rather than from the runtime class of the instance.
        /// </summary>
        protected override global::System.IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }
        /// <summary>
        /// Gives Java.Lang.Object the managed type that _members was built for, which is
        /// NativeDataCaptureView itself even when the instance is a subclass.
        /// </summary>
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }
        /// <summary>
        /// Overriding this makes base-class JNI calls resolve methods against this Java class
        /// instead of java.lang.Object.
        /// </summary>
        public override JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }
        /// <summary>
        /// Hides the inherited static with the same name and returns the same class handle as
        /// ThresholdClass.
        /// </summary>
        internal static new IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }
        /// <summary>
        /// Used by the runtime when it wraps a Java object that already exists. The transfer value
        /// tells the wrapper whether it takes over the passed reference or must leave it to its
        /// current owner.
        /// </summary>
        protected NativeDataCaptureView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        /// <summary>
        /// Stays null until the connector is first asked for the delegate. After that the same
        /// delegate is reused, and it remains reachable through this static field.
        /// </summary>
        static Delegate cb_getDataCaptureContext;
#pragma warning disable 0169
        /// <summary>
        /// Builds the delegate only once. The Func shape (env pointer, Java this, returned object
        /// handle) must match the JNI signature "()L...;" registered on the getter.
        /// </summary>
        static Delegate GetGetDataCaptureContextHandler()
        {
            if (cb_getDataCaptureContext == null)
                cb_getDataCaptureContext = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetDataCaptureContext);
            return cb_getDataCaptureContext;
        }

        /// <summary>
        /// Looks up the managed peer for the Java receiver with DoNotTransfer, because the incoming
        /// reference belongs to the Java caller's frame. The property value is then turned into a
        /// new local reference, which Java receives as the method's return value.
        /// </summary>
        static IntPtr n_GetDataCaptureContext(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.ToLocalJniHandle(GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).DataCaptureContext);
        }

#pragma warning restore 0169
        static Delegate cb_setDataCaptureContext_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_;
#pragma warning disable 0169
        static Delegate GetSetDataCaptureContext_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_Handler()
        {
            if (cb_setDataCaptureContext_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_ == null)
                cb_setDataCaptureContext_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetDataCaptureContext_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_);
            return cb_setDataCaptureContext_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_;
        }

        /// <summary>
        /// Java calls this when it sets the property on a managed-backed instance. The receiver and
        /// the argument are both wrapped without taking ownership. The abstract setter then runs,
        /// so the subclass's own implementation decides what happens to the value.
        /// </summary>
        static void n_SetDataCaptureContext_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            NativeDataCaptureView __this = GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            NativeDataCaptureContext p0 = GetObject<NativeDataCaptureContext>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.DataCaptureContext = p0;
        }

#pragma warning restore 0169
        static Delegate cb_getLogoAnchor;
#pragma warning disable 0169
        /// <summary>
        /// Same lazy pattern as the context getter; the delegate shape matches
        /// "()Lcom/.../Anchor;".
        /// </summary>
        static Delegate GetGetLogoAnchorHandler()
        {
            if (cb_getLogoAnchor == null)
                cb_getLogoAnchor = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetLogoAnchor);
            return cb_getLogoAnchor;
        }

        /// <summary>
        /// Returns the subclass's anchor as a fresh local JNI reference.
        /// </summary>
        static IntPtr n_GetLogoAnchor(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.ToLocalJniHandle(GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).LogoAnchor);
        }

#pragma warning restore 0169
        static Delegate cb_setLogoAnchor_Lcom_evsanix_datacapture_core_common_geometry_Anchor_;
#pragma warning disable 0169
        static Delegate GetSetLogoAnchor_Lcom_evsanix_datacapture_core_common_geometry_Anchor_Handler()
        {
            if (cb_setLogoAnchor_Lcom_evsanix_datacapture_core_common_geometry_Anchor_ == null)
                cb_setLogoAnchor_Lcom_evsanix_datacapture_core_common_geometry_Anchor_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetLogoAnchor_Lcom_evsanix_datacapture_core_common_geometry_Anchor_);
            return cb_setLogoAnchor_Lcom_evsanix_datacapture_core_common_geometry_Anchor_;
        }

        /// <summary>
        /// Wraps the incoming Anchor handle without owning it, then forwards it to the abstract
        /// setter.
        /// </summary>
        static void n_SetLogoAnchor_Lcom_evsanix_datacapture_core_common_geometry_Anchor_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            NativeDataCaptureView __this = GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Anchor p0 = GetObject<Anchor>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.LogoAnchor = p0;
        }

#pragma warning restore 0169
        static Delegate cb_isLogoHidden;
#pragma warning disable 0169
        /// <summary>
        /// The Func returns bool rather than IntPtr because the Java method returns a primitive
        /// boolean.
        /// </summary>
        static Delegate GetIsLogoHiddenHandler()
        {
            if (cb_isLogoHidden == null)
                cb_isLogoHidden = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>)n_IsLogoHidden);
            return cb_isLogoHidden;
        }

        /// <summary>
        /// No handle conversion is needed on return; the bool is handed straight back to Java.
        /// </summary>
        static bool n_IsLogoHidden(IntPtr jnienv, IntPtr native__this)
        {
            return GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).LogoHidden;
        }

#pragma warning restore 0169
        static Delegate cb_setLogoHidden_Z;
#pragma warning disable 0169
        /// <summary>
        /// The _Z suffix follows the JNI signature "(Z)V": one boolean parameter, void return.
        /// </summary>
        static Delegate GetSetLogoHidden_ZHandler()
        {
            if (cb_setLogoHidden_Z == null)
                cb_setLogoHidden_Z = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, bool>)n_SetLogoHidden_Z);
            return cb_setLogoHidden_Z;
        }

        /// <summary>
        /// Assigns the primitive directly; only the receiver handle needs wrapping.
        /// </summary>
        static void n_SetLogoHidden_Z(IntPtr jnienv, IntPtr native__this, bool p0)
        {
            GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).LogoHidden = p0;
        }

#pragma warning restore 0169
        static Delegate cb_getLogoOffset;
#pragma warning disable 0169
        static Delegate GetGetLogoOffsetHandler()
        {
            if (cb_getLogoOffset == null)
                cb_getLogoOffset = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetLogoOffset);
            return cb_getLogoOffset;
        }

        /// <summary>
        /// Returns the logo offset as a new local reference for the Java caller.
        /// </summary>
        static IntPtr n_GetLogoOffset(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.ToLocalJniHandle(GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).LogoOffset);
        }

#pragma warning restore 0169
        static Delegate cb_setLogoOffset_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_;
#pragma warning disable 0169
        static Delegate GetSetLogoOffset_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_Handler()
        {
            if (cb_setLogoOffset_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ == null)
                cb_setLogoOffset_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetLogoOffset_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_);
            return cb_setLogoOffset_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_;
        }

        /// <summary>
        /// The receiver is wrapped first and the PointWithUnit argument second, both with
        /// DoNotTransfer; only then is the setter called.
        /// </summary>
        static void n_SetLogoOffset_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            NativeDataCaptureView __this = GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            PointWithUnit p0 = GetObject<PointWithUnit>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.LogoOffset = p0;
        }

#pragma warning restore 0169
        static Delegate cb_getPointOfInterest;
#pragma warning disable 0169
        static Delegate GetGetPointOfInterestHandler()
        {
            if (cb_getPointOfInterest == null)
                cb_getPointOfInterest = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetPointOfInterest);
            return cb_getPointOfInterest;
        }

        /// <summary>
        /// Returns the point of interest as a new local reference for the Java caller.
        /// </summary>
        static IntPtr n_GetPointOfInterest(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.ToLocalJniHandle(GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).PointOfInterest);
        }

#pragma warning restore 0169
        static Delegate cb_setPointOfInterest_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_;
#pragma warning disable 0169
        static Delegate GetSetPointOfInterest_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_Handler()
        {
            if (cb_setPointOfInterest_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ == null)
                cb_setPointOfInterest_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetPointOfInterest_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_);
            return cb_setPointOfInterest_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_;
        }

        /// <summary>
        /// Forwards a PointWithUnit from Java to the abstract PointOfInterest setter without taking
        /// ownership of its handle.
        /// </summary>
        static void n_SetPointOfInterest_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            NativeDataCaptureView __this = GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            PointWithUnit p0 = GetObject<PointWithUnit>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.PointOfInterest = p0;
        }

#pragma warning restore 0169
        static Delegate cb_getScanAreaMargins;
#pragma warning disable 0169
        static Delegate GetGetScanAreaMarginsHandler()
        {
            if (cb_getScanAreaMargins == null)
                cb_getScanAreaMargins = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetScanAreaMargins);
            return cb_getScanAreaMargins;
        }

        /// <summary>
        /// Returns the scan-area margins as a new local reference for the Java caller.
        /// </summary>
        static IntPtr n_GetScanAreaMargins(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.ToLocalJniHandle(GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).ScanAreaMargins);
        }

#pragma warning restore 0169
        static Delegate cb_setScanAreaMargins_Lcom_evsanix_datacapture_core_common_geometry_MarginsWithUnit_;
#pragma warning disable 0169
        static Delegate GetSetScanAreaMargins_Lcom_evsanix_datacapture_core_common_geometry_MarginsWithUnit_Handler()
        {
            if (cb_setScanAreaMargins_Lcom_evsanix_datacapture_core_common_geometry_MarginsWithUnit_ == null)
                cb_setScanAreaMargins_Lcom_evsanix_datacapture_core_common_geometry_MarginsWithUnit_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetScanAreaMargins_Lcom_evsanix_datacapture_core_common_geometry_MarginsWithUnit_);
            return cb_setScanAreaMargins_Lcom_evsanix_datacapture_core_common_geometry_MarginsWithUnit_;
        }

        /// <summary>
        /// Wraps the MarginsWithUnit argument without owning it and passes it to the abstract
        /// setter.
        /// </summary>
        static void n_SetScanAreaMargins_Lcom_evsanix_datacapture_core_common_geometry_MarginsWithUnit_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            NativeDataCaptureView __this = GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            MarginsWithUnit p0 = GetObject<MarginsWithUnit>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.ScanAreaMargins = p0;
        }

#pragma warning restore 0169
        static Delegate cb_getVideoPreview;
#pragma warning disable 0169
        /// <summary>
        /// Only a getter connector exists for VideoPreview, matching the read-only property.
        /// </summary>
        static Delegate GetGetVideoPreviewHandler()
        {
            if (cb_getVideoPreview == null)
                cb_getVideoPreview = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetVideoPreview);
            return cb_getVideoPreview;
        }

        /// <summary>
        /// Returns the subclass's video preview as a new local reference.
        /// </summary>
        static IntPtr n_GetVideoPreview(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.ToLocalJniHandle(GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).VideoPreview);
        }

#pragma warning restore 0169
        static Delegate cb_addOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeDataCaptureOverlay_;
#pragma warning disable 0169
        /// <summary>
        /// The Action shape (env, this, overlay handle) matches "(L...NativeDataCaptureOverlay;)V":
        /// one object argument and no return value.
        /// </summary>
        static Delegate GetAddOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeDataCaptureOverlay_Handler()
        {
            if (cb_addOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeDataCaptureOverlay_ == null)
                cb_addOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeDataCaptureOverlay_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_AddOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeDataCaptureOverlay_);
            return cb_addOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeDataCaptureOverlay_;
        }

        /// <summary>
        /// Wraps the overlay handle without ownership and hands it to the subclass's AddOverlay.
        /// </summary>
        static void n_AddOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeDataCaptureOverlay_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            NativeDataCaptureView __this = GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            NativeDataCaptureOverlay p0 = GetObject<NativeDataCaptureOverlay>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.AddOverlay(p0);
        }

#pragma warning restore 0169
        /// <summary>
        /// Java addOverlay; subclasses supply the behaviour, and Java calls reach it through the
        /// trampoline above.
        /// </summary>
        [Register("addOverlay", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/overlay/NativeDataCaptureOverlay;)V", "GetAddOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeDataCaptureOverlay_Handler")]
        public abstract void AddOverlay(NativeDataCaptureOverlay p0);
        static Delegate cb_attachToWindow;
#pragma warning disable 0169
        /// <summary>
        /// The Action takes only the env pointer and the Java receiver, because attachToWindow has
        /// the signature "()V".
        /// </summary>
        static Delegate GetAttachToWindowHandler()
        {
            if (cb_attachToWindow == null)
                cb_attachToWindow = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_AttachToWindow);
            return cb_attachToWindow;
        }

        /// <summary>
        /// Resolves the managed peer and forwards the call; there is no argument to convert.
        /// </summary>
        static void n_AttachToWindow(IntPtr jnienv, IntPtr native__this)
        {
            GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).AttachToWindow();
        }

#pragma warning restore 0169
        /// <summary>
        /// Java attachToWindow with no arguments.
        /// </summary>
        [Register("attachToWindow", "()V", "GetAttachToWindowHandler")]
        public abstract void AttachToWindow();
        /// <summary>
        /// Binds the Java no-argument constructor "()V". The empty connector string means Java has
        /// no callback route into this constructor; it is only called from managed code.
        /// </summary>
        [Register(".ctor", "()V", "")]
        public unsafe NativeDataCaptureView() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle means this object is already tied to a Java instance. For example,
            // the runtime may be activating the managed peer of an object that Java created, so no
            // second Java object is made.
            if (Handle != IntPtr.Zero)
                return;

            const string __id = "()V";
            // Allocates a Java object for GetType(), so a managed subclass gets an instance of its
            // own Java wrapper class rather than of this abstract class. The null means the
            // constructor takes no arguments.
            var __o = _members.InstanceMethods.StartCreateInstance(__id, GetType(), null);
            // The peer takes over the local reference. This happens before FinishCreateInstance so
            // that the managed object is already linked if the Java constructor calls back into
            // overridden methods.
            SetHandle(__o.Handle, JniHandleOwnership.TransferLocalRef);
            // Runs the Java "()V" constructor on the object allocated above, completing
            // construction.
            _members.InstanceMethods.FinishCreateInstance(__id, this, null);
        }

        [Register("create", "()Lcom/evsanix/datacapture/core/internal/module/ui/NativeDataCaptureView;", "")]
        public static unsafe NativeDataCaptureView Create()
        {
            const string __id = "create.()Lcom/evsanix/datacapture/core/internal/module/ui/NativeDataCaptureView;";
            try
            {
                // Calls the static Java method with no arguments and receives a local reference to
                // the new view.
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
                // TransferLocalRef makes the returned wrapper own that local reference, so the
                // caller does not release it separately.
                return GetObject<NativeDataCaptureView>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
            }
        }

        static Delegate cb_detachFromWindow;
#pragma warning disable 0169
        /// <summary>
        /// The (env, this) Action shape matches detachFromWindow's "()V" signature.
        /// </summary>
        static Delegate GetDetachFromWindowHandler()
        {
            if (cb_detachFromWindow == null)
                cb_detachFromWindow = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_DetachFromWindow);
            return cb_detachFromWindow;
        }

        /// <summary>
        /// Forwards Java's detachFromWindow to the subclass; no arguments are converted.
        /// </summary>
        static void n_DetachFromWindow(IntPtr jnienv, IntPtr native__this)
        {
            GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).DetachFromWindow();
        }

#pragma warning restore 0169
        /// <summary>
        /// Java detachFromWindow with no arguments, paired with AttachToWindow.
        /// </summary>
        [Register("detachFromWindow", "()V", "GetDetachFromWindowHandler")]
        public abstract void DetachFromWindow();
        static Delegate cb_draw_Lcom_evsanix_datacapture_core_common_geometry_Size2_F;
#pragma warning disable 0169
        /// <summary>
        /// The name suffix Size2_F mirrors the signature "(L...Size2;F)V". The delegate therefore
        /// carries one object handle and one float, in that order.
        /// </summary>
        static Delegate GetDraw_Lcom_evsanix_datacapture_core_common_geometry_Size2_FHandler()
        {
            if (cb_draw_Lcom_evsanix_datacapture_core_common_geometry_Size2_F == null)
                cb_draw_Lcom_evsanix_datacapture_core_common_geometry_Size2_F = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, float>)n_Draw_Lcom_evsanix_datacapture_core_common_geometry_Size2_F);
            return cb_draw_Lcom_evsanix_datacapture_core_common_geometry_Size2_F;
        }

        /// <summary>
        /// Only the Size2 handle is wrapped; the float arrives by value and is passed to Draw
        /// unchanged.
        /// </summary>
        static void n_Draw_Lcom_evsanix_datacapture_core_common_geometry_Size2_F(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1)
        {
            NativeDataCaptureView __this = GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Size2 p0 = GetObject<Size2>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.Draw(p0, p1);
        }

#pragma warning restore 0169
        /// <summary>
        /// Java draw; the Size2 argument comes first and the float second, as in the registered
        /// signature.
        /// </summary>
        [Register("draw", "(Lcom/evsanix/datacapture/core/common/geometry/Size2;F)V", "GetDraw_Lcom_evsanix_datacapture_core_common_geometry_Size2_FHandler")]
        public abstract void Draw(global::Evsanix.DataCapture.Core.Common.Geometry.Size2 p0, float p1);
        static Delegate cb_endTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_;
#pragma warning disable 0169
        /// <summary>
        /// Delegate shape for endTouch: one Point handle and no return value.
        /// </summary>
        static Delegate GetEndTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_Handler()
        {
            if (cb_endTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_ == null)
                cb_endTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_EndTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_);
            return cb_endTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_;
        }

        /// <summary>
        /// The global:: qualifier selects the geometry Point type over any other Point in scope.
        /// Its handle is wrapped without ownership and forwarded to EndTouch.
        /// </summary>
        static void n_EndTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            NativeDataCaptureView __this = GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Evsanix.DataCapture.Core.Common.Geometry.Point p0 = GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Point>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.EndTouch(p0);
        }

#pragma warning restore 0169
        /// <summary>
        /// Java endTouch; it shares its Point argument type with StartTouch and MoveTouch below.
        /// </summary>
        [Register("endTouch", "(Lcom/evsanix/datacapture/core/common/geometry/Point;)V", "GetEndTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_Handler")]
        public abstract void EndTouch(global::Evsanix.DataCapture.Core.Common.Geometry.Point p0);
        static Delegate cb_mapFramePointToView_Lcom_evsanix_datacapture_core_common_geometry_Point_;
#pragma warning disable 0169
        /// <summary>
        /// This is a Func with an IntPtr result because mapFramePointToView returns a Point object,
        /// as "(L...Point;)L...Point;" shows.
        /// </summary>
        static Delegate GetMapFramePointToView_Lcom_evsanix_datacapture_core_common_geometry_Point_Handler()
        {
            if (cb_mapFramePointToView_Lcom_evsanix_datacapture_core_common_geometry_Point_ == null)
                cb_mapFramePointToView_Lcom_evsanix_datacapture_core_common_geometry_Point_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_MapFramePointToView_Lcom_evsanix_datacapture_core_common_geometry_Point_);
            return cb_mapFramePointToView_Lcom_evsanix_datacapture_core_common_geometry_Point_;
        }

        /// <summary>
        /// Wraps the incoming frame point, calls the subclass's mapping, and returns its result as
        /// a new local reference to Java.
        /// </summary>
        static IntPtr n_MapFramePointToView_Lcom_evsanix_datacapture_core_common_geometry_Point_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            NativeDataCaptureView __this = GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Evsanix.DataCapture.Core.Common.Geometry.Point p0 = GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Point>(native_p0, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(__this.MapFramePointToView(p0));
        }

#pragma warning restore 0169
        /// <summary>
        /// Java mapFramePointToView takes one Point and returns another Point; the mapping itself
        /// is left to subclasses.
        /// </summary>
        [Register("mapFramePointToView", "(Lcom/evsanix/datacapture/core/common/geometry/Point;)Lcom/evsanix/datacapture/core/common/geometry/Point;", "GetMapFramePointToView_Lcom_evsanix_datacapture_core_common_geometry_Point_Handler")]
        public abstract global::Evsanix.DataCapture.Core.Common.Geometry.Point MapFramePointToView(global::Evsanix.DataCapture.Core.Common.Geometry.Point p0);
        static Delegate cb_moveTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_;
#pragma warning disable 0169
        /// <summary>
        /// Delegate shape for moveTouch: one Point handle and no return value.
        /// </summary>
        static Delegate GetMoveTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_Handler()
        {
            if (cb_moveTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_ == null)
                cb_moveTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_MoveTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_);
            return cb_moveTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_;
        }

        /// <summary>
        /// Wraps the Point without owning it and forwards it to MoveTouch.
        /// </summary>
        static void n_MoveTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            NativeDataCaptureView __this = GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Evsanix.DataCapture.Core.Common.Geometry.Point p0 = GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Point>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.MoveTouch(p0);
        }

#pragma warning restore 0169
        /// <summary>
        /// Java moveTouch, taking the same Point type as the other touch methods.
        /// </summary>
        [Register("moveTouch", "(Lcom/evsanix/datacapture/core/common/geometry/Point;)V", "GetMoveTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_Handler")]
        public abstract void MoveTouch(global::Evsanix.DataCapture.Core.Common.Geometry.Point p0);
        static Delegate cb_releaseGlResources;
#pragma warning disable 0169
        /// <summary>
        /// The (env, this) shape matches releaseGlResources' "()V" signature.
        /// </summary>
        static Delegate GetReleaseGlResourcesHandler()
        {
            if (cb_releaseGlResources == null)
                cb_releaseGlResources = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_ReleaseGlResources);
            return cb_releaseGlResources;
        }

        /// <summary>
        /// Forwards Java's releaseGlResources to the subclass; nothing is converted.
        /// </summary>
        static void n_ReleaseGlResources(IntPtr jnienv, IntPtr native__this)
        {
            GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).ReleaseGlResources();
        }

#pragma warning restore 0169
        /// <summary>
        /// Java releaseGlResources with no arguments; the subclass implements it.
        /// </summary>
        [Register("releaseGlResources", "()V", "GetReleaseGlResourcesHandler")]
        public abstract void ReleaseGlResources();
        static Delegate cb_removeOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeDataCaptureOverlay_;
#pragma warning disable 0169
        /// <summary>
        /// Same delegate shape as the AddOverlay connector, bound to removeOverlay.
        /// </summary>
        static Delegate GetRemoveOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeDataCaptureOverlay_Handler()
        {
            if (cb_removeOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeDataCaptureOverlay_ == null)
                cb_removeOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeDataCaptureOverlay_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_RemoveOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeDataCaptureOverlay_);
            return cb_removeOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeDataCaptureOverlay_;
        }

        /// <summary>
        /// Wraps the overlay handle without ownership and passes it to RemoveOverlay.
        /// </summary>
        static void n_RemoveOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeDataCaptureOverlay_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            NativeDataCaptureView __this = GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            NativeDataCaptureOverlay p0 = GetObject<NativeDataCaptureOverlay>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.RemoveOverlay(p0);
        }

#pragma warning restore 0169
        /// <summary>
        /// Java removeOverlay; it takes the same NativeDataCaptureOverlay type that AddOverlay
        /// accepts.
        /// </summary>
        [Register("removeOverlay", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/overlay/NativeDataCaptureOverlay;)V", "GetRemoveOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeDataCaptureOverlay_Handler")]
        public abstract void RemoveOverlay(NativeDataCaptureOverlay p0);
        static Delegate cb_setContextStatusListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeContextStatusListener_;
#pragma warning disable 0169
        /// <summary>
        /// Delegate shape for setContextStatusListener: one listener handle and no return value.
        /// </summary>
        static Delegate GetSetContextStatusListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeContextStatusListener_Handler()
        {
            if (cb_setContextStatusListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeContextStatusListener_ == null)
                cb_setContextStatusListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeContextStatusListener_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetContextStatusListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeContextStatusListener_);
            return cb_setContextStatusListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeContextStatusListener_;
        }

        /// <summary>
        /// Wraps the NativeContextStatusListener handle with DoNotTransfer and forwards it to the
        /// subclass.
        /// </summary>
        static void n_SetContextStatusListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeContextStatusListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            NativeDataCaptureView __this = GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            NativeContextStatusListener p0 = GetObject<NativeContextStatusListener>(native_p0, JniHandleOwnership.DoNotTransfer );
            __this.SetContextStatusListener(p0);
        }

#pragma warning restore 0169
        /// <summary>
        /// Java setContextStatusListener, taking one NativeContextStatusListener.
        /// </summary>
        [Register("setContextStatusListener", "(Lcom/evsanix/datacapture/core/internal/module/ui/NativeContextStatusListener;)V", "GetSetContextStatusListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeContextStatusListener_Handler")]
        public abstract void SetContextStatusListener(NativeContextStatusListener p0);
        static Delegate cb_setNeedsRedraw;
#pragma warning disable 0169
        /// <summary>
        /// The (env, this) shape matches setNeedsRedraw's "()V" signature.
        /// </summary>
        static Delegate GetSetNeedsRedrawHandler()
        {
            if (cb_setNeedsRedraw == null)
                cb_setNeedsRedraw = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_SetNeedsRedraw);
            return cb_setNeedsRedraw;
        }

        /// <summary>
        /// Forwards Java's setNeedsRedraw to the subclass with no arguments.
        /// </summary>
        static void n_SetNeedsRedraw(IntPtr jnienv, IntPtr native__this)
        {
            GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetNeedsRedraw();
        }

#pragma warning restore 0169
        /// <summary>
        /// Java setNeedsRedraw; it takes no arguments, unlike SetNeedsRedrawDelegate below.
        /// </summary>
        [Register("setNeedsRedraw", "()V", "GetSetNeedsRedrawHandler")]
        public abstract void SetNeedsRedraw();
        static Delegate cb_setNeedsRedrawDelegate_Lcom_evsanix_datacapture_core_internal_sdk_ui_NativeNeedsRedrawDelegate_;
#pragma warning disable 0169
        /// <summary>
        /// Delegate shape for setNeedsRedrawDelegate: one NativeNeedsRedrawDelegate handle and no
        /// return value.
        /// </summary>
        static Delegate GetSetNeedsRedrawDelegate_Lcom_evsanix_datacapture_core_internal_sdk_ui_NativeNeedsRedrawDelegate_Handler()
        {
            if (cb_setNeedsRedrawDelegate_Lcom_evsanix_datacapture_core_internal_sdk_ui_NativeNeedsRedrawDelegate_ == null)
                cb_setNeedsRedrawDelegate_Lcom_evsanix_datacapture_core_internal_sdk_ui_NativeNeedsRedrawDelegate_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetNeedsRedrawDelegate_Lcom_evsanix_datacapture_core_internal_sdk_ui_NativeNeedsRedrawDelegate_);
            return cb_setNeedsRedrawDelegate_Lcom_evsanix_datacapture_core_internal_sdk_ui_NativeNeedsRedrawDelegate_;
        }

        /// <summary>
        /// Wraps the NativeNeedsRedrawDelegate handle without ownership and passes it to
        /// SetNeedsRedrawDelegate.
        /// </summary>
        static void n_SetNeedsRedrawDelegate_Lcom_evsanix_datacapture_core_internal_sdk_ui_NativeNeedsRedrawDelegate_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            NativeDataCaptureView __this = GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            NativeNeedsRedrawDelegate p0 = GetObject<NativeNeedsRedrawDelegate>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetNeedsRedrawDelegate(p0);
        }

#pragma warning restore 0169
        /// <summary>
        /// Java setNeedsRedrawDelegate, taking one NativeNeedsRedrawDelegate.
        /// </summary>
        [Register("setNeedsRedrawDelegate", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/NativeNeedsRedrawDelegate;)V", "GetSetNeedsRedrawDelegate_Lcom_evsanix_datacapture_core_internal_sdk_ui_NativeNeedsRedrawDelegate_Handler")]
        public abstract void SetNeedsRedrawDelegate(NativeNeedsRedrawDelegate p0);
        static Delegate cb_setPreviewOrientation_I;
#pragma warning disable 0169
        /// <summary>
        /// The _I suffix follows the signature "(I)V": one 32-bit int parameter, so the delegate
        /// takes an int instead of a handle.
        /// </summary>
        static Delegate GetSetPreviewOrientation_IHandler()
        {
            if (cb_setPreviewOrientation_I == null)
                cb_setPreviewOrientation_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_SetPreviewOrientation_I);
            return cb_setPreviewOrientation_I;
        }

        /// <summary>
        /// The int is passed through unchanged. No range check happens here, so whatever value Java
        /// sends reaches the subclass's SetPreviewOrientation as is.
        /// </summary>
        static void n_SetPreviewOrientation_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetPreviewOrientation(p0);
        }

#pragma warning restore 0169
        /// <summary>
        /// Java setPreviewOrientation with one int argument.
        /// </summary>
        [Register("setPreviewOrientation", "(I)V", "GetSetPreviewOrientation_IHandler")]
        public abstract void SetPreviewOrientation(int p0);
        static Delegate cb_startTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_;
#pragma warning disable 0169
        /// <summary>
        /// Delegate shape for startTouch: one Point handle and no return value, like endTouch and
        /// moveTouch.
        /// </summary>
        static Delegate GetStartTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_Handler()
        {
            if (cb_startTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_ == null)
                cb_startTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_StartTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_);
            return cb_startTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_;
        }

        /// <summary>
        /// Wraps the Point without owning it and forwards it to StartTouch.
        /// </summary>
        static void n_StartTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            NativeDataCaptureView __this = GetObject<NativeDataCaptureView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Evsanix.DataCapture.Core.Common.Geometry.Point p0 = GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Point>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.StartTouch(p0);
        }

#pragma warning restore 0169
        /// <summary>
        /// Java startTouch, taking the same Point type as MoveTouch and EndTouch.
        /// </summary>
        [Register("startTouch", "(Lcom/evsanix/datacapture/core/common/geometry/Point;)V", "GetStartTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_Handler")]
        public abstract void StartTouch(global::Evsanix.DataCapture.Core.Common.Geometry.Point p0);
    }
}
