/*
 * Connects an abstract Java camera-source class to managed code in both directions. When Java
 * calls one of the class's abstract methods on an object backed by a managed subclass, the call
 * reaches a static n_ callback. That callback finds the managed peer, calls the matching abstract
 * C# member and converts any result into a JNI value. Each callback is wrapped in a delegate on
 * first request and then cached in a static field. NativeCameraDelegateInvoker covers the other
 * direction: for a Java instance with no managed subclass behind it, each override calls the Java
 * method through JNI using a "name.signature" id.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Source {
    /// <summary>
    /// The Register attribute binds this managed type to the named Java class.
    /// DoNotGenerateAcw=true stops the build from emitting a Java wrapper for this type itself, so
    /// the Java class must already exist at runtime. Managed subclasses of it still get their own
    /// wrappers.
    /// </summary>
    [global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/source/NativeCameraDelegate", DoNotGenerateAcw=true)]
    public abstract class NativeCameraDelegate : global::Java.Lang.Object {
        /// <summary>
        /// Resolves the Java class and caches method and constructor ids by their "name.signature"
        /// strings. The constructor, class_ref and the threshold properties below all go through
        /// it; the invoker keeps its own instance.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/source/NativeCameraDelegate", typeof (NativeCameraDelegate));

        /// <summary>
        /// Holds the wrapped callback for the orientation getter. It stays null until the runtime
        /// first asks for the handler, and afterwards the same delegate is returned on every
        /// request.
        /// </summary>
        static Delegate? cb_getCameraToNativeDeviceOrientation;
#pragma warning disable 0169
        /// <summary>
        /// The runtime finds this method by the name given as the third Register argument on the
        /// property. Renaming either side without the other breaks registration of the Java native
        /// method.
        /// </summary>
        static Delegate GetGetCameraToNativeDeviceOrientationHandler ()
        {
            // JNINativeWrapper.CreateDelegate wraps the n_ method so that exceptions from the
            // managed override are handled by the runtime's exception marshaling instead of
            // unwinding straight into Java frames.
            if (cb_getCameraToNativeDeviceOrientation == null)
                cb_getCameraToNativeDeviceOrientation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetCameraToNativeDeviceOrientation);
            return cb_getCameraToNativeDeviceOrientation;
        }

        /// <summary>
        /// Entry point for Java calls. It receives the JNIEnv pointer and a reference to the Java
        /// object the method was called on.
        /// </summary>
        static int n_GetCameraToNativeDeviceOrientation (IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer: the incoming reference belongs to the JNI call frame, so the lookup
            // must not take ownership of it or release it. The result is the managed object
            // already paired with that Java instance.
            global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Java int ("()I") maps directly onto C# int, so the value goes back without
            // conversion.
            return __this.CameraToNativeDeviceOrientation;
        }
#pragma warning restore 0169

        /// <summary>
        /// Java's getCameraToNativeDeviceOrientation lands here through the handler named in
        /// Register. A managed subclass supplies the integer; this class gives no range for it.
        /// </summary>
        public abstract int CameraToNativeDeviceOrientation {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='getCameraToNativeDeviceOrientation' and count(parameter)=0]"
            [Register ("getCameraToNativeDeviceOrientation", "()I", "GetGetCameraToNativeDeviceOrientationHandler")]
            get;
        }

        /// <summary>
        /// Cached wrapped callback for the resolutions getter, filled lazily in the same way as the
        /// orientation one.
        /// </summary>
        static Delegate? cb_getFrameResolutions;
#pragma warning disable 0169
        /// <summary>
        /// Returns the cached delegate, creating it on the first call; its Func signature returns
        /// an IntPtr because the Java side gets back an object reference.
        /// </summary>
        static Delegate GetGetFrameResolutionsHandler ()
        {
            if (cb_getFrameResolutions == null)
                cb_getFrameResolutions = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFrameResolutions);
            return cb_getFrameResolutions;
        }

        /// <summary>
        /// Marshals the managed list of Size2 values into a Java object reference that JNI returns
        /// to the Java caller.
        /// </summary>
        static IntPtr n_GetFrameResolutions (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // JavaList.ToLocalJniHandle builds or reuses a Java list for the managed IList and
            // returns a local reference. JNI then hands that reference to Java as the method's
            // return value.
            return Android.Runtime.JavaList<global::Evsanix.DataCapture.Core.Common.Geometry.Size2>.ToLocalJniHandle (__this.FrameResolutions);
        }
#pragma warning restore 0169

        /// <summary>
        /// The Java signature promises java.util.ArrayList, while the managed side exposes a
        /// generic IList. The conversion happens in n_GetFrameResolutions for Java callers and in
        /// the invoker for managed callers.
        /// </summary>
        public abstract global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Core.Common.Geometry.Size2> FrameResolutions {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='getFrameResolutions' and count(parameter)=0]"
            [Register ("getFrameResolutions", "()Ljava/util/ArrayList;", "GetGetFrameResolutionsHandler")]
            get;
        }

        /// <summary>
        /// Cached wrapped callback for hasManualLensPositionControl, created on the first handler
        /// request.
        /// </summary>
        static Delegate? cb_hasManualLensPositionControl;
#pragma warning disable 0169
        /// <summary>
        /// Looked up by name from the Register attribute on HasManualLensPositionControl.
        /// </summary>
        static Delegate GetHasManualLensPositionControlHandler ()
        {
            if (cb_hasManualLensPositionControl == null)
                cb_hasManualLensPositionControl = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_HasManualLensPositionControl);
            return cb_hasManualLensPositionControl;
        }

        /// <summary>
        /// Java boolean ("()Z") comes back as a C# bool that the runtime marshals as a JNI
        /// jboolean.
        /// </summary>
        static bool n_HasManualLensPositionControl (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.HasManualLensPositionControl;
        }
#pragma warning restore 0169

        /// <summary>
        /// The subclass reports this capability as a plain bool to Java; nothing in this class
        /// links it to SetFixedLensPosition.
        /// </summary>
        public abstract bool HasManualLensPositionControl {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='hasManualLensPositionControl' and count(parameter)=0]"
            [Register ("hasManualLensPositionControl", "()Z", "GetHasManualLensPositionControlHandler")]
            get;
        }

        /// <summary>
        /// Cached wrapped callback for hasNoFocusSystem.
        /// </summary>
        static Delegate? cb_hasNoFocusSystem;
#pragma warning disable 0169
        /// <summary>
        /// Creates the delegate only when the cache is null, so later registrations reuse it.
        /// </summary>
        static Delegate GetHasNoFocusSystemHandler ()
        {
            if (cb_hasNoFocusSystem == null)
                cb_hasNoFocusSystem = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_HasNoFocusSystem);
            return cb_hasNoFocusSystem;
        }

        /// <summary>
        /// Same pattern as the other bool getters: find the peer without taking ownership, read the
        /// property and return it.
        /// </summary>
        static bool n_HasNoFocusSystem (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.HasNoFocusSystem;
        }
#pragma warning restore 0169

        /// <summary>
        /// Bool capability getter reached from Java's hasNoFocusSystem.
        /// </summary>
        public abstract bool HasNoFocusSystem {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='hasNoFocusSystem' and count(parameter)=0]"
            [Register ("hasNoFocusSystem", "()Z", "GetHasNoFocusSystemHandler")]
            get;
        }

        /// <summary>
        /// Cached wrapped callback for isTorchAvailable.
        /// </summary>
        static Delegate? cb_isTorchAvailable;
#pragma warning disable 0169
        /// <summary>
        /// Handler found by name through the Register attribute on IsTorchAvailable.
        /// </summary>
        static Delegate GetIsTorchAvailableHandler ()
        {
            if (cb_isTorchAvailable == null)
                cb_isTorchAvailable = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsTorchAvailable);
            return cb_isTorchAvailable;
        }

        /// <summary>
        /// Reads IsTorchAvailable from the managed peer and returns it to Java as a jboolean.
        /// </summary>
        static bool n_IsTorchAvailable (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.IsTorchAvailable;
        }
#pragma warning restore 0169

        /// <summary>
        /// Java's isTorchAvailable ("()Z") resolves to this abstract getter.
        /// </summary>
        public abstract bool IsTorchAvailable {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='isTorchAvailable' and count(parameter)=0]"
            [Register ("isTorchAvailable", "()Z", "GetIsTorchAvailableHandler")]
            get;
        }

        /// <summary>
        /// Cached wrapped callback for getSupportedFocusModesBits.
        /// </summary>
        static Delegate? cb_getSupportedFocusModesBits;
#pragma warning disable 0169
        /// <summary>
        /// Its Func returns an IntPtr because the Java method returns an object reference.
        /// </summary>
        static Delegate GetGetSupportedFocusModesBitsHandler ()
        {
            if (cb_getSupportedFocusModesBits == null)
                cb_getSupportedFocusModesBits = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSupportedFocusModesBits);
            return cb_getSupportedFocusModesBits;
        }

        /// <summary>
        /// Hands the Java EnumSet held by the managed subclass back to the Java caller.
        /// </summary>
        static IntPtr n_GetSupportedFocusModesBits (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The value is already a Java object, so JNIEnv.ToLocalJniHandle only produces a local
            // reference to it for the return; no element conversion takes place here.
            return JNIEnv.ToLocalJniHandle (__this.SupportedFocusModesBits);
        }
#pragma warning restore 0169

        /// <summary>
        /// Typed as a raw Java.Util.EnumSet, not a managed collection. Callers work with it through
        /// the Java API.
        /// </summary>
        public abstract global::Java.Util.EnumSet SupportedFocusModesBits {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='getSupportedFocusModesBits' and count(parameter)=0]"
            [Register ("getSupportedFocusModesBits", "()Ljava/util/EnumSet;", "GetGetSupportedFocusModesBitsHandler")]
            get;
        }

        /// <summary>
        /// Cached wrapped callback for initializeCamera.
        /// </summary>
        static Delegate? cb_initializeCamera;
#pragma warning disable 0169
        /// <summary>
        /// Created lazily on first request and reused afterwards.
        /// </summary>
        static Delegate GetInitializeCameraHandler ()
        {
            if (cb_initializeCamera == null)
                cb_initializeCamera = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_InitializeCamera);
            return cb_initializeCamera;
        }

        /// <summary>
        /// Java's initializeCamera call is forwarded to the managed InitializeCamera, and its bool
        /// is passed back.
        /// </summary>
        static bool n_InitializeCamera (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.InitializeCamera ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='initializeCamera' and count(parameter)=0]"
        [Register ("initializeCamera", "()Z", "GetInitializeCameraHandler")]
        public abstract bool InitializeCamera ();

        /// <summary>
        /// Cached wrapped callback for setFixedLensPosition. The _F suffix follows the JNI float
        /// parameter code.
        /// </summary>
        static Delegate? cb_setFixedLensPosition_F;
#pragma warning disable 0169
        /// <summary>
        /// The Func has three inputs (env, this, float) and a bool result, matching the "(F)Z"
        /// signature.
        /// </summary>
        static Delegate GetSetFixedLensPosition_FHandler ()
        {
            if (cb_setFixedLensPosition_F == null)
                cb_setFixedLensPosition_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, bool>) n_SetFixedLensPosition_F);
            return cb_setFixedLensPosition_F;
        }

        /// <summary>
        /// p0 arrives as a primitive float, so it goes straight to the override without lookup or
        /// conversion.
        /// </summary>
        static bool n_SetFixedLensPosition_F (IntPtr jnienv, IntPtr native__this, float p0)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.SetFixedLensPosition (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='setFixedLensPosition' and count(parameter)=1 and parameter[1][@type='float']]"
        [Register ("setFixedLensPosition", "(F)Z", "GetSetFixedLensPosition_FHandler")]
        public abstract bool SetFixedLensPosition (float p0);

        /// <summary>
        /// Cached wrapped callback for shouldMirrorAroundYAxis.
        /// </summary>
        static Delegate? cb_shouldMirrorAroundYAxis;
#pragma warning disable 0169
        /// <summary>
        /// Found by name through the Register attribute on ShouldMirrorAroundYAxis.
        /// </summary>
        static Delegate GetShouldMirrorAroundYAxisHandler ()
        {
            if (cb_shouldMirrorAroundYAxis == null)
                cb_shouldMirrorAroundYAxis = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_ShouldMirrorAroundYAxis);
            return cb_shouldMirrorAroundYAxis;
        }

        /// <summary>
        /// Calls the managed method, not a property, because the Java name does not start with get,
        /// is or has.
        /// </summary>
        static bool n_ShouldMirrorAroundYAxis (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.ShouldMirrorAroundYAxis ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='shouldMirrorAroundYAxis' and count(parameter)=0]"
        [Register ("shouldMirrorAroundYAxis", "()Z", "GetShouldMirrorAroundYAxisHandler")]
        public abstract bool ShouldMirrorAroundYAxis ();

        /// <summary>
        /// Cached wrapped callback for shouldUseContinuous; the _Z suffix marks its boolean
        /// parameter.
        /// </summary>
        static Delegate? cb_shouldUseContinuous_Z;
#pragma warning disable 0169
        /// <summary>
        /// The Func is (env, this, bool) to bool, matching "(Z)Z".
        /// </summary>
        static Delegate GetShouldUseContinuous_ZHandler ()
        {
            if (cb_shouldUseContinuous_Z == null)
                cb_shouldUseContinuous_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, bool>) n_ShouldUseContinuous_Z);
            return cb_shouldUseContinuous_Z;
        }

        /// <summary>
        /// Both the argument and the result are primitive booleans, so no object lookup is needed
        /// for p0.
        /// </summary>
        static bool n_ShouldUseContinuous_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.ShouldUseContinuous (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='shouldUseContinuous' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register ("shouldUseContinuous", "(Z)Z", "GetShouldUseContinuous_ZHandler")]
        public abstract bool ShouldUseContinuous (bool p0);

        /// <summary>
        /// Cached wrapped callback for startContinuousFocusInArea. The long name encodes the Rect
        /// parameter's Java class so overloads stay distinct.
        /// </summary>
        static Delegate? cb_startContinuousFocusInArea_Lcom_evsanix_datacapture_core_common_geometry_Rect_;
#pragma warning disable 0169
        /// <summary>
        /// The delegate takes three IntPtrs: env, this and the Rect reference.
        /// </summary>
        static Delegate GetStartContinuousFocusInArea_Lcom_evsanix_datacapture_core_common_geometry_Rect_Handler ()
        {
            if (cb_startContinuousFocusInArea_Lcom_evsanix_datacapture_core_common_geometry_Rect_ == null)
                cb_startContinuousFocusInArea_Lcom_evsanix_datacapture_core_common_geometry_Rect_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_StartContinuousFocusInArea_Lcom_evsanix_datacapture_core_common_geometry_Rect_);
            return cb_startContinuousFocusInArea_Lcom_evsanix_datacapture_core_common_geometry_Rect_;
        }

        /// <summary>
        /// Unlike the primitive callbacks, this one must also turn the Rect reference into a
        /// managed object.
        /// </summary>
        static bool n_StartContinuousFocusInArea_Lcom_evsanix_datacapture_core_common_geometry_Rect_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The Rect reference also belongs to the call frame, so DoNotTransfer leaves its
            // lifetime with JNI.
            global::Evsanix.DataCapture.Core.Common.Geometry.Rect p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Rect> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            return __this.StartContinuousFocusInArea (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='startContinuousFocusInArea' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Rect']]"
        [Register ("startContinuousFocusInArea", "(Lcom/evsanix/datacapture/core/common/geometry/Rect;)Z", "GetStartContinuousFocusInArea_Lcom_evsanix_datacapture_core_common_geometry_Rect_Handler")]
        public abstract bool StartContinuousFocusInArea (global::Evsanix.DataCapture.Core.Common.Geometry.Rect p0);

        /// <summary>
        /// Cached wrapped callback for startSingleShotFocusInArea; same shape as the
        /// continuous-focus one.
        /// </summary>
        static Delegate? cb_startSingleShotFocusInArea_Lcom_evsanix_datacapture_core_common_geometry_Rect_;
#pragma warning disable 0169
        /// <summary>
        /// Lazily creates and caches the delegate for the single-shot focus callback.
        /// </summary>
        static Delegate GetStartSingleShotFocusInArea_Lcom_evsanix_datacapture_core_common_geometry_Rect_Handler ()
        {
            if (cb_startSingleShotFocusInArea_Lcom_evsanix_datacapture_core_common_geometry_Rect_ == null)
                cb_startSingleShotFocusInArea_Lcom_evsanix_datacapture_core_common_geometry_Rect_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_StartSingleShotFocusInArea_Lcom_evsanix_datacapture_core_common_geometry_Rect_);
            return cb_startSingleShotFocusInArea_Lcom_evsanix_datacapture_core_common_geometry_Rect_;
        }

        /// <summary>
        /// Resolves both the target object and the Rect argument before calling the override, then
        /// returns its bool.
        /// </summary>
        static bool n_StartSingleShotFocusInArea_Lcom_evsanix_datacapture_core_common_geometry_Rect_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Evsanix.DataCapture.Core.Common.Geometry.Rect p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Rect> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            return __this.StartSingleShotFocusInArea (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='startSingleShotFocusInArea' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Rect']]"
        [Register ("startSingleShotFocusInArea", "(Lcom/evsanix/datacapture/core/common/geometry/Rect;)Z", "GetStartSingleShotFocusInArea_Lcom_evsanix_datacapture_core_common_geometry_Rect_Handler")]
        public abstract bool StartSingleShotFocusInArea (global::Evsanix.DataCapture.Core.Common.Geometry.Rect p0);

        /// <summary>
        /// Cached wrapped callback for startWithSettings. The name encodes both parameter classes,
        /// the settings object and the promise.
        /// </summary>
        static Delegate? cb_startWithSettings_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegateSettings_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeWrappedPromise_;
#pragma warning disable 0169
        /// <summary>
        /// Uses an Action, not a Func, because the Java method returns void ("...)V").
        /// </summary>
        static Delegate GetStartWithSettings_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegateSettings_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeWrappedPromise_Handler ()
        {
            if (cb_startWithSettings_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegateSettings_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeWrappedPromise_ == null)
                cb_startWithSettings_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegateSettings_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeWrappedPromise_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_StartWithSettings_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegateSettings_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeWrappedPromise_);
            return cb_startWithSettings_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegateSettings_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeWrappedPromise_;
        }

        /// <summary>
        /// Two object arguments arrive as references and are looked up one by one before the call.
        /// </summary>
        static void n_StartWithSettings_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegateSettings_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeWrappedPromise_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The settings reference is resolved to its managed peer without taking ownership.
            global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegateSettings p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegateSettings> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            // The promise reference is resolved the same way. Since the Java method returns void,
            // nothing is marshaled back after StartWithSettings returns.
            global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedPromise p1 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedPromise> (native_p1, JniHandleOwnership.DoNotTransfer)!;
            __this.StartWithSettings (p0, p1);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='startWithSettings' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeCameraDelegateSettings'] and parameter[2][@type='com.evsanix.datacapture.core.internal.sdk.common.async.NativeWrappedPromise']]"
        [Register ("startWithSettings", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraDelegateSettings;Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedPromise;)V", "GetStartWithSettings_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegateSettings_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeWrappedPromise_Handler")]
        public abstract void StartWithSettings (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegateSettings p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedPromise p1);

        /// <summary>
        /// Cached wrapped callback for stop, which takes a promise argument.
        /// </summary>
        static Delegate? cb_stop_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeWrappedPromise_;
#pragma warning disable 0169
        /// <summary>
        /// An Action with three IntPtrs (env, this, promise), matching the void signature.
        /// </summary>
        static Delegate GetStop_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeWrappedPromise_Handler ()
        {
            if (cb_stop_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeWrappedPromise_ == null)
                cb_stop_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeWrappedPromise_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Stop_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeWrappedPromise_);
            return cb_stop_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeWrappedPromise_;
        }

        /// <summary>
        /// Looks up the target and the promise, then calls Stop; there is no return value to
        /// convert.
        /// </summary>
        static void n_Stop_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeWrappedPromise_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedPromise p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedPromise> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.Stop (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='stop' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.common.async.NativeWrappedPromise']]"
        [Register ("stop", "(Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedPromise;)V", "GetStop_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeWrappedPromise_Handler")]
        public abstract void Stop (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedPromise p0);

        /// <summary>
        /// Cached wrapped callback for updateSettings.
        /// </summary>
        static Delegate? cb_updateSettings_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegateSettings_;
#pragma warning disable 0169
        /// <summary>
        /// Created on the first request; an Action because updateSettings returns void.
        /// </summary>
        static Delegate GetUpdateSettings_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegateSettings_Handler ()
        {
            if (cb_updateSettings_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegateSettings_ == null)
                cb_updateSettings_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegateSettings_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_UpdateSettings_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegateSettings_);
            return cb_updateSettings_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegateSettings_;
        }

        /// <summary>
        /// Resolves the settings reference to its managed peer and passes it to UpdateSettings.
        /// </summary>
        static void n_UpdateSettings_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegateSettings_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegateSettings p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegateSettings> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.UpdateSettings (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='updateSettings' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeCameraDelegateSettings']]"
        [Register ("updateSettings", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraDelegateSettings;)V", "GetUpdateSettings_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegateSettings_Handler")]
        public abstract void UpdateSettings (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegateSettings p0);

        /// <summary>
        /// JNI handle of the Java class taken from _members. The new modifier hides the class_ref
        /// inherited from Java.Lang.Object.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Method and constructor lookups on this type go through this shared instance.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Together with ThresholdType, this tells the runtime which class and type this binding
        /// stands for, so it can tell an instance of exactly this type apart from a managed
        /// subclass.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Returns the managed type registered in _members, which here is NativeCameraDelegate
        /// itself.
        /// </summary>
        protected override Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps a Java object that already exists, for example when the runtime or the invoker
        /// builds a peer from a handle. transfer says whether the wrapper takes ownership of that
        /// reference.
        /// </summary>
        protected NativeCameraDelegate (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/constructor[@name='NativeCameraDelegate' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public unsafe NativeCameraDelegate () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero Handle means the Java object already exists, as when Java created the
            // instance and the runtime is activating its managed peer. Returning early avoids a
            // second Java instance.
            if (Handle != IntPtr.Zero)
                return;

            // JNI signature of the Java no-argument constructor.
            const string __id = "()V";
            // Passes the runtime type, not NativeCameraDelegate, so the Java object is created for
            // the concrete subclass's Java class; the abstract Java class itself could not be
            // instantiated.
            var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
            // Binds this peer to the new Java object. TransferLocalRef means the peer takes over
            // the local reference returned by StartCreateInstance.
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            // Completes the two-step creation with the same "()V" id. The handle must be set
            // before this call so that the Java object and this managed object are linked.
            _members.InstanceMethods.FinishCreateInstance (__id, this, null);
        }

    }

    /// <summary>
    /// Shares the Java class name with the abstract type. It is the concrete managed form used for
    /// a Java instance whose methods are implemented in Java, not in a managed subclass.
    /// </summary>
    [global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/source/NativeCameraDelegate", DoNotGenerateAcw=true)]
    internal class NativeCameraDelegateInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate {
        /// <summary>
        /// Only wraps an existing handle. The base protected constructor creates no Java object.
        /// </summary>
        public NativeCameraDelegateInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

        /// <summary>
        /// A separate members instance whose managed peer type is the invoker. The new modifier
        /// hides the base field, so the invoker's calls use this one.
        /// </summary>
        internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/source/NativeCameraDelegate", typeof (NativeCameraDelegateInvoker));

        /// <summary>
        /// Makes the runtime use the invoker's own members for lookups on invoker instances.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Reports NativeCameraDelegateInvoker as the threshold type, matching its separate
        /// _members.
        /// </summary>
        protected override Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Reading this property from managed code calls the Java getter. Nothing is cached, so
        /// each read makes a new JNI call.
        /// </summary>
        public override unsafe int CameraToNativeDeviceOrientation {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='getCameraToNativeDeviceOrientation' and count(parameter)=0]"
            [Register ("getCameraToNativeDeviceOrientation", "()I", "GetGetCameraToNativeDeviceOrientationHandler")]
            get {
                // The id is the Java method name, a dot and its JNI signature, for example
                // "getCameraToNativeDeviceOrientation.()I"; _members uses it as the lookup key.
                const string __id = "getCameraToNativeDeviceOrientation.()I";
                // A virtual call on the Java object, so whatever Java class the instance really is
                // supplies the implementation.
                return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
            }
        }

        /// <summary>
        /// Each read asks Java for the list again and wraps the returned reference as a managed
        /// IList.
        /// </summary>
        public override unsafe global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Core.Common.Geometry.Size2> FrameResolutions {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='getFrameResolutions' and count(parameter)=0]"
            [Register ("getFrameResolutions", "()Ljava/util/ArrayList;", "GetGetFrameResolutionsHandler")]
            get {
                // The signature's return type, java.util.ArrayList, must match the Java method
                // exactly or the method lookup fails.
                const string __id = "getFrameResolutions.()Ljava/util/ArrayList;";
                // JavaList.FromJniHandle wraps the returned reference. TransferLocalRef hands
                // ownership of the local reference to the wrapper, so it is not left for the JNI
                // frame to free.
                return global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Core.Common.Geometry.Size2>.FromJniHandle (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        /// <summary>
        /// Calls Java's hasManualLensPositionControl ("()Z") and returns its bool.
        /// </summary>
        public override unsafe bool HasManualLensPositionControl {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='hasManualLensPositionControl' and count(parameter)=0]"
            [Register ("hasManualLensPositionControl", "()Z", "GetHasManualLensPositionControlHandler")]
            get {
                const string __id = "hasManualLensPositionControl.()Z";
                return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
            }
        }

        /// <summary>
        /// Calls Java's hasNoFocusSystem on each read; the result is not stored.
        /// </summary>
        public override unsafe bool HasNoFocusSystem {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='hasNoFocusSystem' and count(parameter)=0]"
            [Register ("hasNoFocusSystem", "()Z", "GetHasNoFocusSystemHandler")]
            get {
                const string __id = "hasNoFocusSystem.()Z";
                return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
            }
        }

        /// <summary>
        /// Calls Java's isTorchAvailable ("()Z").
        /// </summary>
        public override unsafe bool IsTorchAvailable {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='isTorchAvailable' and count(parameter)=0]"
            [Register ("isTorchAvailable", "()Z", "GetIsTorchAvailableHandler")]
            get {
                const string __id = "isTorchAvailable.()Z";
                return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
            }
        }

        /// <summary>
        /// Returns the Java EnumSet as a managed wrapper around the reference from Java.
        /// </summary>
        public override unsafe global::Java.Util.EnumSet SupportedFocusModesBits {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='getSupportedFocusModesBits' and count(parameter)=0]"
            [Register ("getSupportedFocusModesBits", "()Ljava/util/EnumSet;", "GetGetSupportedFocusModesBitsHandler")]
            get {
                const string __id = "getSupportedFocusModesBits.()Ljava/util/EnumSet;";
                // GetObject with TransferLocalRef gives the wrapper ownership of the returned
                // local reference.
                return global::Java.Lang.Object.GetObject<global::Java.Util.EnumSet> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='initializeCamera' and count(parameter)=0]"
        [Register ("initializeCamera", "()Z", "GetInitializeCameraHandler")]
        public override unsafe bool InitializeCamera ()
        {
            // Calls the Java initializeCamera method and returns its bool.
            const string __id = "initializeCamera.()Z";
            return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='setFixedLensPosition' and count(parameter)=1 and parameter[1][@type='float']]"
        [Register ("setFixedLensPosition", "(F)Z", "GetSetFixedLensPosition_FHandler")]
        public override unsafe bool SetFixedLensPosition (float p0)
        {
            // Signature "(F)Z": one float in, a boolean out.
            const string __id = "setFixedLensPosition.(F)Z";
            // stackalloc puts the argument array on the stack with one slot per Java parameter. It
            // disappears when the method returns, which is why the method is unsafe.
            var __args = stackalloc JniArgumentValue [1];
            // The float goes in by value, so p0 reaches Java unchanged.
            __args [0] = new JniArgumentValue (p0);
            return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='shouldMirrorAroundYAxis' and count(parameter)=0]"
        [Register ("shouldMirrorAroundYAxis", "()Z", "GetShouldMirrorAroundYAxisHandler")]
        public override unsafe bool ShouldMirrorAroundYAxis ()
        {
            // No arguments are needed, so null takes the place of the argument array.
            const string __id = "shouldMirrorAroundYAxis.()Z";
            return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='shouldUseContinuous' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register ("shouldUseContinuous", "(Z)Z", "GetShouldUseContinuous_ZHandler")]
        public override unsafe bool ShouldUseContinuous (bool p0)
        {
            // Signature "(Z)Z": one boolean in, a boolean out.
            const string __id = "shouldUseContinuous.(Z)Z";
            // One slot for the single boolean argument.
            var __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (p0);
            return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='startContinuousFocusInArea' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Rect']]"
        [Register ("startContinuousFocusInArea", "(Lcom/evsanix/datacapture/core/common/geometry/Rect;)Z", "GetStartContinuousFocusInArea_Lcom_evsanix_datacapture_core_common_geometry_Rect_Handler")]
        public override unsafe bool StartContinuousFocusInArea (global::Evsanix.DataCapture.Core.Common.Geometry.Rect? p0)
        {
            // The full Rect class name is part of the id, so the lookup finds this exact overload.
            const string __id = "startContinuousFocusInArea.(Lcom/evsanix/datacapture/core/common/geometry/Rect;)Z";
            var __args = stackalloc JniArgumentValue [1];
            // A null Rect becomes IntPtr.Zero, so Java receives null; otherwise the Rect peer's
            // own handle is passed without transferring ownership.
            __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
            return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='startSingleShotFocusInArea' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Rect']]"
        [Register ("startSingleShotFocusInArea", "(Lcom/evsanix/datacapture/core/common/geometry/Rect;)Z", "GetStartSingleShotFocusInArea_Lcom_evsanix_datacapture_core_common_geometry_Rect_Handler")]
        public override unsafe bool StartSingleShotFocusInArea (global::Evsanix.DataCapture.Core.Common.Geometry.Rect? p0)
        {
            // Same id layout as the continuous-focus call, but for startSingleShotFocusInArea.
            const string __id = "startSingleShotFocusInArea.(Lcom/evsanix/datacapture/core/common/geometry/Rect;)Z";
            var __args = stackalloc JniArgumentValue [1];
            // Null maps to a Java null reference, exactly as in StartContinuousFocusInArea.
            __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
            return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='startWithSettings' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeCameraDelegateSettings'] and parameter[2][@type='com.evsanix.datacapture.core.internal.sdk.common.async.NativeWrappedPromise']]"
        [Register ("startWithSettings", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraDelegateSettings;Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedPromise;)V", "GetStartWithSettings_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegateSettings_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeWrappedPromise_Handler")]
        public override unsafe void StartWithSettings (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegateSettings? p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedPromise? p1)
        {
            // The id spells out both parameter classes and the void return.
            const string __id = "startWithSettings.(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraDelegateSettings;Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedPromise;)V";
            var __args = stackalloc JniArgumentValue [2];
            // The settings argument goes in slot 0; a null one is sent as a Java null.
            __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
            __args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : p1.Handle);
            // Slot order must follow the Java parameter order: settings first, then the promise.
            // InvokeAbstractVoidMethod returns nothing to marshal.
            _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='stop' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.common.async.NativeWrappedPromise']]"
        [Register ("stop", "(Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedPromise;)V", "GetStop_Lcom_evsanix_datacapture_core_internal_sdk_common_async_NativeWrappedPromise_Handler")]
        public override unsafe void Stop (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedPromise? p0)
        {
            // Signature of Java's stop method, which takes one promise and returns void.
            const string __id = "stop.(Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedPromise;)V";
            var __args = stackalloc JniArgumentValue [1];
            // A null promise is sent as IntPtr.Zero; otherwise its handle is passed.
            __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
            _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='updateSettings' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeCameraDelegateSettings']]"
        [Register ("updateSettings", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraDelegateSettings;)V", "GetUpdateSettings_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegateSettings_Handler")]
        public override unsafe void UpdateSettings (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegateSettings? p0)
        {
            // Signature of updateSettings, which takes one settings object and returns void.
            const string __id = "updateSettings.(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraDelegateSettings;)V";
            var __args = stackalloc JniArgumentValue [1];
            // Converts the optional settings object to a handle, with null becoming a Java null,
            // before the virtual void call.
            __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
            _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
        }

    }
}
