/*
 * Wraps an abstract Java configuration class for saving a frame sequence. Create converts a
 * writable path to a Java string, calls the Java static factory, and returns the managed wrapper.
 * The public constructor builds a Java peer for C# subclasses. The invoker class wraps Java
 * instances that have no C# subclass. Both classes resolve ids by the same JNI class name.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Framesave {
  // Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.framesave']/class[@name='NativeSequenceFrameSaveConfiguration']"
  [global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/framesave/NativeSequenceFrameSaveConfiguration", DoNotGenerateAcw=true)]
  public abstract partial class NativeSequenceFrameSaveConfiguration : global::Java.Lang.Object {
    /// <summary>
    /// Raw JNI class handle, taken from _members.
    /// </summary>
    internal static IntPtr class_ref {
      get {
        return _members.JniPeerType.PeerReference.Handle;
      }
    }

    // Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.framesave']/class[@name='NativeSequenceFrameSaveConfiguration']/constructor[@name='NativeSequenceFrameSaveConfiguration' and count(parameter)=0]"
    [Register (".ctor", "()V", "")]
    public unsafe NativeSequenceFrameSaveConfiguration ()
      : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
    {
      // An existing handle means the Java peer was already created, so nothing more is done.
      if (Handle != IntPtr.Zero)
        return;
      // Start, bind, finish: the handle is set before the Java ()V constructor runs in
      // FinishCreateInstance.
      JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
      SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
      _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
    }
    // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.framesave']/class[@name='NativeSequenceFrameSaveConfiguration']/method[@name='create' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
    [Register ("create", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/framesave/NativeSequenceFrameSaveConfiguration;", "")]
    public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Framesave.NativeSequenceFrameSaveConfiguration Create (string writablePath)
    {
      // The path is copied into a new Java string. The finally block deletes its local reference
      // whether the factory returns or throws.
      IntPtr native_writablePath = JNIEnv.NewString (writablePath);
      try {
        // A single stack-allocated argument slot holds the Java string reference.
        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
        __args [0] = new JniArgumentValue (native_writablePath);
        // Nothing is checked on the C# side; the path string is handed to the Java factory as
        // given.
        var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/framesave/NativeSequenceFrameSaveConfiguration;", __args);
        // The declared type is abstract, so the wrapper may be the invoker class. TransferLocalRef
        // gives it the returned reference.
        return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Framesave.NativeSequenceFrameSaveConfiguration> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
      } finally {
        // Only the argument string is released here; the result's reference now belongs to the
        // returned wrapper.
        JNIEnv.DeleteLocalRef (native_writablePath);
      }
    }
    
    /// <summary>
    /// The table is keyed by the JNI class name, which must match the Register attribute.
    /// </summary>
    internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/framesave/NativeSequenceFrameSaveConfiguration", typeof (NativeSequenceFrameSaveConfiguration));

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
    protected NativeSequenceFrameSaveConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

  }

  /// <summary>
  /// Concrete wrapper for Java instances of the abstract class, with only peer plumbing.
  /// </summary>
  [global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/framesave/NativeSequenceFrameSaveConfiguration", DoNotGenerateAcw=true)]
  internal class NativeSequenceFrameSaveConfigurationInvoker : NativeSequenceFrameSaveConfiguration {

    public NativeSequenceFrameSaveConfigurationInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

    /// <summary>
    /// A separate table keyed to the invoker type, under the same Java class name.
    /// </summary>
    internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/framesave/NativeSequenceFrameSaveConfiguration", typeof (NativeSequenceFrameSaveConfigurationInvoker));

    public override global::Java.Interop.JniPeerMembers JniPeerMembers {
      get { return _members; }
    }

    protected override global::System.Type ThresholdType {
      get { return _members.ManagedPeerType; }
    }

  }
}
