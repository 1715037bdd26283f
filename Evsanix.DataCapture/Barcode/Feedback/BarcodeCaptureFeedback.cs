/*
 * Wraps a Java BarcodeCaptureFeedback object so managed code can create one, deserialize one from
 * JSON, get the default instance, and read or replace its success feedback. Every member forwards
 * through the shared _members table to a Java method identified by a JNI name-and-signature
 * string. Any returned handle is wrapped with GetObject, which takes ownership of the local
 * reference. Static Java methods go through StaticMethods and instance methods are called
 * non-virtually. The nested Companion wraps the Java companion object, which offers the same
 * defaultFeedback and fromJson calls as instance methods.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Evsanix.DataCapture.Core.Common.Feedback;

namespace Evsanix.DataCapture.Barcode.Feedback
{
    [Register("com/evsanix/datacapture/barcode/feedback/BarcodeCaptureFeedback", DoNotGenerateAcw = true)]
    public sealed class BarcodeCaptureFeedback : Java.Lang.Object
    {
        /// <summary>
        /// One peer-member table for the Java class. Every method lookup in this class goes through
        /// it, so the class name string must match the Java class exactly.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/barcode/feedback/BarcodeCaptureFeedback", typeof(BarcodeCaptureFeedback));

        /// <summary>
        /// JNI handle of the Java class, taken from the same peer table.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType both report this binding's own Java class and managed
        /// type to the Android binding runtime.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used by the runtime to wrap an existing Java reference; transfer says whether this
        /// wrapper takes ownership of the handle.
        /// </summary>
        internal BarcodeCaptureFeedback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Starting from IntPtr.Zero means no Java object exists yet when the body runs.
        /// </summary>
        [Register(".ctor", "()V", "")]
        internal unsafe BarcodeCaptureFeedback() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "()V";
            // If a handle has already been assigned during construction, the method returns so
            // that a second Java object is not created.
            if (Handle != IntPtr.Zero)
            {
                return;
            }
            // Calls the Java "()V" constructor. SetHandle must adopt the new local reference
            // before FinishCreateInstance links this managed object to it.
            var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), null);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance(__id, this, null);
        }

        [Register("fromJson", "(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/feedback/BarcodeCaptureFeedback;", "")]
        internal static unsafe BarcodeCaptureFeedback FromJsonInternal(string json)
        {
            // Despite its name, __id holds the JNI handle of a new Java string, not a method id.
            // The finally block deletes it even when the Java call throws.
            var __id = JNIEnv.NewString(json);
            try
            {
                // A one-slot argument buffer on the stack carries the string handle to the static
                // fromJson call.
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(__id);
                var __rm = _members.StaticMethods.InvokeObjectMethod("fromJson.(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/feedback/BarcodeCaptureFeedback;", __args);
                // TransferLocalRef hands the returned local reference to the wrapper, so it is not
                // deleted separately here.
                return Java.Lang.Object.GetObject<Evsanix.DataCapture.Barcode.Feedback.BarcodeCaptureFeedback>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef (__id);
            }
        }

        /// <summary>
        /// Attempts to initialize and deserialize a new barcode capture feedback object from a JSON. If there
        /// is an error while parsing, an `ArgumentException` is thrown.
        /// </summary>
        /// <returns>The created <see cref="BarcodeCaptureFeedback"/>.</returns>
        /// <param name="jsonData">The JSON data.</param>
        /// <exception cref="ArgumentException">Thrown when the argument is null, empty or if the JSON string cannot be parsed.</exception>
        public static BarcodeCaptureFeedback FromJson(string jsonData)
        {
            try
            {
                // The actual parsing happens in the Java fromJson method reached through
                // FromJsonInternal.
                return FromJsonInternal(jsonData);
            }
            catch (global::System.Exception exception)
            {
                // Any failure, including a Java exception raised while parsing, is rethrown as
                // ArgumentException. The original message is kept and the original exception
                // becomes the inner exception.
                throw new global::System.ArgumentException(exception.Message, exception);
            }
        }

        /// <summary>
        /// A default feedback with successful feedback configured.
        /// </summary>
        public static unsafe BarcodeCaptureFeedback DefaultFeedback
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.feedback']/class[@name='BarcodeCaptureFeedback']/method[@name='defaultFeedback' and count(parameter)=0]"
            [Register("defaultFeedback", "()Lcom/evsanix/datacapture/barcode/feedback/BarcodeCaptureFeedback;", "")]
            get
            {
                const string __id = "defaultFeedback.()Lcom/evsanix/datacapture/barcode/feedback/BarcodeCaptureFeedback;";
                try
                {
                    // defaultFeedback takes no parameters, so no argument buffer is passed.
                    var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
                    return Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Feedback.BarcodeCaptureFeedback>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Gets or sets the success.
        /// </summary>
        /// <value>The success.</value>
        public unsafe global::Evsanix.DataCapture.Core.Common.Feedback.Feedback Success
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.feedback']/class[@name='BarcodeCaptureFeedback']/method[@name='getSuccess' and count(parameter)=0]"
            [Register("getSuccess", "()Lcom/evsanix/datacapture/core/common/feedback/Feedback;", "")]
            get
            {
                const string __id = "getSuccess.()Lcom/evsanix/datacapture/core/common/feedback/Feedback;";
                try
                {
                    // Calls getSuccess on this instance non-virtually and wraps the returned
                    // Feedback handle.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                    return Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Feedback.Feedback>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.feedback']/class[@name='BarcodeCaptureFeedback']/method[@name='setSuccess' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.feedback.Feedback']]"
            [Register("setSuccess", "(Lcom/evsanix/datacapture/core/common/feedback/Feedback;)V", "")]
            set
            {
                const string __id = "setSuccess.(Lcom/evsanix/datacapture/core/common/feedback/Feedback;)V";
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    // A null value is passed to setSuccess as a null Java reference (IntPtr.Zero);
                    // otherwise the wrapper's handle is passed.
                    __args[0] = new JniArgumentValue((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object)value).Handle);
                    _members.InstanceMethods.InvokeNonvirtualVoidMethod(__id, this, __args);
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.feedback']/class[@name='BarcodeCaptureFeedback.Companion']"
        [Register ("com/evsanix/datacapture/barcode/feedback/BarcodeCaptureFeedback$Companion", DoNotGenerateAcw=true)]
        internal sealed class Companion : global::Java.Lang.Object {
            /// <summary>
            /// The companion class has its own peer table, separate from the outer class's, because
            /// its methods live on a different Java class.
            /// </summary>
            internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/feedback/BarcodeCaptureFeedback$Companion", typeof (Companion));

            internal static IntPtr class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// This is the only constructor, so Companion instances come from wrapping existing
            /// Java references, not from managed creation.
            /// </summary>
            internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.feedback']/class[@name='BarcodeCaptureFeedback.Companion']/method[@name='defaultFeedback' and count(parameter)=0]"
            [Register ("defaultFeedback", "()Lcom/evsanix/datacapture/barcode/feedback/BarcodeCaptureFeedback;", "")]
            public unsafe global::Evsanix.DataCapture.Barcode.Feedback.BarcodeCaptureFeedback DefaultFeedback ()
            {
                const string __id = "defaultFeedback.()Lcom/evsanix/datacapture/barcode/feedback/BarcodeCaptureFeedback;";
                try {
                    // Unlike the outer DefaultFeedback property, which makes a static call, this
                    // invokes defaultFeedback on the companion instance itself.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                    return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Feedback.BarcodeCaptureFeedback>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.feedback']/class[@name='BarcodeCaptureFeedback.Companion']/method[@name='fromJson' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register ("fromJson", "(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/feedback/BarcodeCaptureFeedback;", "")]
            public unsafe global::Evsanix.DataCapture.Barcode.Feedback.BarcodeCaptureFeedback FromJson (string json)
            {
                // The Java string is created before the try block and deleted in finally, whether
                // or not fromJson throws.
                var native_json = JNIEnv.NewString (json);
                const string __id = "fromJson.(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/feedback/BarcodeCaptureFeedback;";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_json);
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Feedback.BarcodeCaptureFeedback>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    JNIEnv.DeleteLocalRef (native_json);
                }
            }
        }


    }
}
