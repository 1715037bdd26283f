/*
 * Exposes three static Java helpers that work on byte data. GetArraySize and GetElementAtIndex
 * copy a managed byte[] into a new Java array, call Java, and then copy the Java array back into
 * the caller's array. Any change made on the Java side is therefore visible after the call.
 * Multiply instead passes an existing ByteBuffer by reference without copying. The abstract class
 * and its invoker carry only constructors and the peer plumbing around the _members table.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module {
  // Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module']/class[@name='NativeByteArrayTest']"
  [global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/NativeByteArrayTest", DoNotGenerateAcw=true)]
  public abstract partial class NativeByteArrayTest : global::Java.Lang.Object {
    /// <summary>
    /// Raw JNI class handle, taken from _members.
    /// </summary>
    internal static IntPtr class_ref {
      get {
        return _members.JniPeerType.PeerReference.Handle;
      }
    }

    // Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module']/class[@name='NativeByteArrayTest']/constructor[@name='NativeByteArrayTest' and count(parameter)=0]"
    [Register (".ctor", "()V", "")]
    public unsafe NativeByteArrayTest ()
      : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
    {
      // An existing handle means the peer is already bound, so construction stops.
      if (Handle != IntPtr.Zero)
        return;
      // The handle is bound before the Java ()V constructor runs in FinishCreateInstance.
      JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
      SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
      _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
    }
    // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module']/class[@name='NativeByteArrayTest']/method[@name='getArraySize' and count(parameter)=1 and parameter[1][@type='byte[]']]"
    [Register ("getArraySize", "([B)I", "")]
    public static unsafe int GetArraySize (byte[] data)
    {
      // NewArray copies every element into a new Java byte[], so each call costs a full copy in
      // and, in the finally block, a full copy back.
      IntPtr native_data = JNIEnv.NewArray (data);
      try {
        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
        __args [0] = new JniArgumentValue (native_data);
        // The int result comes straight from Java and is returned unchanged.
        var __rm = _members.StaticMethods.InvokeInt32Method ("getArraySize.([B)I", __args);
        return __rm;
      } finally {
        // Copy-back and reference deletion run only for non-null data. They also run when the Java
        // call throws, so the caller's array still receives whatever Java wrote.
        if (data != null) {
          JNIEnv.CopyArray (native_data, data);
          JNIEnv.DeleteLocalRef (native_data);
        }
      }
    }

    // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module']/class[@name='NativeByteArrayTest']/method[@name='getElementAtIndex' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='int']]"
    [Register ("getElementAtIndex", "([BI)B", "")]
    public static unsafe sbyte GetElementAtIndex (byte[] data, int index)
    {
      // A full copy of data into a new Java array, as in GetArraySize.
      IntPtr native_data = JNIEnv.NewArray (data);
      try {
        JniArgumentValue* __args = stackalloc JniArgumentValue [2];
        __args [0] = new JniArgumentValue (native_data);
        __args [1] = new JniArgumentValue (index);
        // Java bytes are signed, so the result is sbyte. A managed element of 255 (0xFF) comes
        // back as -1.
        var __rm = _members.StaticMethods.InvokeSByteMethod ("getElementAtIndex.([BI)B", __args);
        return __rm;
      } finally {
        // The same copy-back and cleanup as GetArraySize, skipped for null data.
        if (data != null) {
          JNIEnv.CopyArray (native_data, data);
          JNIEnv.DeleteLocalRef (native_data);
        }
      }
    }

    // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module']/class[@name='NativeByteArrayTest']/method[@name='multiply' and count(parameter)=2 and parameter[1][@type='java.nio.ByteBuffer'] and parameter[2][@type='int']]"
    [Register ("multiply", "(Ljava/nio/ByteBuffer;I)V", "")]
    public static unsafe void Multiply (global::Java.Nio.ByteBuffer memoryRegion, int factor)
    {
      // Two stack slots, one for the buffer reference and one for the factor.
      JniArgumentValue* __args = stackalloc JniArgumentValue [2];
      // A null memoryRegion is sent as a null Java reference. Otherwise the existing buffer's
      // handle is passed, so Java works on the same memory and nothing is copied back afterwards.
      __args [0] = new JniArgumentValue (((object) memoryRegion) == null ? IntPtr.Zero : ((global::Java.Lang.Object) memoryRegion).Handle);
      __args [1] = new JniArgumentValue (factor);
      _members.StaticMethods.InvokeVoidMethod ("multiply.(Ljava/nio/ByteBuffer;I)V", __args);
    }
    
    /// <summary>
    /// The new modifier hides the base table; the class name must match the Register attribute.
    /// </summary>
    internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/NativeByteArrayTest", typeof (NativeByteArrayTest));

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
    /// Wraps an existing Java reference; transfer decides ownership.
    /// </summary>
    protected NativeByteArrayTest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

  }

  /// <summary>
  /// Concrete wrapper for Java instances of the abstract class, with no members beyond the peer
  /// plumbing.
  /// </summary>
  [global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/NativeByteArrayTest", DoNotGenerateAcw=true)]
  internal class NativeByteArrayTestInvoker : NativeByteArrayTest {

    public NativeByteArrayTestInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

    /// <summary>
    /// A separate table keyed to the invoker type, under the same Java class name.
    /// </summary>
    internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/NativeByteArrayTest", typeof (NativeByteArrayTestInvoker));

    public override global::Java.Interop.JniPeerMembers JniPeerMembers {
      get { return _members; }
    }

    protected override global::System.Type ThresholdType {
      get { return _members.ManagedPeerType; }
    }

  }
}
