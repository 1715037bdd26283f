/*
 * Exposes an abstract Java class with one method, secondsSinceEpochUInt64, to C#, and lets C#
 * subclasses implement that method. Calls from C# on a wrapped Java object go through
 * NativeDateInvoker, which dispatches by JNI to the Java implementation. Calls from Java into a C#
 * subclass arrive at n_SecondsSinceEpochUInt64, through the delegate built by
 * GetSecondsSinceEpochUInt64Handler. The _members table, keyed by the JNI class name, resolves the
 * class and method ids. The JNI signature ()J makes the result a signed Java long, so it is a C#
 * long and not an unsigned value.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Common.Date {
  // Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.common.date']/class[@name='NativeDate']"
  [global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/common/date/NativeDate", DoNotGenerateAcw=true)]
  public abstract partial class NativeDate : global::Java.Lang.Object {
    // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.common.date']/class[@name='NativeDate']/method[@name='secondsSinceEpochUInt64' and count(parameter)=0]"
    [Register ("secondsSinceEpochUInt64", "()J", "GetSecondsSinceEpochUInt64Handler")]
    public abstract long SecondsSinceEpochUInt64 ();
    /// <summary>
    /// Raw JNI class handle, resolved through _members rather than a separate lookup.
    /// </summary>
    internal static IntPtr class_ref {
      get {
        return _members.JniPeerType.PeerReference.Handle;
      }
    }

    // Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.common.date']/class[@name='NativeDate']/constructor[@name='NativeDate' and count(parameter)=0]"
    [Register (".ctor", "()V", "")]
    public unsafe NativeDate ()
      : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
    {
      // A non-zero Handle means this object is already bound to a Java instance, so no second Java
      // object is created for it.
      if (Handle != IntPtr.Zero)
        return;
      // StartCreateInstance obtains the Java object for this runtime type, and SetHandle takes
      // over that local reference. Only then does FinishCreateInstance run the Java ()V
      // constructor, so the managed object is bound before the constructor runs.
      JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
      SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
      _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
    }
    /// <summary>
    /// The Register attribute on SecondsSinceEpochUInt64 names this method. The delegate is built
    /// on the first call and reused after that.
    /// </summary>
    static Delegate GetSecondsSinceEpochUInt64Handler ()
    {
      if (cb_secondsSinceEpochUInt64 == null)
          cb_secondsSinceEpochUInt64 = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_SecondsSinceEpochUInt64);
      return cb_secondsSinceEpochUInt64;
    }

    /// <summary>
    /// Java calls land here. The managed object for native__this is looked up without taking
    /// ownership of the reference, and its C# override supplies the value.
    /// </summary>
    private static long n_SecondsSinceEpochUInt64 (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Evsanix.Datacapture.Core.Internal.Module.Common.Date.NativeDate __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Common.Date.NativeDate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      return __this.SecondsSinceEpochUInt64 ();
    }
    /// <summary>
    /// Cached delegate for GetSecondsSinceEpochUInt64Handler; it stays null until the first
    /// request.
    /// </summary>
    private static Delegate cb_secondsSinceEpochUInt64;
    
    /// <summary>
    /// The new modifier hides the base class's table. The class name must match the Register
    /// attribute, or method ids resolve against the wrong Java class.
    /// </summary>
    internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/common/date/NativeDate", typeof (NativeDate));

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
    /// The runtime uses this constructor to wrap an existing Java reference; transfer decides
    /// whether the wrapper takes ownership of it.
    /// </summary>
    protected NativeDate (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

  }

  /// <summary>
  /// Concrete wrapper used when a Java object of the abstract type has no matching C# subclass.
  /// </summary>
  [global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/common/date/NativeDate", DoNotGenerateAcw=true)]
  internal class NativeDateInvoker : NativeDate {

    public NativeDateInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

    internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/common/date/NativeDate", typeof (NativeDateInvoker));

    public override global::Java.Interop.JniPeerMembers JniPeerMembers {
      get { return _members; }
    }

    protected override global::System.Type ThresholdType {
      get { return _members.ManagedPeerType; }
    }

    // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.common.date']/class[@name='NativeDate']/method[@name='secondsSinceEpochUInt64' and count(parameter)=0]"
    [Register ("secondsSinceEpochUInt64", "()J", "GetSecondsSinceEpochUInt64Handler")]
    public override unsafe long SecondsSinceEpochUInt64 ()
    {
      // InvokeAbstractInt64Method uses ordinary virtual dispatch on the Java instance, so the Java
      // subclass's implementation runs.
      const string __id = "secondsSinceEpochUInt64.()J";
      try {
        var __rm = _members.InstanceMethods.InvokeAbstractInt64Method (__id, this, null);
        return __rm;
      } finally {
      }
    }

  }
}
