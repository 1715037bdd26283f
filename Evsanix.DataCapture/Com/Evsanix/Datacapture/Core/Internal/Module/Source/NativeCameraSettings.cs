/*
 * Wraps a Java camera-settings object for managed code. The twelve-argument constructor builds the
 * Java instance from managed peers and primitive values. Every property, and Equals, GetHashCode
 * and ToString, forwards to the matching Java method through one shared JniPeerMembers cache. No
 * value is held on the managed side, so each read crosses JNI, and object-typed reads return a
 * managed peer for the Java result.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.Json;
using Java.Interop;
using Evsanix.DataCapture.Core.Source;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Source
{
    /// <summary>
    /// Maps this managed type to the Java class named in the attribute. DoNotGenerateAcw means no
    /// Java callable wrapper is produced for it, so the existing Java class is used directly.
    /// Because the class is also sealed, no managed subclass can extend it.
    /// </summary>
    [global::Android.Runtime.Register("com/evsanix/datacapture/core/internal/module/source/NativeCameraSettings", DoNotGenerateAcw = true)]
    public sealed class NativeCameraSettings : global::Java.Lang.Object
    {
        /// <summary>
        /// Per-class JNI lookup cache. It resolves the Java class once and caches the method IDs
        /// looked up by the "name.signature" strings used below. The constructors, getters and
        /// overrides in this class all go through it.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/core/internal/module/source/NativeCameraSettings", typeof(NativeCameraSettings));

        /// <summary>
        /// JNI class handle from the shared cache. It hides the base member of the same name, so
        /// class lookups on this type resolve to this Java class.
        /// </summary>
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

        /// <summary>
        /// ThresholdClass and ThresholdType are both read from _members, so the class handle and
        /// the managed type always describe the same Java class.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java object handle without running any Java constructor. The transfer
        /// value decides whether this peer takes over the given reference and later releases it, or
        /// leaves it with the caller.
        /// </summary>
        internal NativeCameraSettings(IntPtr javaReference, JniHandleOwnership transfer) : 
                base(javaReference, transfer)
        {
        }

        [Register(".ctor", "(Lcom/evsanix/datacapture/core/source/VideoResolution;FFFLcom/evsanix/datacapture/core/internal/module/source/NativeFocusSettings;IZFZLcom/evsanix/datacapture/core/internal/module/source/NativeTonemapCurve;Lcom/evsanix/datacapture/core/internal/module/source/NativeNoiseReduction;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V", "")]
        public unsafe NativeCameraSettings(VideoResolution preferredResolution, float minFrameRate, float maxFrameRate, float zoomFactor, NativeFocusSettings focus, int api, bool overwriteWithHighestResolution, float exposureTargetBias, bool colorCorrection, NativeTonemapCurve toneMappingCurve, NativeNoiseReduction noiseReductionMode, NativeJsonValue properties) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // If the base call has already bound a Java handle, running the Java constructor would
            // create a second Java object, so the method returns early.
            if (Handle != IntPtr.Zero)
                return;

            // Stack-allocated argument block that is released on return. It has twelve slots to
            // match the signature, and slot i carries parameter i.
            JniArgumentValue* __args = stackalloc JniArgumentValue[12];
            // Object arguments are passed as their JNI handles. A null managed value becomes
            // IntPtr.Zero, which Java receives as null, so nulls are not rejected here.
            __args[0] = new JniArgumentValue(((object)preferredResolution) == null ? IntPtr.Zero : ((global::Java.Lang.Object)preferredResolution).Handle);
            __args[1] = new JniArgumentValue(minFrameRate);
            __args[2] = new JniArgumentValue(maxFrameRate);
            __args[3] = new JniArgumentValue(zoomFactor);
            __args[4] = new JniArgumentValue(((object)focus) == null ? IntPtr.Zero : ((global::Java.Lang.Object)focus).Handle);
            __args[5] = new JniArgumentValue(api);
            __args[6] = new JniArgumentValue(overwriteWithHighestResolution);
            __args[7] = new JniArgumentValue(exposureTargetBias);
            __args[8] = new JniArgumentValue(colorCorrection);
            __args[9] = new JniArgumentValue(((object)toneMappingCurve) == null ? IntPtr.Zero : ((global::Java.Lang.Object)toneMappingCurve).Handle);
            __args[10] = new JniArgumentValue(((object)noiseReductionMode) == null ? IntPtr.Zero : ((global::Java.Lang.Object)noiseReductionMode).Handle);
            __args[11] = new JniArgumentValue(((object)properties) == null ? IntPtr.Zero : ((global::Java.Lang.Object)properties).Handle);
            // Allocates the Java instance. GetType() is passed so the lookup uses the runtime
            // type, which for this sealed class is always NativeCameraSettings.
            JniObjectReference reference = _members.InstanceMethods.StartCreateInstance("(Lcom/evsanix/datacapture/core/source/VideoResolution;FFFLcom/evsanix/datacapture/core/internal/module/source/NativeFocusSettings;IZFZLcom/evsanix/datacapture/core/internal/module/source/NativeTonemapCurve;Lcom/evsanix/datacapture/core/internal/module/source/NativeNoiseReduction;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V", GetType(), __args);
            // The peer takes ownership of the new local reference before FinishCreateInstance runs
            // the Java constructor body. This way the managed object is already registered if Java
            // calls back into it during construction.
            SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
            // Runs the Java constructor with the same signature and arguments used to allocate the
            // instance.
            _members.InstanceMethods.FinishCreateInstance("(Lcom/evsanix/datacapture/core/source/VideoResolution;FFFLcom/evsanix/datacapture/core/internal/module/source/NativeFocusSettings;IZFZLcom/evsanix/datacapture/core/internal/module/source/NativeTonemapCurve;Lcom/evsanix/datacapture/core/internal/module/source/NativeNoiseReduction;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)V", this, __args);
        }

        /// <summary>
        /// Reads the value through Java getApi on every access, and nothing is cached on the
        /// managed side. The nonvirtual call invokes this class's own Java getter, and the other
        /// primitive getters below follow the same pattern.
        /// </summary>
        public unsafe int Api
        {
            [Register("getApi", "()I", "")]
            get
            {
                const string __id = "getApi.()I";
                
                var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method(__id, this, null);
                return __rm;
            }
        }

        public unsafe bool ColorCorrection
        {
            [Register("getColorCorrection", "()Z", "")]
            get
            {
                const string __id = "getColorCorrection.()Z";
                
                var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod(__id, this, null);
                return __rm;
            }
        }

        public unsafe float ExposureTargetBias
        {
            [Register("getExposureTargetBias", "()F", "")]
            get
            {
                const string __id = "getExposureTargetBias.()F";
                
                var __rm = _members.InstanceMethods.InvokeNonvirtualSingleMethod(__id, this, null);
                return __rm;
            }
        }

        /// <summary>
        /// Object-typed getters receive a JNI local reference. GetObject with TransferLocalRef
        /// returns the managed peer for it and releases the local reference. When Java returns
        /// null, the zero handle yields null.
        /// </summary>
        public unsafe NativeFocusSettings Focus
        {
            [Register("getFocus", "()Lcom/evsanix/datacapture/core/internal/module/source/NativeFocusSettings;", "")]
            get
            {
                const string __id = "getFocus.()Lcom/evsanix/datacapture/core/internal/module/source/NativeFocusSettings;";
                
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFocusSettings>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public unsafe float MaxFrameRate
        {
            [Register("getMaxFrameRate", "()F", "")]
            get
            {
                const string __id = "getMaxFrameRate.()F";
                
                var __rm = _members.InstanceMethods.InvokeNonvirtualSingleMethod(__id, this, null);
                return __rm;
            }
        }

        public unsafe float MinFrameRate
        {
            [Register("getMinFrameRate", "()F", "")]
            get
            {
                const string __id = "getMinFrameRate.()F";
                
                var __rm = _members.InstanceMethods.InvokeNonvirtualSingleMethod(__id, this, null);
                return __rm;
            }
        }

        public unsafe NativeNoiseReduction NoiseReductionMode
        {
            [Register("getNoiseReductionMode", "()Lcom/evsanix/datacapture/core/internal/module/source/NativeNoiseReduction;", "")]
            get
            {
                const string __id = "getNoiseReductionMode.()Lcom/evsanix/datacapture/core/internal/module/source/NativeNoiseReduction;";
                
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeNoiseReduction>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public unsafe bool OverwriteWithHighestResolution
        {
            [Register("getOverwriteWithHighestResolution", "()Z", "")]
            get
            {
                const string __id = "getOverwriteWithHighestResolution.()Z";
                
                var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod(__id, this, null);
                return __rm;
            }
        }

        public unsafe VideoResolution PreferredResolution
        {
            [Register("getPreferredResolution", "()Lcom/evsanix/datacapture/core/source/VideoResolution;", "")]
            get
            {
                const string __id = "getPreferredResolution.()Lcom/evsanix/datacapture/core/source/VideoResolution;";
                
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.VideoResolution>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public unsafe NativeJsonValue Properties
        {
            [Register("getProperties", "()Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;", "")]
            get
            {
                const string __id = "getProperties.()Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;";
                
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public unsafe NativeTonemapCurve ToneMappingCurve
        {
            [Register("getToneMappingCurve", "()Lcom/evsanix/datacapture/core/internal/module/source/NativeTonemapCurve;", "")]
            get
            {
                const string __id = "getToneMappingCurve.()Lcom/evsanix/datacapture/core/internal/module/source/NativeTonemapCurve;";
                
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeTonemapCurve>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public unsafe float ZoomFactor
        {
            [Register("getZoomFactor", "()F", "")]
            get
            {
                const string __id = "getZoomFactor.()F";
                
                var __rm = _members.InstanceMethods.InvokeNonvirtualSingleMethod(__id, this, null);
                return __rm;
            }
        }

        /// <summary>
        /// Delegates equality to Java equals, so two different managed peers compare by the Java
        /// rule. A null obj is passed as a Java null. Only this Java.Lang.Object overload is
        /// overridden here.
        /// </summary>
        [Register("equals", "(Ljava/lang/Object;)Z", "")]
        public sealed override unsafe bool Equals(global::Java.Lang.Object obj)
        {
            const string __id = "equals.(Ljava/lang/Object;)Z";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(((object)obj) == null ? IntPtr.Zero : ((global::Java.Lang.Object)obj).Handle);
            var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod(__id, this, __args);
            return __rm;
        }

        /// <summary>
        /// Forwards to Java hashCode, so hashing follows the same Java-side rule as Equals above.
        /// </summary>
        [Register("hashCode", "()I", "")]
        public sealed override unsafe int GetHashCode()
        {
            const string __id = "hashCode.()I";
            
            var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method(__id, this, null);
            return __rm;
        }

        [Register("toString", "()Ljava/lang/String;", "")]
        public sealed override unsafe string ToString()
        {
            const string __id = "toString.()Ljava/lang/String;";
            
            var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
            // Converts the returned Java string to a managed string and releases its local
            // reference. A null Java result gives null.
            return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }
    }
}
