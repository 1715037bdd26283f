/*
 * Wraps the Java class com/evsanix/datacapture/core/ui/style/Brush so managed code can create a
 * brush from a fill color, a stroke color and a stroke width, and read those values back. Every
 * member forwards to the Java object through the shared _members lookup table. The constructor
 * creates the Java instance, and the getters, equality, hash code and text form each call the
 * matching Java method, so no value is cached on the managed side. TransparentBrush reaches the
 * Java static transparent() factory, and the nested Companion type wraps the Java companion object
 * of the same class.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI.Style
{

    [global::Android.Runtime.Register("com/evsanix/datacapture/core/ui/style/Brush", DoNotGenerateAcw=true)]
    public sealed class Brush : global::Java.Lang.Object
    {

        /// <summary>
        /// Each read calls the Java factory again and wraps whatever object it returns; nothing is
        /// stored in this wrapper.
        /// </summary>
        public static Brush TransparentBrush
		{
			get { return Transparent(); }
		}

    /// <summary>
    /// Managed peer for the Java Brush$Companion object, with its own _members table keyed by that
    /// nested Java class name.
    /// </summary>
    [global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/style/Brush$Companion", DoNotGenerateAcw=true)]
        internal sealed class Companion : global::Java.Lang.Object {
            internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/style/Brush$Companion", typeof (Brush.Companion));

            internal static new IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }

        [global::Android.Runtime.Register ("transparent", "()Lcom/evsanix/datacapture/core/ui/style/Brush;", "")]
            public unsafe Brush Transparent ()
            {
                const string __id = "transparent.()Lcom/evsanix/datacapture/core/ui/style/Brush;";

                // Calls transparent() as an instance method on this companion object, unlike the
                // static Brush.Transparent, and hands the returned local reference over to the
                // wrapper.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<Brush>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType tell the Android runtime which Java class and managed
        /// type this wrapper stands for, both taken from _members.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used by the runtime to wrap an existing Java Brush, as GetObject does in Transparent;
        /// transfer decides whether this wrapper takes over the passed reference.
        /// </summary>
        internal Brush (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        [global::Android.Runtime.Register (".ctor", "(IIF)V", "")]
        public unsafe Brush (int fillColor, int strokeColor, float strokeWidth) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero handle means the runtime has already bound this wrapper to a Java object,
            // so returning here avoids creating a second Java instance.
            if (Handle != IntPtr.Zero)
                return;

            // Arguments follow the JNI signature (IIF)V, two ints and then a float in this order;
            // changing the order or types breaks the constructor lookup.
            JniArgumentValue* __args = stackalloc JniArgumentValue [3];
            __args [0] = new JniArgumentValue (fillColor);
            __args [1] = new JniArgumentValue (strokeColor);
            __args [2] = new JniArgumentValue (strokeWidth);
            var __r = _members.InstanceMethods.StartCreateInstance ("(IIF)V", GetType (), __args);
            // The handle must be set before FinishCreateInstance, which runs the Java constructor
            // on the object now owned by this wrapper.
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("(IIF)V", this, __args);
        }

        [global::Android.Runtime.Register ("equals", "(Ljava/lang/Object;)Z", "")]
        public sealed override unsafe bool Equals (global::Java.Lang.Object other)
        {
            const string __id = "equals.(Ljava/lang/Object;)Z";

            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // A null argument is passed as a null Java reference, and the Java equals decides the
            // result.
            __args [0] = new JniArgumentValue ((other == null) ? IntPtr.Zero : ((global::Java.Lang.Object) other).Handle);
            var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);

            return __rm;
        }

        public unsafe int FillColor {
            [global::Android.Runtime.Register ("getFillColor", "()I", "")]
            get {
                const string __id = "getFillColor.()I";

                var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
                return __rm;
            }
        }

        public unsafe int StrokeColor {
            [global::Android.Runtime.Register ("getStrokeColor", "()I", "")]
            get {
                const string __id = "getStrokeColor.()I";

                var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
                return __rm;
            }
        }

        public unsafe float StrokeWidth {
            [global::Android.Runtime.Register ("getStrokeWidth", "()F", "")]
            get {
                const string __id = "getStrokeWidth.()F";

                var __rm = _members.InstanceMethods.InvokeNonvirtualSingleMethod (__id, this, null);
                return __rm;
            }
        }

        [global::Android.Runtime.Register ("hashCode", "()I", "")]
        public sealed override unsafe int GetHashCode ()
        {
            const string __id = "hashCode.()I";

            // Uses the Java hashCode so that it stays consistent with the Java-side equals used by
            // Equals.
            var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
            return __rm;
        }

        [global::Android.Runtime.Register ("toString", "()Ljava/lang/String;", "")]
        public sealed override unsafe string ToString ()
        {
            const string __id = "toString.()Ljava/lang/String;";

            var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
            // GetString copies the Java string into a managed string and releases the local
            // reference it is given.
            return Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        [global::Android.Runtime.Register ("transparent", "()Lcom/evsanix/datacapture/core/ui/style/Brush;", "")]
        internal static unsafe Brush Transparent ()
        {
            const string __id = "transparent.()Lcom/evsanix/datacapture/core/ui/style/Brush;";

            // Static call with no arguments; the returned local reference is handed to the wrapper
            // that GetObject returns.
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
            return global::Java.Lang.Object.GetObject<Brush> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Lookup table for this Java class's methods and class reference; every member above goes
        /// through it.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/style/Brush", typeof (Brush));
    }
}
