/*
 * Wraps a Java enum with the constants NONE, X and Y. Each constant property reads the Java static
 * field by JNI on every access and returns the managed wrapper for that object. ValueOf and Values
 * call the enum's static valueOf and values methods. All lookups go through the _members table,
 * keyed by the enum's JNI class name. No constructor is public, so C# code can obtain values only
 * from these members.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Common.Geometry {
  // Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.common.geometry']/class[@name='NativeAxis']"
  [global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/common/geometry/NativeAxis", DoNotGenerateAcw=true)]
  public sealed partial class NativeAxis : global::Java.Lang.Enum {
    // Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.common.geometry']/class[@name='NativeAxis']/field[@name='NONE']"
    [Register ("NONE")]
    public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Common.Geometry.NativeAxis None {
      // GetObjectValue returns a new local reference on each read. With TransferLocalRef,
      // GetObject takes that reference over, so the caller has nothing to release.
      get {
        return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Common.Geometry.NativeAxis> (_members.StaticFields.GetObjectValue ("NONE.Lcom/evsanix/datacapture/core/internal/module/common/geometry/NativeAxis;").Handle, JniHandleOwnership.TransferLocalRef);
      }
    }

    // Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.common.geometry']/class[@name='NativeAxis']/field[@name='X']"
    [Register ("X")]
    public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Common.Geometry.NativeAxis X {
      // Same pattern as None, reading the X static field.
      get {
        return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Common.Geometry.NativeAxis> (_members.StaticFields.GetObjectValue ("X.Lcom/evsanix/datacapture/core/internal/module/common/geometry/NativeAxis;").Handle, JniHandleOwnership.TransferLocalRef);
      }
    }

    // Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.common.geometry']/class[@name='NativeAxis']/field[@name='Y']"
    [Register ("Y")]
    public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Common.Geometry.NativeAxis Y {
      // Same pattern as None, reading the Y static field.
      get {
        return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Common.Geometry.NativeAxis> (_members.StaticFields.GetObjectValue ("Y.Lcom/evsanix/datacapture/core/internal/module/common/geometry/NativeAxis;").Handle, JniHandleOwnership.TransferLocalRef);
      }
    }

    /// <summary>
    /// Raw JNI class handle for the enum, taken from _members.
    /// </summary>
    internal static IntPtr class_ref {
      get {
        return _members.JniPeerType.PeerReference.Handle;
      }
    }

    /// <summary>
    /// Only the runtime wraps existing Java constants through this constructor; it never creates a
    /// new enum value.
    /// </summary>
    internal NativeAxis (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

    // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.common.geometry']/class[@name='NativeAxis']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
    [Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/common/geometry/NativeAxis;", "")]
    public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Common.Geometry.NativeAxis ValueOf (string name)
    {
      // The .NET string is copied into a new Java string. Its local reference is deleted in the
      // finally block even when valueOf throws, as Java's Enum.valueOf does for a name that
      // matches no constant.
      IntPtr native_name = JNIEnv.NewString (name);
      try {
        // A single argument slot on the stack, so the call allocates nothing on the managed heap.
        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
        __args [0] = new JniArgumentValue (native_name);
        var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/common/geometry/NativeAxis;", __args);
        // The returned local reference passes to the wrapper, so no separate DeleteLocalRef is
        // needed for the result.
        return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Common.Geometry.NativeAxis> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
      } finally {
        JNIEnv.DeleteLocalRef (native_name);
      }
    }

    // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.common.geometry']/class[@name='NativeAxis']/method[@name='values' and count(parameter)=0]"
    [Register ("values", "()[Lcom/evsanix/datacapture/core/internal/module/common/geometry/NativeAxis;", "")]
    public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Common.Geometry.NativeAxis[] Values ()
    {
      // The id string pairs the method name with its JNI signature: no parameters, returning an
      // array of the enum.
      const string __id = "values.()[Lcom/evsanix/datacapture/core/internal/module/common/geometry/NativeAxis;";
      try {
        var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
        // GetArray takes ownership of the Java array reference and builds a managed array with one
        // wrapper per element.
        return (global::Com.Evsanix.Datacapture.Core.Internal.Module.Common.Geometry.NativeAxis[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Module.Common.Geometry.NativeAxis));
      } finally {
      }
    }

    /// <summary>
    /// The new modifier hides the base Enum's table; the class name must match the Register
    /// attribute.
    /// </summary>
    internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/common/geometry/NativeAxis", typeof (NativeAxis));

    public override global::Java.Interop.JniPeerMembers JniPeerMembers {
      get { return _members; }
    }

    /// <summary>
    /// The class handle here also comes from _members.
    /// </summary>
    protected override IntPtr ThresholdClass {
      get { return _members.JniPeerType.PeerReference.Handle; }
    }

    protected override global::System.Type ThresholdType {
      get { return _members.ManagedPeerType; }
    }

  }
}
