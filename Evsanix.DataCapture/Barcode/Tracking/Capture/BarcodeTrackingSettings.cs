/*
 * Wraps the Java BarcodeTrackingSettings object and adds managed conveniences on top of its JNI
 * calls. Instances come from Create, which runs the Java no-argument constructor, from FromJson,
 * or from the constructor that takes a NativeBarcodeTrackingSettings; every later read and write
 * acts on that Java object. The public JSON methods turn Java exceptions into ArgumentException.
 * The property accessors convert values between managed and Java types through
 * AndroidTypeConversion, and treat a null result or an Integer equal to NotFound as a missing
 * property. The internal methods ending in Internal make the raw JNI calls, each creating a Java
 * string and deleting its local reference in a finally block.
 */
using System;
using System.Collections.Generic;
using Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture;
using Evsanix.DataCapture.Barcode.Capture;
using Evsanix.DataCapture.Barcode.Data;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Additions.Internal;

namespace Evsanix.DataCapture.Barcode.Tracking.Capture {
    [Android.Runtime.Register ("com/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingSettings", DoNotGenerateAcw=true)]
    public sealed partial class BarcodeTrackingSettings : global::Java.Lang.Object {
        /// <summary>
        /// The readers below treat an Integer result equal to this value as a missing property. A
        /// property whose stored value really is the Integer -1 therefore reads the same as one
        /// that is absent.
        /// </summary>
        private static readonly int NotFound = -1;
        /// <summary>
        /// Caches the Java class and the method IDs for BarcodeTrackingSettings; every JNI call in
        /// this class resolves through it.
        /// </summary>
        internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingSettings", typeof (BarcodeTrackingSettings));

        /// <summary>
        /// Public factory over the internal parameterless constructor; each call creates a new Java
        /// settings object.
        /// </summary>
        public static BarcodeTrackingSettings Create() {
            return new BarcodeTrackingSettings();
        }

        /// <summary>
        /// A Java exception from fromJson is rethrown as ArgumentException, carrying the Java
        /// message and keeping the Java exception as InnerException. Exceptions that are not Java
        /// exceptions pass through unchanged.
        /// </summary>
        public static BarcodeTrackingSettings FromJson(string jsonData) {
            try {
                return FromJsonInternal(jsonData);
            }
            catch (Java.Lang.Exception e) {
                throw new ArgumentException(e.Message, e);
            }
        }

        /// <summary>
        /// Uses the same exception mapping as FromJson, but applies the JSON to this existing
        /// object instead of returning a new one.
        /// </summary>
        public void UpdateFromJson(string jsonData) {
            try {
                UpdateFromJsonInternal(jsonData);
            }
            catch (Java.Lang.Exception e) {
                throw new ArgumentException(e.Message, e);
            }
        }

        /// <summary>
        /// Both name and value must be non-null. The managed value is converted to a Java object by
        /// AndroidTypeConversion before the JNI call.
        /// </summary>
        public void SetProperty(string name, object value) {
            ArgumentValidation.RequireNotNull(name, nameof(name));
            ArgumentValidation.RequireNotNull(value, nameof(value));
            var javaValue = AndroidTypeConversion.ConvertToNative(value);
            SetPropertyInternal(name, javaValue);
        }

        /// <summary>
        /// Returns the raw Java object, not a converted managed value. For example, a Java Integer
        /// 5 comes back as a Java.Lang.Integer, while an Integer equal to NotFound (-1) comes back
        /// as null.
        /// </summary>
        public object GetProperty(string name) {
            ArgumentValidation.RequireNotNull(name, nameof(name));
            var value = GetPropertyInternal(name);
            // Only Integer results are compared with NotFound; a null from Java already flows
            // through as null.
            if (value is Java.Lang.Integer && ((Java.Lang.Number) value).IntValue() == NotFound) {
                return null;
            }
            return value;
        }

        /// <summary>
        /// Unlike the untyped overload, this one does not check name for null. A missing property
        /// throws ArgumentException naming the property; otherwise the Java value is converted to
        /// T.
        /// </summary>
        public T GetProperty<T>(string name) {
            var value = GetPropertyInternal(name);
            // && binds tighter than ||, so the test reads as "null, or an Integer equal to -1".
            if (value == null || value is Java.Lang.Integer && ((Java.Lang.Number) value).IntValue() == NotFound) {
                throw new ArgumentException("Property " + name + " not found.", nameof(name));
            }
            return AndroidTypeConversion.ConvertFromNative<T>(value);
        }

