/*
 * Concrete wrapper that lets C# use a Java NativeAllocation object when no C# subclass implements
 * it. Buffer and Release each forward by JNI to the Java object's own implementation, using ids
 * resolved through the invoker's _members table.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module {
  [global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/NativeAllocation", DoNotGenerateAcw=true)]
  internal class NativeAllocationInvoker : NativeAllocation {

    public NativeAllocationInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

    /// <summary>
    /// Keyed by the Java class name shared with NativeAllocation, but tied to the invoker type.
    /// </summary>
    internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/NativeAllocation", typeof (NativeAllocationInvoker));

    public override global::Java.Interop.JniPeerMembers JniPeerMembers {
      get { return _members; }
    }

    protected override global::System.Type ThresholdType {
      get { return _members.ManagedPeerType; }
    }

    /// <summary>
    /// Every read makes a fresh JNI call to getBuffer, so repeated reads are not cached here.
    /// </summary>
    public override unsafe global::Java.Nio.ByteBuffer Buffer {
      // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module']/class[@name='NativeAllocation']/method[@name='getBuffer' and count(parameter)=0]"
      [Register ("getBuffer", "()Ljava/nio/ByteBuffer;", "GetGetBufferHandler")]
      get {
        var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getBuffer.()Ljava/nio/ByteBuffer;", this, null);
        // The ByteBuffer wrapper takes over the returned local reference.
        return global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
      }
    }

    // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module']/class[@name='NativeAllocation']/method[@name='release' and count(parameter)=0]"
    [Register ("release", "()V", "GetReleaseHandler")]
    public override unsafe void Release ()
    {
      // Virtual dispatch on the Java object runs its release() with no arguments.
      _members.InstanceMethods.InvokeAbstractVoidMethod ("release.()V", this, null);
    }

  }
}
