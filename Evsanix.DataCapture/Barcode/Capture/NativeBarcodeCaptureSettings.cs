/*
 * Binds the Java classes BarcodeCaptureSettings, its nested Companion and SymbologySettings to
 * managed peers so that C# code can call them through JNI. Every member looks up a Java method by
 * a "name.signature" id in its type's static JniPeerMembers table, packs arguments into a
 * stack-allocated JniArgumentValue array, and invokes the method nonvirtually on the peer.
 * Returned local references are wrapped with TransferLocalRef so the managed wrapper takes them
 * over. Strings and sets turned into local JNI references are deleted in finally blocks, so a call
 * frees them even when the Java method throws. Internal members such as FromJsonInternal,
 * GetPropertyInternal and CodeDuplicateFilterInternal are raw calls that FromJson, GetProperty,
 * CodeDuplicateFilter and the other public members wrap with validation, not-found mapping and
 * type conversion.
 */
using System;
using System.Collections.Generic;
using Com.Evsanix.Datacapture.Barcode.Internal.Module.Capture;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.Time;
using Evsanix.DataCapture.Barcode.Data;
using Evsanix.DataCapture.Core.Area;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Barcode.Capture
{
    /// <summary>
    /// Configures barcode capture capabilities.
    /// </summary>
    [global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/capture/BarcodeCaptureSettings", DoNotGenerateAcw=true)]
    public sealed partial class BarcodeCaptureSettings : global::Java.Lang.Object
    {
        /// <summary>
        /// One table per managed type, shared by all instances, keyed by the Java class's JNI name.
        /// Every constructor, property and method below resolves its Java method against this
        /// class, so the string has to match the Java class path exactly.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/capture/BarcodeCaptureSettings", typeof (BarcodeCaptureSettings));

        /// <summary>
        /// Handle of the Java class reference held by the shared table; `new` hides the base
        /// Java.Lang.Object member of the same name so this class reports its own Java class.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Points the base Java.Lang.Object machinery at this type's table instead of the base
        /// type's, so lookups it performs on this peer use this Java class.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
        /// managed type this binding stands for; both come from the same _members table as every
        /// call in this class.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        protected override global::System.Type ThresholdType {
            get {
                return _members.ManagedPeerType;
            }
        }



        /// <summary>
        /// Wraps an existing Java reference instead of creating a new Java object; GetObject uses
        /// this form when it materializes a peer for a handle returned by Java, and transfer
        /// decides whether the peer takes over that reference.
        /// </summary>
        internal BarcodeCaptureSettings(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Creates a new Java object through its no-argument constructor. The base call starts the
        /// peer without a handle; the check below returns early when a handle is already attached,
        /// so a peer that already has a Java object never gets a second one.
        /// </summary>
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        internal unsafe BarcodeCaptureSettings ()
            : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            // The id is the JNI descriptor of the Java constructor: "()V" means no arguments and a
            // void result.
            const string __id = "()V";
            try {
                // StartCreateInstance yields the reference to the new Java object, SetHandle gives
                // it to this peer and frees the local reference, and FinishCreateInstance
                // completes construction with the same id and arguments; keep this order, as the
                // last call acts on this peer's handle.
                var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance (__id, this, null);
            } finally {
            }
        }

        
        /// <summary>
        /// Creates the Java object around an existing NativeBarcodeCaptureSettings instance,
        /// following the same three-step creation as the no-argument constructor but with one
        /// object argument.
        /// </summary>
        [global::Android.Runtime.Register (".ctor", "(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCaptureSettings;)V", "")]
        internal unsafe BarcodeCaptureSettings (global::Com.Evsanix.Datacapture.Barcode.Internal.Module.Capture.NativeBarcodeCaptureSettings impl)
            : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            // Descriptor for a constructor taking one NativeBarcodeCaptureSettings object; it has
            // to match the Java declaration character for character or the lookup fails.
            const string __id = "(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCaptureSettings;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null impl is passed as IntPtr.Zero, which the Java constructor receives as
                // null.
                __args [0] = new JniArgumentValue ((impl == null) ? IntPtr.Zero : ((global::Java.Lang.Object) impl).Handle);
                var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
            } finally {
            }
        }

        


        /// <summary>
        /// Calls the static Java fromJson. Exceptions raised in Java surface here as
        /// Java.Lang.Exception, which FromJson catches and rethrows as ArgumentException with the
        /// same message.
        /// </summary>
        [global::Android.Runtime.Register ("fromJson", "(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/capture/BarcodeCaptureSettings;", "")]
        internal static unsafe global::Evsanix.DataCapture.Barcode.Capture.BarcodeCaptureSettings FromJsonInternal (string jsonData)
        {
            // NewString creates a local reference to a Java copy of the text; the finally block
            // deletes it whether fromJson returns or throws.
            IntPtr native_jsonData = JNIEnv.NewString (jsonData);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_jsonData);
                // Static calls go through StaticMethods, unlike the instance calls elsewhere in
                // this class, because no Java instance exists yet when parsing.
                var __rm = _members.StaticMethods.InvokeObjectMethod ("fromJson.(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/capture/BarcodeCaptureSettings;", __args);
                // GetObject returns the managed peer for the returned handle, reusing a known peer
                // or building one with the (IntPtr, JniHandleOwnership) constructor;
                // TransferLocalRef makes it take over and release the local reference.
                return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Capture.BarcodeCaptureSettings> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                JNIEnv.DeleteLocalRef (native_jsonData);
            }
        }
        
        /// <summary>
        /// Raw Java TimeInterval behind CodeDuplicateFilter, which converts through seconds as a
        /// float. Example: TimeSpan.FromSeconds(1.5) is stored as TimeInterval.Seconds(1.5f) and
        /// reads back as TimeSpan.FromSeconds(1.5); a TimeSpan of -1 second becomes -1 seconds on
        /// the Java side.
        /// </summary>
        internal unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Time.TimeInterval CodeDuplicateFilterInternal {
            [global::Android.Runtime.Register ("getCodeDuplicateFilter", "()Lcom/evsanix/datacapture/core/time/TimeInterval;", "")]
            get {
                const string __id = "getCodeDuplicateFilter.()Lcom/evsanix/datacapture/core/time/TimeInterval;";
                // Nonvirtual invocation calls this Java class's own getter directly rather than
                // dispatching through the Java object's runtime class.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Time.TimeInterval> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            
            [global::Android.Runtime.Register ("setCodeDuplicateFilter", "(Lcom/evsanix/datacapture/core/time/TimeInterval;)V", "")]
            set {
                const string __id = "setCodeDuplicateFilter.(Lcom/evsanix/datacapture/core/time/TimeInterval;)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null TimeInterval is passed as IntPtr.Zero, so Java receives null;
                // CodeDuplicateFilter itself always passes a non-null value because it builds one
                // from the TimeSpan.
                __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
            }
        }
        
        /// <summary>
        /// The symbologies that are configured for detection.
        /// </summary>
        public unsafe global::System.Collections.Generic.ICollection<global::Evsanix.DataCapture.Barcode.Data.Symbology> EnabledSymbologies {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureSettings']/method[@name='getEnabledSymbologies' and count(parameter)=0]"
            [global::Android.Runtime.Register ("getEnabledSymbologies", "()Ljava/util/Set;", "")]
            get {
                // The Java method returns a java.util.Set; its descriptor names only the raw Set
                // type, so the element type comes from the managed generic argument below.
                const string __id = "getEnabledSymbologies.()Ljava/util/Set;";
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                // FromJniHandle wraps the returned Set in a JavaSet typed as Symbology and takes
                // over the local reference. EnableSymbologies and EnableSymbology are the calls
                // that send changes to the Java settings.
                return global::Android.Runtime.JavaSet<global::Evsanix.DataCapture.Barcode.Data.Symbology>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }
        
        /// <summary>
        /// The location within the frame in which barcodes should be decoded. Can be either radial or rectangular.
        /// </summary>
        public unsafe global::Evsanix.DataCapture.Core.Area.ILocationSelection LocationSelection {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureSettings']/method[@name='getLocationSelection' and count(parameter)=0]"
            [global::Android.Runtime.Register ("getLocationSelection", "()Lcom/evsanix/datacapture/core/area/LocationSelection;", "")]
            get {
                // The Java getter returns the LocationSelection interface, so the result is
                // wrapped as ILocationSelection rather than a concrete radial or rectangular
                // class.
                const string __id = "getLocationSelection.()Lcom/evsanix/datacapture/core/area/LocationSelection;";
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                // A null handle from Java gives a null ILocationSelection.
                return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Area.ILocationSelection> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            
            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureSettings']/method[@name='setLocationSelection' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.area.LocationSelection']]"
            [global::Android.Runtime.Register ("setLocationSelection", "(Lcom/evsanix/datacapture/core/area/LocationSelection;)V", "")]
            set {
                // The setter takes any LocationSelection implementation; the value is passed by
                // its Java handle.
                const string __id = "setLocationSelection.(Lcom/evsanix/datacapture/core/area/LocationSelection;)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // Null clears the selection by passing IntPtr.Zero, which Java sees as null.
                __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureSettings']/method[@name='getProperty' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("getProperty", "(Ljava/lang/String;)Ljava/lang/Object;", "")]
        internal unsafe global::Java.Lang.Object GetPropertyInternal (string key)
        {
            // Raw lookup behind GetProperty, GetProperty<T> and TryGetProperty. It returns
            // whatever Java object getProperty yields; those callers treat a java.lang.Integer of
            // -1 as "not found", mapping it to null, an ArgumentException, or false respectively.
            const string __id = "getProperty.(Ljava/lang/String;)Ljava/lang/Object;";
            // The key becomes a Java string local reference; the finally block deletes it after
            // the call, including when getProperty throws.
            IntPtr native_key = JNIEnv.NewString (key);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_key);
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                // The result is wrapped as a plain Java.Lang.Object, since a property can hold any
                // Java type; the callers convert it to T with AndroidTypeConversion.
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                JNIEnv.DeleteLocalRef (native_key);
            }
        }
        
        /// <summary>
        /// Returns the symbology settings for a symbology.
        /// </summary>
        /// <returns>The symbology settings.</returns>
        /// <param name="symbology">Symbology.</param>
        [global::Android.Runtime.Register ("getSymbologySettings", "(Lcom/evsanix/datacapture/barcode/data/Symbology;)Lcom/evsanix/datacapture/barcode/capture/SymbologySettings;", "")]
        public unsafe global::Evsanix.DataCapture.Barcode.Capture.SymbologySettings GetSymbologySettings (global::Evsanix.DataCapture.Barcode.Data.Symbology symbology)
        {
            // Looks up the per-symbology settings object through Java getSymbologySettings; the
            // Symbology argument is passed as its Java object handle.
            const string __id = "getSymbologySettings.(Lcom/evsanix/datacapture/barcode/data/Symbology;)Lcom/evsanix/datacapture/barcode/capture/SymbologySettings;";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // A null symbology is passed as IntPtr.Zero, so the Java method receives null.
            __args [0] = new JniArgumentValue ((symbology == null) ? IntPtr.Zero : ((global::Java.Lang.Object) symbology).Handle);
            var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
            // The returned object is wrapped as a SymbologySettings peer, taking over the local
            // reference; its setters act on the Java object this returns.
            return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Capture.SymbologySettings> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }
        
        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureSettings']/method[@name='setProperty' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object']]"
        [global::Android.Runtime.Register ("setProperty", "(Ljava/lang/String;Ljava/lang/Object;)V", "")]
        internal unsafe void SetPropertyInternal (string name, global::Java.Lang.Object value)
        {
            // Raw setter behind SetProperty, which rejects a null name or value and converts the
            // value with AndroidTypeConversion.ConvertToNative before calling here.
            const string __id = "setProperty.(Ljava/lang/String;Ljava/lang/Object;)V";
            // The name is copied into a Java string local reference that the finally block deletes
            // after setProperty returns or throws.
            IntPtr native_name = JNIEnv.NewString (name);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_name);
                // The value is passed by handle; a null value would reach Java as null, but
                // SetProperty's checks stop nulls before this point.
                __args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_name);
            }
        }
        
        /// <summary>
        /// Update basic settings from a JSON object.
        /// </summary>
        /// <param name="jsonData">The JSON string representation of the barcode capture settings.</param>
        [global::Android.Runtime.Register ("updateFromJson", "(Ljava/lang/String;)V", "")]
        internal unsafe void UpdateFromJsonInternal (string jsonData)
        {
            // Raw call behind UpdateFromJson, which changes this existing object in place; Java
            // exceptions propagate to UpdateFromJson, which rethrows them as ArgumentException.
            const string __id = "updateFromJson.(Ljava/lang/String;)V";
            // Same pattern as FromJsonInternal: a Java string local reference is created here and
            // deleted in the finally block.
            IntPtr native_jsonData = JNIEnv.NewString (jsonData);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_jsonData);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_jsonData);
            }
        }

        
        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureSettings']/method[@name='enableSymbologies' and count(parameter)=1 and parameter[1][@type='java.util.Set&lt;com.evsanix.datacapture.barcode.data.Symbology&gt;']]"
        [global::Android.Runtime.Register ("enableSymbologies", "(Ljava/util/Set;)V", "")]
        public unsafe void EnableSymbologies (global::System.Collections.Generic.ICollection<global::Evsanix.DataCapture.Barcode.Data.Symbology> symbologies)
        {
            // Passes a set of symbologies to Java enableSymbologies in one call instead of one
            // EnableSymbology call per entry.
            const string __id = "enableSymbologies.(Ljava/util/Set;)V";
            // ToLocalJniHandle builds a Java Set from the managed collection and returns a local
            // reference to it; that reference exists only for this call and is deleted in the
            // finally block.
            IntPtr native_symbologies = global::Android.Runtime.JavaSet<global::Evsanix.DataCapture.Barcode.Data.Symbology>.ToLocalJniHandle (symbologies);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_symbologies);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_symbologies);
            }
        }
        
        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureSettings']/method[@name='enableSymbology' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.barcode.data.Symbology'] and parameter[2][@type='boolean']]"
        [global::Android.Runtime.Register ("enableSymbology", "(Lcom/evsanix/datacapture/barcode/data/Symbology;Z)V", "")]
        public unsafe void EnableSymbology (global::Evsanix.DataCapture.Barcode.Data.Symbology symbology, bool enabled)
        {
            // Turns a single symbology on or off; the descriptor's trailing Z is the JNI code for
            // a Java boolean argument.
            const string __id = "enableSymbology.(Lcom/evsanix/datacapture/barcode/data/Symbology;Z)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue ((symbology == null) ? IntPtr.Zero : ((global::Java.Lang.Object) symbology).Handle);
            // The managed bool is marshalled directly as a JNI boolean; no local reference is
            // created, so no finally block is needed here.
            __args [1] = new JniArgumentValue (enabled);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Binding for the nested Java class BarcodeCaptureSettings$Companion, where '$' is the JNI
        /// separator for a nested class name. It has its own peer table, separate from the outer
        /// class's table.
        /// </summary>
        [global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/capture/BarcodeCaptureSettings$Companion", DoNotGenerateAcw = true)]
        internal sealed class Companion : global::Java.Lang.Object
        {
            /// <summary>
            /// Table keyed by the nested class name; its methods resolve against the companion
            /// class, not against BarcodeCaptureSettings.
            /// </summary>
            internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/capture/BarcodeCaptureSettings$Companion", typeof (global::Evsanix.DataCapture.Barcode.Capture.BarcodeCaptureSettings.Companion));

            internal static new IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get {
                    return _members;
                }
            }

            protected override IntPtr ThresholdClass {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            protected override global::System.Type ThresholdType {
                get {
                    return _members.ManagedPeerType;
                }
            }


            /// <summary>
            /// The only constructor wraps an existing Java reference, so managed code never creates
            /// a companion object; a Companion peer exists only for a reference obtained from Java.
            /// </summary>
            internal Companion(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureSettings.Companion']/method[@name='fromJson' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [global::Android.Runtime.Register ("fromJson", "(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/capture/BarcodeCaptureSettings;", "")]
            public unsafe global::Evsanix.DataCapture.Barcode.Capture.BarcodeCaptureSettings FromJson (string jsonData)
            {
                // Same name and descriptor as the static fromJson used by FromJsonInternal, but
                // resolved on the companion class and called as an instance method.
                const string __id = "fromJson.(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/capture/BarcodeCaptureSettings;";
                IntPtr native_jsonData = JNIEnv.NewString (jsonData);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_jsonData);
                    // InstanceMethods invokes fromJson on this companion object, unlike the
                    // StaticMethods call in FromJsonInternal.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                    // The parsed settings come back as a new local reference that the
                    // BarcodeCaptureSettings peer takes over.
                    return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Capture.BarcodeCaptureSettings> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    // The Java string created for jsonData is deleted whether fromJson returns or
                    // throws.
                    JNIEnv.DeleteLocalRef (native_jsonData);
                }
            }
        }
    }

    /// <summary>
    /// A set of advanced settings that can apply to a particular <see cref="global::Evsanix.DataCapture.Barcode.Data.Symbology"/>
    /// when added to a <see cref="BarcodeCaptureSettings"/>.
    /// </summary>
    [global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/capture/SymbologySettings", DoNotGenerateAcw=true)]
    public sealed partial class SymbologySettings : global::Java.Lang.Object
    {
        /// <summary>
        /// Peer table for the Java SymbologySettings class, shared by all SymbologySettings
        /// instances and used by every member below.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/capture/SymbologySettings", typeof (global::Evsanix.DataCapture.Barcode.Capture.SymbologySettings));

        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }

        protected override IntPtr ThresholdClass {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        protected override global::System.Type ThresholdType {
            get {
                return _members.ManagedPeerType;
            }
        }


        /// <summary>
        /// Wraps an existing Java reference; GetSymbologySettings obtains SymbologySettings
        /// instances through this constructor via GetObject.
        /// </summary>
        internal SymbologySettings(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Creates a Java SymbologySettings around a NativeSymbologySettings object, following the
        /// same creation order as the BarcodeCaptureSettings constructors.
        /// </summary>
        [global::Android.Runtime.Register (".ctor", "(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeSymbologySettings;)V", "")]
        internal unsafe SymbologySettings (global::Com.Evsanix.Datacapture.Barcode.Internal.Module.Capture.NativeSymbologySettings impl)
            : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            const string __id = "(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeSymbologySettings;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null impl is passed as IntPtr.Zero, so the Java constructor receives null.
                __args [0] = new JniArgumentValue ((impl == null) ? IntPtr.Zero : ((global::Java.Lang.Object) impl).Handle);
                var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
            } finally {
            }
        }

        /// <summary>
        /// Raw set of java.lang.Short values behind ActiveSymbolCounts, which maps each element
        /// with ShortValue and new Short. Example: assigning {7, 8} builds a HashSet of two Short
        /// objects, which the setter below sends to Java as a Set.
        /// </summary>
        protected unsafe global::System.Collections.Generic.ICollection<global::Java.Lang.Short> ActiveSymbolCountsInternal {
            [global::Android.Runtime.Register ("getActiveSymbolCounts", "()Ljava/util/Set;", "")]
            get {
                const string __id = "getActiveSymbolCounts.()Ljava/util/Set;";
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                // The returned Java Set is wrapped as a JavaSet of Short, taking over the local
                // reference; ActiveSymbolCounts copies it into a managed HashSet of short.
                return global::Android.Runtime.JavaSet<global::Java.Lang.Short>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            
            [global::Android.Runtime.Register ("setActiveSymbolCounts", "(Ljava/util/Set;)V", "")]
            set {
                const string __id = "setActiveSymbolCounts.(Ljava/util/Set;)V";
                // The managed collection is turned into a Java Set local reference that exists
                // only for the call and is deleted in the finally block.
                IntPtr native_value = global::Android.Runtime.JavaSet<global::Java.Lang.Short>.ToLocalJniHandle (value);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_value);
                    _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Getter for the Java EnumSet of checksums; it is a method rather than a property because
        /// it shares its name with the setter overload, and the Checksums property converts it with
        /// GetChecksum.
        /// </summary>
        [global::Android.Runtime.Register ("getChecksums", "()Ljava/util/EnumSet;", "")]
        internal unsafe global::Java.Util.EnumSet ChecksumsInternal ()
        {
            const string __id = "getChecksums.()Ljava/util/EnumSet;";
            var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
            // The EnumSet is wrapped generically; the mapping to the managed Checksum value
            // happens in GetChecksum, not here.
            return global::Java.Lang.Object.GetObject<global::Java.Util.EnumSet> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Both accessors marshal a JNI boolean: the getter reads it directly from
        /// InvokeNonvirtualBooleanMethod and the setter passes the managed bool without creating
        /// references.
        /// </summary>
        public unsafe bool ColorInvertedEnabled {
            [global::Android.Runtime.Register ("isColorInvertedEnabled", "()Z", "")]
            get {
                const string __id = "isColorInvertedEnabled.()Z";
                var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
                return __rm;
            }
            
            [global::Android.Runtime.Register ("setColorInvertedEnabled", "(Z)V", "")]
            set {
                const string __id = "setColorInvertedEnabled.(Z)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Same boolean pattern as ColorInvertedEnabled, bound to Java isEnabled and setEnabled.
        /// </summary>
        public unsafe bool Enabled {
            [global::Android.Runtime.Register ("isEnabled", "()Z", "")]
            get {
                const string __id = "isEnabled.()Z";
                var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
                return __rm;
            }
            
            [global::Android.Runtime.Register ("setEnabled", "(Z)V", "")]
            set {
                const string __id = "setEnabled.(Z)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Read-only: the getter wraps the returned Java Set of strings, and SetExtensionEnabled is
        /// the call that turns an extension on or off in Java.
        /// </summary>
        public unsafe global::System.Collections.Generic.ICollection<string> EnabledExtensions {
            [global::Android.Runtime.Register ("getEnabledExtensions", "()Ljava/util/Set;", "")]
            get {
                const string __id = "getEnabledExtensions.()Ljava/util/Set;";
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                // JavaSet of string marshals each element between java.lang.String and a managed
                // string when the set is read.
                return global::Android.Runtime.JavaSet<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// The symbology for which the settings apply.
        /// </summary>
        /// <value>The symbology.</value>
        public unsafe global::Evsanix.DataCapture.Barcode.Data.Symbology Symbology {
            // Read-only; the symbology is fixed by the Java object, and a null handle from Java
            // gives null.
            [global::Android.Runtime.Register ("getSymbology", "()Lcom/evsanix/datacapture/barcode/data/Symbology;", "")]
            get {
                const string __id = "getSymbology.()Lcom/evsanix/datacapture/barcode/data/Symbology;";
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Data.Symbology> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Asks Java whether a single named extension is on, without reading the whole
        /// EnabledExtensions set.
        /// </summary>
        [global::Android.Runtime.Register ("isExtensionEnabled", "(Ljava/lang/String;)Z", "")]
        public unsafe bool IsExtensionEnabled (string extension)
        {
            const string __id = "isExtensionEnabled.(Ljava/lang/String;)Z";
            // The extension name becomes a Java string local reference that the finally block
            // deletes after the boolean result is read.
            IntPtr native_extension = JNIEnv.NewString (extension);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_extension);
                var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
                return __rm;
            } finally {
                JNIEnv.DeleteLocalRef (native_extension);
            }
        }

        /// <summary>
        /// Setter overload of ChecksumsInternal, distinguished from the getter only by its EnumSet
        /// parameter; the Checksums property builds that EnumSet with GetEnumSet.
        /// </summary>
        [global::Android.Runtime.Register ("setChecksums", "(Ljava/util/EnumSet;)V", "")]
        internal unsafe void ChecksumsInternal (global::Java.Util.EnumSet value)
        {
            const string __id = "setChecksums.(Ljava/util/EnumSet;)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // A null EnumSet is passed as IntPtr.Zero, so Java receives null.
            __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Switches one named extension on or off; the string and the boolean are packed into a
        /// two-slot argument array.
        /// </summary>
        [global::Android.Runtime.Register ("setExtensionEnabled", "(Ljava/lang/String;Z)V", "")]
        public unsafe void SetExtensionEnabled (string extension, bool enabled)
        {
            const string __id = "setExtensionEnabled.(Ljava/lang/String;Z)V";
            // The name is copied into a Java string local reference that the finally block deletes
            // after the call returns or throws.
            IntPtr native_extension = JNIEnv.NewString (extension);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_extension);
                __args [1] = new JniArgumentValue (enabled);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_extension);
            }
        }

        /// <summary>
        /// Serializes this symbology's settings through Java toJson.
        /// </summary>
        [global::Android.Runtime.Register ("toJson", "()Ljava/lang/String;", "")]
        public unsafe string ToJson ()
        {
            const string __id = "toJson.()Ljava/lang/String;";
            var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
            // GetString copies the returned java.lang.String into a managed string and, with
            // TransferLocalRef, releases the local reference; a null handle gives null.
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }
    }
}
