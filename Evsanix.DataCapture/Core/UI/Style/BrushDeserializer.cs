/*
 * Exposes the Java BrushDeserializer singleton and its static fromJson method, which turns a JSON
 * string into a Brush. The JSON text is copied into a Java string and passed to the Java method,
 * and the result is wrapped as a managed Brush, so all parsing rules are decided on the Java side.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI.Style
{

    [global::Android.Runtime.Register("com/evsanix/datacapture/core/ui/style/BrushDeserializer", DoNotGenerateAcw=true)]
    public sealed class BrushDeserializer : global::Java.Lang.Object
    {
        [global::Android.Runtime.Register ("INSTANCE")]
        public static global::Evsanix.DataCapture.Core.UI.Style.BrushDeserializer Instance {
            get {
                // Reads the Java static field INSTANCE on each access and wraps the object it
                // refers to.
                const string __id = "INSTANCE.Lcom/evsanix/datacapture/core/ui/style/BrushDeserializer;";
                return global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.UI.Style.BrushDeserializer> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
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

        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used by the runtime when wrapping the object read from INSTANCE.
        /// </summary>
        internal BrushDeserializer (IntPtr javaReference, JniHandleOwnership transfer) 
            : base (javaReference, transfer)
        {
        }

        [global::Android.Runtime.Register ("fromJson", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/ui/style/Brush;", "")]
        public static unsafe global::Evsanix.DataCapture.Core.UI.Style.Brush FromJson (string json)
        {
            const string __id = "fromJson.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/ui/style/Brush;";

            // The Java copy of json is a local reference this method owns, so the finally block
            // deletes it even when the Java call throws.
            IntPtr native_json = JNIEnv.NewString (json);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_json);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                // A null Java result gives a null Brush from GetObject.
                return global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.UI.Style.Brush> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                JNIEnv.DeleteLocalRef (native_json);
            }
        }

        /// <summary>
        /// Lookup table keyed by the Java class name, used for the static field and the method
        /// above.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/style/BrushDeserializer", typeof (BrushDeserializer));
    }
}
