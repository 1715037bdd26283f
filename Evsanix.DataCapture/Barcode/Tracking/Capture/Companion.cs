/*
 * Adds a nested binding for the Java BarcodeTrackingSettings$Companion class to the partial
 * BarcodeTrackingSettings type. Its one call, FromJson, invokes the Java instance method fromJson
 * on a companion object and wraps the settings object that comes back. It has no public
 * constructor, so an instance can only come from wrapping an existing Java reference.
 */
using System;
using Android.Runtime;
using Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture;
using Java.Interop;
using Evsanix.DataCapture.Barcode.Data;

namespace Evsanix.DataCapture.Barcode.Tracking.Capture
{
    public sealed partial class BarcodeTrackingSettings {

        /// <summary>
        /// A helper class that holds the companion object for the container class.
        /// </summary>
        [Android.Runtime.Register ("com/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingSettings$Companion", DoNotGenerateAcw=true)]
        internal sealed partial class Companion : global::Java.Lang.Object {
            /// <summary>
            /// Keyed to the $Companion JNI class and kept separate from the outer class's _members,
            /// so lookups here resolve against the companion.
            /// </summary>
            internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingSettings$Companion", typeof (BarcodeTrackingSettings.Companion));

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            internal static IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            /// <summary>
            /// The only constructor, which wraps an existing Java companion reference.
            /// </summary>
            internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }

            /// <summary>
            /// Unlike BarcodeTrackingSettings.FromJson, this method does not catch Java exceptions,
            /// so they reach the caller unchanged. The call is made on an instance, so this
            /// wrapper's handle must refer to a live companion object.
            /// </summary>
            [Android.Runtime.Register ("fromJson", "(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingSettings;", "")]
            public unsafe global::Evsanix.DataCapture.Barcode.Tracking.Capture.BarcodeTrackingSettings FromJson (string jsonData)
            {
                IntPtr native_jsonData = global::Android.Runtime.JNIEnv.NewString (jsonData);
                try {
                    var __args = stackalloc Java.Interop.JniArgumentValue [1];
                    __args [0] = new Java.Interop.JniArgumentValue (native_jsonData);
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("fromJson.(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingSettings;", this, __args);
                    // GetObject takes over the returned local reference and produces the
                    // BarcodeTrackingSettings wrapper.
                    return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Tracking.Capture.BarcodeTrackingSettings> (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                } finally {
                    // The Java string is a local reference and is deleted whether or not the call
                    // throws.
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_jsonData);
                }
            }
        }
    }
}
