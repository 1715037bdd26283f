/*
 * Exposes a Java camera object to C# by forwarding each property and method over JNI to the
 * matching Java member, which is named by a "name.signature" string and looked up through the
 * shared static _members table. Arguments travel as JNI handles: a null object becomes a zero
 * handle, and a string becomes a temporary Java string that is deleted after the call. Returned
 * references are wrapped in managed peers that take over the local reference. Two async methods
 * turn the Java completion callbacks of applySettings and switchToDesiredState into Tasks. The
 * Torch event keeps one weakly held listener object that it registers with the Java camera, and
 * nested wrappers expose the Java enum of camera API versions and a companion object whose
 * instance methods mirror Camera's static factories.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Evsanix.DataCapture.Core.Source
{
    /// <summary>
    /// Binds this managed type to the existing Java class at that path. Because DoNotGenerateAcw is
    /// set, no Java callable wrapper is produced for it, so the type can only wrap objects the Java
    /// side creates.
    /// </summary>
    [global::Android.Runtime.Register("com/evsanix/datacapture/core/source/Camera", DoNotGenerateAcw=true)]
    public sealed class Camera : Java.Lang.Object, global::Evsanix.DataCapture.Core.Source.IFrameSource
    {
        /// <summary>
        /// Weakly holds the single ITorchListenerImplementor that the Torch event shares across all
        /// its handlers. A weak reference lets that implementor be collected once nothing else
        /// holds it, and the event accessors recreate it when needed.
        /// </summary>
        WeakReference weak_implementor_AddTorchListener;
		/// <summary>
		/// Gets a default camera if one is available, returns null otherwise.
		/// </summary>
		public static Camera GetDefaultCamera()
		{
			// Delegates to the static getDefaultCamera() binding, so the result is whatever the
			// Java side returns, and a Java null becomes a managed null.
			return DefaultCameraInternal;
		}
        /// <summary>
        /// Each read makes a fresh JNI call to isTorchAvailable, so the value is never cached and
        /// may change between reads.
        /// </summary>
        public bool TorchAvailable
        {
            get {
                return IsTorchAvailableInternal;
            }
        }
		
		/// <summary>
		/// Changes the current state of the camera. The new state will be applied directly.
		/// </summary>
		///
		/// <param name="settings">The new settings for the camera. Can be null if you don't need to apply new settings.</param>
		public System.Threading.Tasks.Task ApplySettingsAsync(CameraSettings settings)
		{
			// The bool type argument is only there because TaskCompletionSource needs one. The
			// returned Task is the non-generic view of it, so callers observe only completion.
			var tcs = new System.Threading.Tasks.TaskCompletionSource<bool>();
			// Wraps the lambda in a Java Runnable and passes it as applySettings' whenDone
			// argument. The Task completes only when the Java side runs that Runnable; if it never
			// does, awaiting the Task never returns.
			ApplySettingsInternal(settings, new Evsanix.DataCapture.Core.Additions.Runnable(() => {
			tcs.SetResult(true);
			}));
			return tcs.Task;
		}

		/// <summary>
		/// Changes the current state of the camera. The new state will be applied by switching to it.
		/// </summary>
		///
		/// <param name="state">The new state that the camera has to switch to.</param>
		public System.Threading.Tasks.Task<bool> SwitchToDesiredStateAsync(FrameSourceState state)
		{
			// Unlike ApplySettingsAsync, this source's result is surfaced: the Task's bool is
			// exactly the value the Java callback delivers.
			var tcs = new System.Threading.Tasks.TaskCompletionSource<bool>();
			// Goes through the public two-argument SwitchToDesiredState, wrapping the lambda in a
			// BoolCallback. The Task stays pending until that callback fires, then resolves to its
			// bool.
			SwitchToDesiredState(state, new Evsanix.DataCapture.Core.Additions.BoolCallback((obj_) => {
			tcs.SetResult(obj_);
			}));
			return tcs.Task;
		}

        /// <summary>
        /// Shared per-class lookup table. Every __id string used by Camera's own members is
        /// resolved against the Java class named here, so the path must match the Register
        /// attribute above.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/source/Camera", typeof (Camera));

        /// <summary>
        /// Raw JNI handle of the Java class, taken from the peer type that _members resolved.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        public override JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// The Java.Lang.Object base uses ThresholdClass and ThresholdType to decide which Java
        /// class and managed type its member lookups are made against for this instance.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Only wraps an existing Java reference. The transfer value tells the base whether to take
        /// over, copy or leave that reference, so callers must pass the ownership that matches how
        /// they got the handle.
        /// </summary>
        internal Camera (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        public unsafe FrameSourceState CurrentState {
            [Register ("getCurrentState", "()Lcom/evsanix/datacapture/core/source/FrameSourceState;", "")]
            get {
                const string __id = "getCurrentState.()Lcom/evsanix/datacapture/core/source/FrameSourceState;";
                // Non-virtual invocation calls the Java getCurrentState on this class directly,
                // which is enough because the wrapper type is sealed.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                // GetObject wraps the returned local reference and, with TransferLocalRef, takes
                // ownership of it, so the reference is released by the wrapper rather than by this
                // getter.
                return global::Java.Lang.Object.GetObject<FrameSourceState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// A static call, so no Camera instance is needed. It backs the public GetDefaultCamera()
        /// and is the parameterless counterpart of GetDefaultCamera(CameraSettings).
        /// </summary>
        internal static unsafe Camera DefaultCameraInternal {
            [Register ("getDefaultCamera", "()Lcom/evsanix/datacapture/core/source/Camera;", "")]
            get {
                const string __id = "getDefaultCamera.()Lcom/evsanix/datacapture/core/source/Camera;";
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                return global::Java.Lang.Object.GetObject<Camera> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Reads getDesiredState, which is a separate Java property from CurrentState. The two can
        /// differ until SwitchToDesiredState has brought the camera to the requested state.
        /// </summary>
        public unsafe FrameSourceState DesiredState {
            [Register ("getDesiredState", "()Lcom/evsanix/datacapture/core/source/FrameSourceState;", "")]
            get {
                const string __id = "getDesiredState.()Lcom/evsanix/datacapture/core/source/FrameSourceState;";
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<FrameSourceState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Both accessors go straight to Java, so a value just set is only visible through the
        /// getter if the Java side keeps it.
        /// </summary>
        public unsafe TorchState DesiredTorchState {
            [Register ("getDesiredTorchState", "()Lcom/evsanix/datacapture/core/source/TorchState;", "")]
            get {
                const string __id = "getDesiredTorchState.()Lcom/evsanix/datacapture/core/source/TorchState;";
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<TorchState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [Register ("setDesiredTorchState", "(Lcom/evsanix/datacapture/core/source/TorchState;)V", "")]
            set {
                const string __id = "setDesiredTorchState.(Lcom/evsanix/datacapture/core/source/TorchState;)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null value is sent as a zero handle, meaning Java null. A non-null value is
                // cast to Java.Lang.Object to reach its handle, so any TorchState passed must be a
                // Java peer.
                __args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Returns the JNI boolean directly, with no object wrapping or reference cleanup needed.
        /// </summary>
        internal unsafe bool IsTorchAvailableInternal {
            [Register ("isTorchAvailable", "()Z", "")]
            get {
                const string __id = "isTorchAvailable.()Z";
                return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
            }
        }

        /// <summary>
        /// Each read returns a new managed wrapper around the Java CameraPosition that getPosition
        /// returns.
        /// </summary>
        public unsafe CameraPosition Position {
            [Register ("getPosition", "()Lcom/evsanix/datacapture/core/source/CameraPosition;", "")]
            get {
                const string __id = "getPosition.()Lcom/evsanix/datacapture/core/source/CameraPosition;";
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<CameraPosition> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Registers a frame source listener with the Java camera. The listener is passed by handle
        /// and is not tracked on the managed side.
        /// </summary>
        [Register ("addListener", "(Lcom/evsanix/datacapture/core/source/FrameSourceListener;)V", "")]
        public unsafe void AddListener (IFrameSourceListener listener)
        {
            const string __id = "addListener.(Lcom/evsanix/datacapture/core/source/FrameSourceListener;)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // The cast to Java.Lang.Object throws InvalidCastException if the listener implements
            // the interface without deriving from Java.Lang.Object. A null listener is passed to
            // Java as null.
            __args [0] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Direct registration that bypasses the Torch event, so listeners added here are not
        /// counted in the event's shared implementor.
        /// </summary>
        [Register ("addTorchListener", "(Lcom/evsanix/datacapture/core/source/TorchListener;)V", "")]
        public unsafe void AddTorchListener (ITorchListener listener)
        {
            const string __id = "addTorchListener.(Lcom/evsanix/datacapture/core/source/TorchListener;)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// The single-argument applySettings overload gives no completion signal.
        /// ApplySettingsAsync instead uses the overload that takes a Runnable.
        /// </summary>
        [Register ("applySettings", "(Lcom/evsanix/datacapture/core/source/CameraSettings;)V", "")]
        internal unsafe void ApplySettingsInternal (CameraSettings settings)
        {
            const string __id = "applySettings.(Lcom/evsanix/datacapture/core/source/CameraSettings;)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // CameraSettings is passed by its own Handle without a cast. A null settings object
            // becomes Java null, which the public wrapper documents as meaning no new settings.
            __args [0] = new JniArgumentValue (settings == null ? IntPtr.Zero : settings.Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
        }

        [Register ("applySettings", "(Lcom/evsanix/datacapture/core/source/CameraSettings;Ljava/lang/Runnable;)V", "")]
        internal unsafe void ApplySettingsInternal (CameraSettings settings, IRunnable whenDone)
        {
            const string __id = "applySettings.(Lcom/evsanix/datacapture/core/source/CameraSettings;Ljava/lang/Runnable;)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue (settings == null ? IntPtr.Zero : settings.Handle);
            // The Runnable is passed by handle. The managed Runnable wrapper must stay reachable
            // until Java runs it, or the callback cannot reach the TaskCompletionSource.
            __args [1] = new JniArgumentValue (whenDone == null ? IntPtr.Zero : ((global::Java.Lang.Object) whenDone).Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Static factory that builds a Camera from JSON text on the Java side.
        /// </summary>
        [Register ("fromJson", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/Camera;", "")]
        public static unsafe Camera FromJson (string jsonData)
        {
            const string __id = "fromJson.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/Camera;";
            // Creates a Java string as a local reference. The finally block below deletes it
            // whether or not the call throws, so repeated calls do not accumulate local
            // references.
            IntPtr native_jsonData = JNIEnv.NewString (jsonData);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_jsonData);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return global::Java.Lang.Object.GetObject<Camera> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                JNIEnv.DeleteLocalRef (native_jsonData);
            }
        }

        /// <summary>
        /// Static lookup by position. A Java null result, for example when no camera exists at that
        /// position, comes back as a managed null.
        /// </summary>
        [Register ("getCamera", "(Lcom/evsanix/datacapture/core/source/CameraPosition;)Lcom/evsanix/datacapture/core/source/Camera;", "")]
        public static unsafe Camera GetCamera (CameraPosition position)
        {
            const string __id = "getCamera.(Lcom/evsanix/datacapture/core/source/CameraPosition;)Lcom/evsanix/datacapture/core/source/Camera;";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (position == null ? IntPtr.Zero : ((global::Java.Lang.Object) position).Handle);
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            return global::Java.Lang.Object.GetObject<Camera> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Same lookup as GetCamera(position), but the settings are handed to the Java factory
        /// along with the position. Either argument may be null and is then sent as Java null.
        /// </summary>
        [Register ("getCamera", "(Lcom/evsanix/datacapture/core/source/CameraPosition;Lcom/evsanix/datacapture/core/source/CameraSettings;)Lcom/evsanix/datacapture/core/source/Camera;", "")]
        public static unsafe Camera GetCamera (CameraPosition position, CameraSettings settings)
        {
            const string __id = "getCamera.(Lcom/evsanix/datacapture/core/source/CameraPosition;Lcom/evsanix/datacapture/core/source/CameraSettings;)Lcom/evsanix/datacapture/core/source/Camera;";
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue (position == null ? IntPtr.Zero : ((global::Java.Lang.Object) position).Handle);
            __args [1] = new JniArgumentValue (settings == null ? IntPtr.Zero : settings.Handle);
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            return global::Java.Lang.Object.GetObject<Camera> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Overload of the default-camera lookup that passes settings to the Java factory. A null
        /// settings object is sent as a zero handle.
        /// </summary>
        [Register ("getDefaultCamera", "(Lcom/evsanix/datacapture/core/source/CameraSettings;)Lcom/evsanix/datacapture/core/source/Camera;", "")]
        public static unsafe Camera GetDefaultCamera (CameraSettings settings)
        {
            const string __id = "getDefaultCamera.(Lcom/evsanix/datacapture/core/source/CameraSettings;)Lcom/evsanix/datacapture/core/source/Camera;";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (settings == null ? IntPtr.Zero : settings.Handle);
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            return global::Java.Lang.Object.GetObject<Camera> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Must be given the same Java peer that was passed to AddListener, because Java matches
        /// listeners by the object it received, not by managed equality.
        /// </summary>
        [Register ("removeListener", "(Lcom/evsanix/datacapture/core/source/FrameSourceListener;)V", "")]
        public unsafe void RemoveListener (IFrameSourceListener listener)
        {
            const string __id = "removeListener.(Lcom/evsanix/datacapture/core/source/FrameSourceListener;)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Also called by the Torch event's remove accessor once the shared implementor has no
        /// handlers left.
        /// </summary>
        [Register ("removeTorchListener", "(Lcom/evsanix/datacapture/core/source/TorchListener;)V", "")]
        public unsafe void RemoveTorchListener (ITorchListener listener)
        {
            const string __id = "removeTorchListener.(Lcom/evsanix/datacapture/core/source/TorchListener;)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// The one-argument switchToDesiredState overload, which gives no result to the caller.
        /// SwitchToDesiredStateAsync uses the callback overload instead.
        /// </summary>
        [Register ("switchToDesiredState", "(Lcom/evsanix/datacapture/core/source/FrameSourceState;)V", "")]
        internal unsafe void SwitchToDesiredStateInternal (FrameSourceState state)
        {
            const string __id = "switchToDesiredState.(Lcom/evsanix/datacapture/core/source/FrameSourceState;)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (state == null ? IntPtr.Zero : ((global::Java.Lang.Object) state).Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// The callback receives the outcome of the state switch. A null callback is sent as Java
        /// null, so the switch runs and its result is discarded.
        /// </summary>
        [Register ("switchToDesiredState", "(Lcom/evsanix/datacapture/core/source/FrameSourceState;Lcom/evsanix/datacapture/core/common/async/Callback;)V", "")]
        public unsafe void SwitchToDesiredState (FrameSourceState state, global::Evsanix.DataCapture.Core.Common.Async.ICallback callback)
        {
            const string __id = "switchToDesiredState.(Lcom/evsanix/datacapture/core/source/FrameSourceState;Lcom/evsanix/datacapture/core/common/async/Callback;)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue (state == null ? IntPtr.Zero : ((global::Java.Lang.Object) state).Handle);
            __args [1] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Updates this camera from JSON text. It uses the same local-string handling as FromJson,
        /// with the temporary Java string deleted in finally.
        /// </summary>
        [Register ("updateFromJson", "(Ljava/lang/String;)V", "")]
        public unsafe void UpdateFromJson (string jsonData)
        {
            const string __id = "updateFromJson.(Ljava/lang/String;)V";
            IntPtr native_jsonData = JNIEnv.NewString (jsonData);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_jsonData);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_jsonData);
            }
        }

        /// <summary>
        /// Creates a frame source listener implementor tied to this camera.
        /// </summary>
        IFrameSourceListenerImplementor __CreateIFrameSourceListenerImplementor ()
        {
            return new IFrameSourceListenerImplementor (this);
        }

        public event EventHandler<TorchEventArgs> Torch {
            add {
                // EventHelper reads the implementor from the weak reference and, if there is none,
                // builds one with the factory and registers it through AddTorchListener. It then
                // attaches the handler, so every handler shares one Java listener.
                global::Java.Interop.EventHelper.AddEventHandler<ITorchListener, ITorchListenerImplementor> (
                        ref weak_implementor_AddTorchListener,
                        __CreateITorchListenerImplementor,
                        AddTorchListener,
                        __h => __h.Handler += value);
            }
            remove {
                // Detaches the handler. If __IsEmpty then reports that no handlers remain,
                // EventHelper unregisters the implementor through RemoveTorchListener and clears
                // the weak reference.
                global::Java.Interop.EventHelper.RemoveEventHandler<ITorchListener, ITorchListenerImplementor> (
                        ref weak_implementor_AddTorchListener,
                        ITorchListenerImplementor.__IsEmpty,
                        __v => RemoveTorchListener (__v),
                        __h => __h.Handler -= value);
            }
        }

        /// <summary>
        /// Factory passed to EventHelper. The new implementor receives this camera as its sender.
        /// </summary>
        ITorchListenerImplementor __CreateITorchListenerImplementor ()
        {
            return new ITorchListenerImplementor (this);
        }

        /// <summary>
        /// Wrapper for a Java enum nested in Camera. Its values are fetched from Java static fields
        /// rather than held as managed constants.
        /// </summary>
        [global::Android.Runtime.Register("com/evsanix/datacapture/core/source/Camera$CameraApiVersion", DoNotGenerateAcw=true)]
        internal sealed class CameraApiVersion : Java.Lang.Enum
        {
            [Register ("CAMERA1")]
            public static Camera.CameraApiVersion Camera1 {
                get {
                    const string __id = "CAMERA1.Lcom/evsanix/datacapture/core/source/Camera$CameraApiVersion;";
                    // Each read fetches the static enum field through JNI and wraps it anew, so
                    // two reads may give different managed wrapper objects for the same Java
                    // constant.
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<Camera.CameraApiVersion> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [Register ("CAMERA2")]
            public static Camera.CameraApiVersion Camera2 {
                get {
                    const string __id = "CAMERA2.Lcom/evsanix/datacapture/core/source/Camera$CameraApiVersion;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<Camera.CameraApiVersion> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// A separate lookup table from Camera's, resolved against the nested Java enum class,
            /// so its field and method ids never mix with Camera's.
            /// </summary>
            internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/source/Camera$CameraApiVersion", typeof (Camera.CameraApiVersion));

            internal static IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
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

            internal CameraApiVersion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }

            /// <summary>
            /// Calls the enum's Java valueOf. Under Java's enum rules a name that matches no
            /// constant throws, and that exception surfaces through JNI.
            /// </summary>
            [Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/Camera$CameraApiVersion;", "")]
            public static unsafe Camera.CameraApiVersion ValueOf (string p0)
            {
                const string __id = "valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/Camera$CameraApiVersion;";
                // Turns the managed name into a temporary Java string that the finally block
                // deletes after the lookup.
                IntPtr native_p0 = JNIEnv.NewString (p0);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_p0);
                    var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                    return global::Java.Lang.Object.GetObject<Camera.CameraApiVersion> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    JNIEnv.DeleteLocalRef (native_p0);
                }
            }

            /// <summary>
            /// Returns all constants in their Java declaration order.
            /// </summary>
            [Register ("values", "()[Lcom/evsanix/datacapture/core/source/Camera$CameraApiVersion;", "")]
            public static unsafe Camera.CameraApiVersion[] Values ()
            {
                const string __id = "values.()[Lcom/evsanix/datacapture/core/source/Camera$CameraApiVersion;";
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                // GetArray copies the Java array into a managed array of wrappers and takes
                // ownership of the returned local reference.
                return (Camera.CameraApiVersion[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (Camera.CameraApiVersion));
            }
        }

        /// <summary>
        /// Wrapper for the Java companion object. Its methods are instance calls on a Companion
        /// peer, and they mirror the static factories on Camera.
        /// </summary>
        [global::Android.Runtime.Register("com/evsanix/datacapture/core/source/Camera$Companion", DoNotGenerateAcw=true)]
        internal sealed class Companion : Java.Lang.Object
        {
            internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/source/Camera$Companion", typeof (Camera.Companion));

            internal static IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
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

            internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }

            public unsafe Camera DefaultCamera {
                [Register ("getDefaultCamera", "()Lcom/evsanix/datacapture/core/source/Camera;", "")]
                get {
                    const string __id = "getDefaultCamera.()Lcom/evsanix/datacapture/core/source/Camera;";
                    // Invoked on this Companion instance, whereas Camera.DefaultCameraInternal
                    // makes the equivalent static call on the Camera class.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                    return global::Java.Lang.Object.GetObject<Camera> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [Register ("fromJson", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/Camera;", "")]
            public unsafe Camera FromJson (string jsonData)
            {
                const string __id = "fromJson.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/Camera;";
                IntPtr native_jsonData = JNIEnv.NewString (jsonData);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_jsonData);
                    // The same fromJson lookup as Camera.FromJson, but dispatched as an instance
                    // method through the Companion's own _members table.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                    return global::Java.Lang.Object.GetObject<Camera> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    JNIEnv.DeleteLocalRef (native_jsonData);
                }
            }

            [Register ("getCamera", "(Lcom/evsanix/datacapture/core/source/CameraPosition;)Lcom/evsanix/datacapture/core/source/Camera;", "")]
            public unsafe Camera GetCamera (CameraPosition position)
            {
                const string __id = "getCamera.(Lcom/evsanix/datacapture/core/source/CameraPosition;)Lcom/evsanix/datacapture/core/source/Camera;";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (position == null ? IntPtr.Zero : ((global::Java.Lang.Object) position).Handle);
                // Mirrors Camera.GetCamera(position). A Java null comes back as a managed null,
                // and a non-null position must be a Java peer for the cast to succeed.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                return global::Java.Lang.Object.GetObject<Camera> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }

            [Register ("getCamera", "(Lcom/evsanix/datacapture/core/source/CameraPosition;Lcom/evsanix/datacapture/core/source/CameraSettings;)Lcom/evsanix/datacapture/core/source/Camera;", "")]
            public unsafe Camera GetCamera (CameraPosition position, CameraSettings settings)
            {
                const string __id = "getCamera.(Lcom/evsanix/datacapture/core/source/CameraPosition;Lcom/evsanix/datacapture/core/source/CameraSettings;)Lcom/evsanix/datacapture/core/source/Camera;";
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (position == null ? IntPtr.Zero : ((global::Java.Lang.Object) position).Handle);
                // As in Camera's overload, settings is passed by its own handle, and a null
                // settings object is sent as Java null.
                __args [1] = new JniArgumentValue (settings == null ? IntPtr.Zero : settings.Handle);
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                return global::Java.Lang.Object.GetObject<Camera> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }

            [Register ("getDefaultCamera", "(Lcom/evsanix/datacapture/core/source/CameraSettings;)Lcom/evsanix/datacapture/core/source/Camera;", "")]
            public unsafe Camera GetDefaultCamera (CameraSettings settings)
            {
                const string __id = "getDefaultCamera.(Lcom/evsanix/datacapture/core/source/CameraSettings;)Lcom/evsanix/datacapture/core/source/Camera;";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (settings == null ? IntPtr.Zero : settings.Handle);
                // Instance-call counterpart of Camera.GetDefaultCamera(CameraSettings).
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                return global::Java.Lang.Object.GetObject<Camera> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Wraps a nested Java class that has only peer plumbing here: no fields or methods of
            /// its own are bound.
            /// </summary>
            [global::Android.Runtime.Register("com/evsanix/datacapture/core/source/Camera$Companion$WhenMappings", DoNotGenerateAcw=true)]
            public sealed class WhenMappings : Java.Lang.Object
            {
                internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/source/Camera$Companion$WhenMappings", typeof (Camera.Companion.WhenMappings));

                internal static IntPtr class_ref {
                    get {
                        return _members.JniPeerType.PeerReference.Handle;
                    }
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

                internal WhenMappings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
                {
                }
            }
        }
    }
}
