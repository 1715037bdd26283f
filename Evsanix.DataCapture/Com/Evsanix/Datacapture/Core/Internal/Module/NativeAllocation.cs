/*
 * Exposes a Java class to .NET as an abstract type. Managed code gets instances from the static
 * allocate factory, and managed subclasses provide the buffer getter and release method that Java
 * calls back into. Outgoing calls resolve their JNI methods through the shared _members table for
 * the Java class. Calls from Java arrive in the static n_ methods, which find the managed peer and
 * forward to the abstract members. A subclass must therefore override Buffer and Release.
 */
using Android.Runtime;
using Java.Interop;
using System;

// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module']/class[@name='NativeAllocation']"
namespace Com.Evsanix.Datacapture.Core.Internal.Module
{
    [global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/NativeAllocation", DoNotGenerateAcw=true)]
    public abstract class NativeAllocation : global::Java.Lang.Object {
        /// <summary>
        /// One lookup table for the Java class, shared by every instance; the factory and the
        /// constructor both resolve their JNI methods through it.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/NativeAllocation", typeof (NativeAllocation));

        internal static IntPtr class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java reference; transfer decides whether the wrapper takes over that
        /// reference or leaves it with the caller.
        /// </summary>
        protected NativeAllocation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module']/class[@name='NativeAllocation']/method[@name='allocate' and count(parameter)=1 and parameter[1][@type='int']]"
        [global::Android.Runtime.Register ("allocate", "(I)Lcom/evsanix/datacapture/core/internal/module/NativeAllocation;", "")]
        public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.NativeAllocation Allocate (int numBytes)
        {
            const string __id = "allocate.(I)Lcom/evsanix/datacapture/core/internal/module/NativeAllocation;";
            var __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (numBytes);
            // Calls the Java static allocate with numBytes and wraps the returned local reference,
            // which the new wrapper then owns.
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.NativeAllocation> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module']/class[@name='NativeAllocation']/method[@name='<init>' and count(parameter)=0]"
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe NativeAllocation () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero handle means a Java peer is already bound to this object, so no second
            // Java object is created.
            if (Handle != IntPtr.Zero)
                return;

            // Uses the runtime type so a managed subclass gets a Java instance of its own
            // registered class. The handle must be set before FinishCreateInstance runs the Java
            // no-argument constructor on this object.
            var __id = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
            SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

        /// <summary>
        /// Created on the first request in GetGetBufferHandler and reused for every later request.
        /// </summary>
        static Delegate cb_getBuffer;
        public abstract global::Java.Nio.ByteBuffer Buffer {
            [global::Android.Runtime.Register ("getBuffer", "()Ljava/nio/ByteBuffer;", "GetGetBufferHandler")]
            get;
        }

        static Delegate GetGetBufferHandler ()
        {
            if (cb_getBuffer == null)
                cb_getBuffer = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBuffer);
            return cb_getBuffer;
        }

        /// <summary>
        /// Runs when Java calls getBuffer: finds the managed peer without taking its reference and
        /// returns the overriding Buffer as a new local JNI handle.
        /// </summary>
        static IntPtr n_GetBuffer (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Module.NativeAllocation __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.NativeAllocation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.Buffer);
        }

        static Delegate cb_release;
        [global::Android.Runtime.Register ("release", "()V", "GetReleaseHandler")]
        public abstract void Release ();

        static Delegate GetReleaseHandler ()
        {
            if (cb_release == null)
                cb_release = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Release);
            return cb_release;
        }

        /// <summary>
        /// Runs when Java calls release and forwards to the managed override on the peer found for
        /// native__this.
        /// </summary>
        static void n_Release (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Module.NativeAllocation __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.NativeAllocation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Release ();
        }
    }
}
