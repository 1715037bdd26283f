/*
 * Exposes a Java rectangular location-selection class to C# by forwarding every call over JNI.
 * Each member builds a JNI argument array, looks up the Java method through the shared, cached
 * `_members` table using a name-plus-signature key, invokes it, and wraps the returned local
 * reference in a managed peer. Static factories on the outer class call Java static methods. The
 * nested `Companion` wrapper calls the same factories as instance methods on a Java companion
 * object. The only state is the per-class JNI metadata cache and each wrapper's Java handle.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Area {
    /// <summary>
    /// `DoNotGenerateAcw=true` binds this type to an existing Java class, so no Java callable
    /// wrapper is generated for it, and the JNI class name must match the Java class exactly.
    /// </summary>
    [global::Android.Runtime.Register("com/evsanix/datacapture/core/area/RectangularLocationSelection", DoNotGenerateAcw=true)]
    public sealed class RectangularLocationSelection : global::Java.Lang.Object, global::Evsanix.DataCapture.Core.Area.ILocationSelection {
        /// <summary>
        /// Caches the Java class lookup and the method IDs resolved from each `__id` string, so the
        /// cost of a lookup is paid once per class rather than on every call.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/area/RectangularLocationSelection", typeof (RectangularLocationSelection));
        /// <summary>
        /// Raw JNI class handle, taken from the same cached class reference that all members of
        /// this type use.
        /// </summary>
        internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;
        public sealed override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;
        /// <summary>
        /// `ThresholdType` and `ThresholdClass` tell the `Java.Lang.Object` base which managed type
        /// and Java class mark the binding boundary; because the class is sealed, both always
        /// describe this exact type.
        /// </summary>
        protected sealed override global::System.Type ThresholdType => _members.ManagedPeerType;
        protected sealed override global::System.IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;
        /// <summary>
        /// Used by the runtime to wrap a Java object that already exists, such as a factory result;
        /// `transfer` decides whether this wrapper takes over the incoming reference.
        /// </summary>
        internal RectangularLocationSelection (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }
        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.area']/class[@name='RectangularLocationSelection']/constructor[@name='RectangularLocationSelection' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.area.NativeRectangularLocationSelection']]"
        [Register (".ctor", "(Lcom/evsanix/datacapture/core/internal/sdk/area/NativeRectangularLocationSelection;)V", "")]
        internal unsafe RectangularLocationSelection (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Area.NativeRectangularLocationSelection impl) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle means the Java side already created the object and attached this
            // managed peer, so creating a second Java instance here must be skipped.
            if (Handle != IntPtr.Zero)
                return;

            // The JNI constructor signature takes one object argument and returns void (`V`); it
            // must match the Java constructor exactly, or the method lookup fails at run time.
            const string __id = "(Lcom/evsanix/datacapture/core/internal/sdk/area/NativeRectangularLocationSelection;)V";
            // The argument array lives on the stack and is valid only during this call, so it
            // avoids a heap allocation but must not be stored.
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // A null `impl` is sent as a zero handle, which Java receives as `null`.
            __args [0] = new JniArgumentValue ((impl == null) ? IntPtr.Zero : ((global::Java.Lang.Object) impl).Handle);
            // Starts creating the Java instance for the runtime type of this wrapper and returns a
            // local reference to it.
            var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
            // Takes ownership of that local reference and binds it to this wrapper; this has to
            // happen before `FinishCreateInstance` so that the finishing step sees a peer that
            // already has its handle.
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            // Completes construction using the same signature and arguments that were passed to
            // `StartCreateInstance`.
            _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.area']/class[@name='RectangularLocationSelection']/method[@name='getSizeWithUnitAndAspect' and count(parameter)=0]"
        public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.SizeWithUnitAndAspect SizeWithUnitAndAspect {
            // Binds the getter to the Java no-argument method whose JNI signature returns a
            // `SizeWithUnitAndAspect` object.
            [Register ("getSizeWithUnitAndAspect", "()Lcom/evsanix/datacapture/core/common/geometry/SizeWithUnitAndAspect;", "")]
            get {
                const string __id = "getSizeWithUnitAndAspect.()Lcom/evsanix/datacapture/core/common/geometry/SizeWithUnitAndAspect;";
                // Passes null arguments because the Java getter takes none. The call is
                // non-virtual, which is enough here because the class is sealed.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                // `TransferLocalRef` makes the returned wrapper own the JNI local reference and
                // release it. A Java `null` comes back as a C# `null`.
                return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.SizeWithUnitAndAspect> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.area']/class[@name='RectangularLocationSelection.Companion']/method[@name='withHeightAndAspectRatio' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.FloatWithUnit'] and parameter[2][@type='float']]"
        [Register ("withHeightAndAspectRatio", "(Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;F)Lcom/evsanix/datacapture/core/area/RectangularLocationSelection;", "")]
        public unsafe static global::Evsanix.DataCapture.Core.Area.RectangularLocationSelection CreateWithHeightAndAspectRatio (global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit height, float widthToHeightAspectRatio)
        {
            // The key splits at the dot into a method name and a JNI signature:
            // `(…FloatWithUnit;F)` means one object plus one float, and
            // `L…RectangularLocationSelection;` is the return type.
            const string __id = "withHeightAndAspectRatio.(Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;F)Lcom/evsanix/datacapture/core/area/RectangularLocationSelection;";
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            // A null `height` becomes a zero handle, so Java receives `null`; any validation of
            // that value happens on the Java side.
            __args [0] = new JniArgumentValue ((height == null) ? IntPtr.Zero : ((global::Java.Lang.Object) height).Handle);
            // The float is passed as a JNI `F` argument with no conversion on this side.
            __args [1] = new JniArgumentValue (widthToHeightAspectRatio);
            // Calls the static Java method on the outer class, so no companion instance is needed.
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            // Wraps the new Java object in a managed peer that owns the returned local reference.
            return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Area.RectangularLocationSelection> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Maps to the Java companion class; its methods are instance calls, so they need a wrapper
        /// bound to a live Java companion object.
        /// </summary>
        [Register ("com/evsanix/datacapture/core/area/RectangularLocationSelection$Companion", DoNotGenerateAcw=true)]
        internal sealed class Companion : global::Java.Lang.Object {
            /// <summary>
            /// The companion keeps a separate metadata cache keyed to its own Java class, because
            /// method IDs resolved on the outer class would not apply here.
            /// </summary>
            internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/area/RectangularLocationSelection$Companion", typeof (Companion));
            internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;
            public sealed override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;
            protected sealed override global::System.Type ThresholdType => _members.ManagedPeerType;
            protected sealed override global::System.IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;
            /// <summary>
            /// This is the only constructor, so each `Companion` wrapper comes from an existing
            /// Java reference that the runtime wraps.
            /// </summary>
            internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }
            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.area']/class[@name='RectangularLocationSelection.Companion']/method[@name='withHeightAndAspectRatio' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.FloatWithUnit'] and parameter[2][@type='float']]"
            [Register ("withHeightAndAspectRatio", "(Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;F)Lcom/evsanix/datacapture/core/area/RectangularLocationSelection;", "")]
            public unsafe global::Evsanix.DataCapture.Core.Area.RectangularLocationSelection WithHeightAndAspectRatio (global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit height, float widthToHeightAspectRatio)
            {
                // Uses the same Java method name and signature as the outer static factory, but
                // resolves it against the companion class.
                const string __id = "withHeightAndAspectRatio.(Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;F)Lcom/evsanix/datacapture/core/area/RectangularLocationSelection;";
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue ((height == null) ? IntPtr.Zero : ((global::Java.Lang.Object) height).Handle);
                __args [1] = new JniArgumentValue (widthToHeightAspectRatio);
                // Invoked non-virtually on this companion object, with the height handle and the
                // ratio as its two arguments.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                // Each call returns a new managed wrapper that owns the local reference to the
                // Java result.
                return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Area.RectangularLocationSelection> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.area']/class[@name='RectangularLocationSelection.Companion']/method[@name='withSize' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.SizeWithUnit']]"
            [Register ("withSize", "(Lcom/evsanix/datacapture/core/common/geometry/SizeWithUnit;)Lcom/evsanix/datacapture/core/area/RectangularLocationSelection;", "")]
            public unsafe global::Evsanix.DataCapture.Core.Area.RectangularLocationSelection WithSize (global::Evsanix.DataCapture.Core.Common.Geometry.SizeWithUnit size)
            {
                // The signature takes one `SizeWithUnit` object and returns the selection object.
                const string __id = "withSize.(Lcom/evsanix/datacapture/core/common/geometry/SizeWithUnit;)Lcom/evsanix/datacapture/core/area/RectangularLocationSelection;";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((size == null) ? IntPtr.Zero : ((global::Java.Lang.Object) size).Handle);
                // A null `size` is forwarded as Java `null`; what happens after that is decided by
                // the Java method.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Area.RectangularLocationSelection> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.area']/class[@name='RectangularLocationSelection.Companion']/method[@name='withWidthAndAspectRatio' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.FloatWithUnit'] and parameter[2][@type='float']]"
            [Register ("withWidthAndAspectRatio", "(Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;F)Lcom/evsanix/datacapture/core/area/RectangularLocationSelection;", "")]
            public unsafe global::Evsanix.DataCapture.Core.Area.RectangularLocationSelection WithWidthAndAspectRatio (global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit width, float heightToWidthAspectRatio)
            {
                // This mirrors the height variant, with the first argument read as a width and the
                // float named as a height-to-width ratio.
                const string __id = "withWidthAndAspectRatio.(Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;F)Lcom/evsanix/datacapture/core/area/RectangularLocationSelection;";
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue ((width == null) ? IntPtr.Zero : ((global::Java.Lang.Object) width).Handle);
                __args [1] = new JniArgumentValue (heightToWidthAspectRatio);
                // The call goes to the companion object, not to the static outer-class method.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Area.RectangularLocationSelection> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }

        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.area']/class[@name='RectangularLocationSelection']/method[@name='withSize' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.SizeWithUnit']]"
        [Register ("withSize", "(Lcom/evsanix/datacapture/core/common/geometry/SizeWithUnit;)Lcom/evsanix/datacapture/core/area/RectangularLocationSelection;", "")]
        public unsafe static global::Evsanix.DataCapture.Core.Area.RectangularLocationSelection Create (global::Evsanix.DataCapture.Core.Common.Geometry.SizeWithUnit size)
        {
            // The outer `Create` maps to the Java method `withSize`, with the same signature as
            // `Companion.WithSize`.
            const string __id = "withSize.(Lcom/evsanix/datacapture/core/common/geometry/SizeWithUnit;)Lcom/evsanix/datacapture/core/area/RectangularLocationSelection;";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue ((size == null) ? IntPtr.Zero : ((global::Java.Lang.Object) size).Handle);
            // A static invocation on the outer class, resolved through the outer `_members` cache.
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Area.RectangularLocationSelection> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.area']/class[@name='RectangularLocationSelection.Companion']/method[@name='withWidthAndAspectRatio' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.FloatWithUnit'] and parameter[2][@type='float']]"
        [Register ("withWidthAndAspectRatio", "(Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;F)Lcom/evsanix/datacapture/core/area/RectangularLocationSelection;", "")]
        public unsafe static global::Evsanix.DataCapture.Core.Area.RectangularLocationSelection CreateWithWidthAndAspectRatio (global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit width, float heightToWidthAspectRatio)
        {
            // The static counterpart of `Companion.WithWidthAndAspectRatio`, using the same JNI
            // key.
            const string __id = "withWidthAndAspectRatio.(Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;F)Lcom/evsanix/datacapture/core/area/RectangularLocationSelection;";
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue ((width == null) ? IntPtr.Zero : ((global::Java.Lang.Object) width).Handle);
            __args [1] = new JniArgumentValue (heightToWidthAspectRatio);
            // Passes the width handle, or zero when `width` is null, together with the ratio float
            // to the static Java method; the result is then wrapped with ownership of its local
            // reference.
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Area.RectangularLocationSelection> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }
    }
}
