/*
 * Wraps an abstract Java configuration class whose instances are normally obtained from Create.
 * Create passes a burst size to the Java static factory and returns the result typed as the
 * abstract class. The public constructor lets C# subclasses create their own Java peer. The
 * invoker class is the concrete wrapper for Java instances that have no C# subclass. Both classes
 * resolve ids through their own _members table, keyed by the same JNI class name.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Framesave {
  // Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.framesave']/class[@name='NativeBurstFrameSaveConfiguration']"
  [global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/framesave/NativeBurstFrameSaveConfiguration", DoNotGenerateAcw=true)]
  public abstract partial class NativeBurstFrameSaveConfiguration : global::Java.Lang.Object {
    /// <summary>
    /// Raw JNI class handle, taken from _members.
    /// </summary>
    internal static IntPtr class_ref {
      get {
        return _members.JniPeerType.PeerReference.Handle;
      }
    }

    // Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.framesave']/class[@name='NativeBurstFrameSaveConfiguration']/constructor[@name='NativeBurstFrameSaveConfiguration' and count(parameter)=0]"
    [Register (".ctor", "()V", "")]
    public unsafe NativeBurstFrameSaveConfiguration ()
      : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
    {
      // A handle that is already set means the Java peer exists, so construction stops here.
      if (Handle != IntPtr.Zero)
        return;
      // The local reference is bound with SetHandle before FinishCreateInstance runs the Java ()V
      // constructor.
      JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
      SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
      _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
    }
    // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.framesave']/class[@name='NativeBurstFrameSaveConfiguration']/method[@name='create' and count(parameter)=1 and parameter[1][@type='int']]"
    [Register ("create", "(I)Lcom/evsanix/datacapture/core/internal/module/framesave/NativeBurstFrameSaveConfiguration;", "")]
    public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Framesave.NativeBurstFrameSaveConfiguration Create (int burstSize)
    {
      // burstSize goes to Java as an int exactly as given. Nothing here checks it, so a zero or
      // negative value reaches the Java factory unchanged.
      JniArgumentValue* __args = stackalloc JniArgumentValue [1];
      __args [0] = new JniArgumentValue (burstSize);
      var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(I)Lcom/evsanix/datacapture/core/internal/module/framesave/NativeBurstFrameSaveConfiguration;", __args);
      // The abstract declared type means the wrapper can be
      // NativeBurstFrameSaveConfigurationInvoker when no more specific C# type is registered.
      // TransferLocalRef hands the returned reference to that wrapper.
      return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Framesave.NativeBurstFrameSaveConfiguration> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
    }
    
    /// <summary>
    /// The table is looked up by the JNI class name, which must match the Register attribute.
    /// </summary>
    internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/framesave/NativeBurstFrameSaveConfiguration", typeof (NativeBurstFrameSaveConfiguration));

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
    protected NativeBurstFrameSaveConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

  }

  /// <summary>
  /// Concrete wrapper for Java instances of the abstract class. It has no members of its own beyond
  /// the peer plumbing.
  /// </summary>
  [global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/framesave/NativeBurstFrameSaveConfiguration", DoNotGenerateAcw=true)]
  internal class NativeBurstFrameSaveConfigurationInvoker : NativeBurstFrameSaveConfiguration {

    public NativeBurstFrameSaveConfigurationInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

    /// <summary>
    /// A separate table keyed to the invoker type, under the same Java class name.
    /// </summary>
    internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/framesave/NativeBurstFrameSaveConfiguration", typeof (NativeBurstFrameSaveConfigurationInvoker));

    public override global::Java.Interop.JniPeerMembers JniPeerMembers {
      get { return _members; }
    }

    protected override global::System.Type ThresholdType {
      get { return _members.ManagedPeerType; }
    }

  }
}