        /// <summary>
        /// Non-throwing form of GetProperty&lt;T&gt;. It returns false, with result left at
        /// default(T), for a missing property; otherwise it returns the outcome of
        /// TryConvertFromNative. A true result therefore means both that the property exists and
        /// that it converted to T.
        /// </summary>
        public bool TryGetProperty<T>(string name, out T result) {
            // An out parameter must be assigned on every return path, including the early false
            // return.
            result = default(T);
            var value = GetPropertyInternal(name);
            if (value == null || value is Java.Lang.Integer && ((Java.Lang.Number) value).IntValue() == NotFound) {
                return false;
            }
            return AndroidTypeConversion.TryConvertFromNative(value, out result);
        }

        /// <summary>
        /// Raw JNI class handle, which belongs to _members and must not be deleted by callers.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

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
        /// Wraps an existing Java settings object; this is the constructor used when a JNI call
        /// returns one to GetObject.
        /// </summary>
        internal BarcodeTrackingSettings (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Creates a fresh Java settings object; public callers reach it through Create.
        /// </summary>
        [Android.Runtime.Register (".ctor", "()V", "")]
        internal unsafe BarcodeTrackingSettings () : base (IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle means the Java object already exists, so no second object is
            // created.
            if (Handle != IntPtr.Zero)
                return;

            // Takes no arguments, so null is passed in place of an argument array. The handle is
            // set between the start and finish calls because FinishCreateInstance acts on this.
            var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            SetHandle (__r.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

        /// <summary>
        /// Creates a Java BarcodeTrackingSettings around the given NativeBarcodeTrackingSettings; a
        /// null impl is passed to Java as null.
        /// </summary>
        [Android.Runtime.Register (".ctor", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTrackingSettings;)V", "")]
        internal unsafe BarcodeTrackingSettings (NativeBarcodeTrackingSettings impl) : base (IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            var __args = stackalloc Java.Interop.JniArgumentValue [1];
            __args [0] = new Java.Interop.JniArgumentValue ((impl == null) ? IntPtr.Zero : ((global::Java.Lang.Object) impl).Handle);
            var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTrackingSettings;)V", GetType (), __args);
            SetHandle (__r.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTrackingSettings;)V", this, __args);
        }

#region Missing properties methods
        /// <summary>
        /// Every read calls getEnabledSymbologies again and wraps the returned Java set in a new
        /// JavaSet, which takes over that local reference.
        /// </summary>
        public global::System.Collections.Generic.ICollection<global::Evsanix.DataCapture.Barcode.Data.Symbology> EnabledSymbologies {
            [Android.Runtime.Register ("getEnabledSymbologies", "()Ljava/util/Set;", "")]
            get {
                const string __id = "getEnabledSymbologies.()Ljava/util/Set;";
                unsafe {
                    return Android.Runtime.JavaSet<global::Evsanix.DataCapture.Barcode.Data.Symbology>.FromJniHandle (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
}
            }
        }

        /// <summary>
        /// Converts the managed collection into a temporary Java set and passes it to
        /// enableSymbologies. Its local reference is deleted in finally, so it is freed even when
        /// the call throws.
        /// </summary>
        [Android.Runtime.Register ("enableSymbologies", "(Ljava/util/Set;)V", "")]
        public unsafe void EnableSymbologies (global::System.Collections.Generic.ICollection<global::Evsanix.DataCapture.Barcode.Data.Symbology> symbologies)
        {
            IntPtr native_symbologies = Android.Runtime.JavaSet<global::Evsanix.DataCapture.Barcode.Data.Symbology>.ToLocalJniHandle (symbologies);
            try {
                var __args = stackalloc Java.Interop.JniArgumentValue [1];
                __args [0] = new Java.Interop.JniArgumentValue (native_symbologies);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod ("enableSymbologies.(Ljava/util/Set;)V", this, __args);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_symbologies);
            }
        }

        /// <summary>
        /// Turns one symbology on or off; the bool is passed as a JNI boolean.
        /// </summary>
        [Android.Runtime.Register ("enableSymbology", "(Lcom/evsanix/datacapture/barcode/data/Symbology;Z)V", "")]
        public unsafe void EnableSymbology (global::Evsanix.DataCapture.Barcode.Data.Symbology symbology, bool enabled)
        {
            var __args = stackalloc Java.Interop.JniArgumentValue [2];
            __args [0] = new Java.Interop.JniArgumentValue ((symbology == null) ? IntPtr.Zero : ((global::Java.Lang.Object) symbology).Handle);
            __args [1] = new Java.Interop.JniArgumentValue (enabled);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod ("enableSymbology.(Lcom/evsanix/datacapture/barcode/data/Symbology;Z)V", this, __args);
        }

        /// <summary>
        /// Raw static fromJson call. Java exceptions propagate from here, and the public FromJson
        /// is what maps them to ArgumentException.
        /// </summary>
        [Android.Runtime.Register ("fromJson", "(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingSettings;", "")]
        internal static unsafe global::Evsanix.DataCapture.Barcode.Tracking.Capture.BarcodeTrackingSettings FromJsonInternal (string jsonData)
        {
            // NewString creates a JNI local reference, which the finally block below deletes on
            // every path.
            IntPtr native_jsonData = global::Android.Runtime.JNIEnv.NewString (jsonData);
            try {
                var __args = stackalloc Java.Interop.JniArgumentValue [1];
                __args [0] = new Java.Interop.JniArgumentValue (native_jsonData);
                var __rm = _members.StaticMethods.InvokeObjectMethod ("fromJson.(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingSettings;", __args);
                // GetObject takes over the returned local reference and yields the managed wrapper
                // for it.
                return Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Tracking.Capture.BarcodeTrackingSettings> (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_jsonData);
            }
        }

        /// <summary>
        /// Returns whatever Java getProperty yields as a Java.Lang.Object. The null and NotFound
        /// checks are left to GetProperty, GetProperty&lt;T&gt; and TryGetProperty.
        /// </summary>
        [Android.Runtime.Register ("getProperty", "(Ljava/lang/String;)Ljava/lang/Object;", "")]
        internal unsafe global::Java.Lang.Object GetPropertyInternal (string name)
        {
            IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
            try {
                var __args = stackalloc Java.Interop.JniArgumentValue [1];
                __args [0] = new Java.Interop.JniArgumentValue (native_name);
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("getProperty.(Ljava/lang/String;)Ljava/lang/Object;", this, __args);
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
            }
        }

        /// <summary>
        /// The returned SymbologySettings wrapper is built from the local reference the call
        /// returns, and GetObject takes that reference over.
        /// </summary>
        [Android.Runtime.Register ("getSymbologySettings", "(Lcom/evsanix/datacapture/barcode/data/Symbology;)Lcom/evsanix/datacapture/barcode/capture/SymbologySettings;", "")]
        public unsafe global::Evsanix.DataCapture.Barcode.Capture.SymbologySettings GetSymbologySettings (global::Evsanix.DataCapture.Barcode.Data.Symbology symbology)
        {
            var __args = stackalloc Java.Interop.JniArgumentValue [1];
            __args [0] = new Java.Interop.JniArgumentValue ((symbology == null) ? IntPtr.Zero : ((global::Java.Lang.Object) symbology).Handle);
            return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Capture.SymbologySettings> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getSymbologySettings.(Lcom/evsanix/datacapture/barcode/data/Symbology;)Lcom/evsanix/datacapture/barcode/capture/SymbologySettings;", this, __args).Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Raw setProperty call. SetProperty has already rejected a null name or value and
        /// converted the value to a Java object before this point.
        /// </summary>
        [Android.Runtime.Register ("setProperty", "(Ljava/lang/String;Ljava/lang/Object;)V", "")]
        internal unsafe void SetPropertyInternal (string name, global::Java.Lang.Object value)
        {
            IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
            try {
                var __args = stackalloc Java.Interop.JniArgumentValue [2];
                __args [0] = new Java.Interop.JniArgumentValue (native_name);
                // The value is passed as its handle, and a null value reaches Java as null.
                __args [1] = new Java.Interop.JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod ("setProperty.(Ljava/lang/String;Ljava/lang/Object;)V", this, __args);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
            }
        }

        /// <summary>
        /// Raw updateFromJson call. UpdateFromJson is the wrapper that maps its Java exceptions to
        /// ArgumentException.
        /// </summary>
        [Android.Runtime.Register ("updateFromJson", "(Ljava/lang/String;)V", "")]
        internal unsafe void UpdateFromJsonInternal (string jsonData)
        {
            IntPtr native_jsonData = global::Android.Runtime.JNIEnv.NewString (jsonData);
            try {
                var __args = stackalloc Java.Interop.JniArgumentValue [1];
                __args [0] = new Java.Interop.JniArgumentValue (native_jsonData);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod ("updateFromJson.(Ljava/lang/String;)V", this, __args);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_jsonData);
            }
        }

#endregion
    }
}
