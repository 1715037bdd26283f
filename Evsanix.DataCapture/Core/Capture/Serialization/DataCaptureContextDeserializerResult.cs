/*
 * Wraps the Java object that contextFromJson returns and exposes its deserialized context, view
 * and warnings as read-only properties. Each property calls a Java getter through JNI via the
 * shared _members table and wraps whatever reference comes back, and nothing is stored on the
 * managed side.
 */
using System;
using Android.Runtime;

namespace Evsanix.DataCapture.Core.Capture.Serialization
{
    /// <summary>
    /// Read-only wrapper for what contextFromJson returns: the context, the view and any warnings.
    /// </summary>
    [global::Android.Runtime.Register ("com/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerResult", DoNotGenerateAcw=true)]
    public sealed unsafe class DataCaptureContextDeserializerResult : global::Java.Lang.Object {
        /// <summary>
        /// Returns the JNI class handle resolved through _members for the Java result class.
        /// </summary>
        internal static global::System.IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Gives the base Java.Lang.Object this class's member table, and the two Threshold members
        /// report its Java class and managed type.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        protected override global::System.IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }
        /// <summary>
        /// Instances come only from Java, through this handle constructor.
        /// </summary>
        internal DataCaptureContextDeserializerResult (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}


        public Evsanix.DataCapture.Core.Capture.DataCaptureContext DataCaptureContext {
            [global::Android.Runtime.Register ("getDataCaptureContext", "()Lcom/evsanix/datacapture/core/capture/DataCaptureContext;", "")]
            get {
                // The signature takes no arguments and returns a DataCaptureContext object, and
                // the call is nonvirtual so this Java class's getter runs.
                const string __id = "getDataCaptureContext.()Lcom/evsanix/datacapture/core/capture/DataCaptureContext;";
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                // TransferLocalRef adopts the returned local reference; a null Java result yields
                // null.
                return global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.Capture.DataCaptureContext> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public Evsanix.DataCapture.Core.UI.DataCaptureView View {
            [global::Android.Runtime.Register ("getView", "()Lcom/evsanix/datacapture/core/ui/DataCaptureView;", "")]
            get {
                const string __id = "getView.()Lcom/evsanix/datacapture/core/ui/DataCaptureView;";
                // Same pattern as DataCaptureContext: the returned local reference is adopted, so
                // a null view on the Java side reads as null.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.UI.DataCaptureView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Each read builds a fresh list wrapper over the Java list, so repeated reads cross JNI
        /// again and are not cached here.
        /// </summary>
        public System.Collections.Generic.IList<string> Warnings {
            [global::Android.Runtime.Register ("getWarnings", "()Ljava/util/List;", "")]
            get {
                // The Java getter returns a java.util.List, and JavaList<string>.FromJniHandle
                // wraps it so items are read as strings from the Java list.
                const string __id = "getWarnings.()Ljava/util/List;";
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Binds the Java result class name to this managed type, and every getter above resolves
        /// its Java method through it.
        /// </summary>
        internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerResult", typeof (DataCaptureContextDeserializerResult));
    }
}
