/*
 * Lets managed code drive a Java frame-source deserializer through JNI, covering frame sources and
 * camera settings. Only an internal constructor that wraps an existing handle is shown, so
 * instances come from Java references, not managed construction. Parse methods convert JSON text
 * to a Java string, call the Java method and wrap the result. Update methods also pass an existing
 * object to update. Listener and the underscore setters pass managed listener and deserializer
 * objects into the Java instance. Any null managed argument is sent as a Java null (IntPtr.Zero).
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;
using Com.Evsanix.Datacapture.Core.Source;

namespace Com.Evsanix.Datacapture.Core.Source.Serialization {
	/// <summary>
	/// <para>Deserializer for frame sources.</para>
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/source/serialization/FrameSourceDeserializer", DoNotGenerateAcw=true)]
	public sealed class FrameSourceDeserializer : global::Java.Lang.Object {
		internal static new IntPtr class_ref {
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
		/// The only constructor here; it wraps a Java reference obtained elsewhere, and transfer
		/// controls who owns that reference afterwards.
		/// </summary>
		internal FrameSourceDeserializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Shared member table; each call below finds its Java method here by name and JNI
		/// signature.
		/// </summary>
		internal static readonly JniPeerMembers _members =             new XAPeerMembers ("com/evsanix/datacapture/core/source/serialization/FrameSourceDeserializer", typeof (FrameSourceDeserializer));

		/// <summary>
		/// Reads and writes the listener through Java getListener/setListener, so the value lives
		/// on the Java object, not in a managed field.
		/// </summary>
		public unsafe IFrameSourceDeserializerListener? Listener {
			[Register ("getListener", "()Lcom/evsanix/datacapture/core/source/serialization/FrameSourceDeserializerListener;", "")]
			get {
				const string __id = "getListener.()Lcom/evsanix/datacapture/core/source/serialization/FrameSourceDeserializerListener;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// GetObject returns a managed wrapper for the Java listener reference; the
				// trailing `!` adds no null check.
				return global::Java.Lang.Object.GetObject<IFrameSourceDeserializerListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
			[Register ("setListener", "(Lcom/evsanix/datacapture/core/source/serialization/FrameSourceDeserializerListener;)V", "")]
			set {
				const string __id = "setListener.(Lcom/evsanix/datacapture/core/source/serialization/FrameSourceDeserializerListener;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// null becomes a Java null; a non-null listener must be a Java.Lang.Object, or the
				// explicit cast throws InvalidCastException.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		public unsafe global::System.Collections.Generic.IList<string> Warnings {
			[Register ("getWarnings", "()Ljava/util/List;", "")]
			get {
				const string __id = "getWarnings.()Ljava/util/List;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Wraps the Java list of warning strings; reads and writes go through JNI to the
				// Java list.
				return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Returns the FrameSourceDeserializer held by the Java object, wrapped as a managed peer.
		/// </summary>
		[Register ("_deserializer", "()Lcom/evsanix/datacapture/core/source/serialization/FrameSourceDeserializer;", "")]
		public unsafe FrameSourceDeserializer _deserializer ()
		{
			const string __id = "_deserializer.()Lcom/evsanix/datacapture/core/source/serialization/FrameSourceDeserializer;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<FrameSourceDeserializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		[Register ("_frameSourceFromJson", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/FrameSource;", "")]
		public unsafe global::Evsanix.DataCapture.Core.Source.IFrameSource _frameSourceFromJson (string? jsonData)
		{
			// Same string-handling pattern as the public parse methods: a local Java string is
			// created here and deleted in the finally block.
			IntPtr native_jsonData = JNIEnv.NewString (jsonData);
			try {
				const string __id = "_frameSourceFromJson.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/FrameSource;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_jsonData);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.IFrameSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_jsonData);
			}
		}

		/// <summary>
		/// Stores another FrameSourceDeserializer on the Java object; passing null sends a Java
		/// null.
		/// </summary>
		[Register ("_setDeserializer", "(Lcom/evsanix/datacapture/core/source/serialization/FrameSourceDeserializer;)V", "")]
		public unsafe void _setDeserializer (FrameSourceDeserializer? deserializer)
		{
			const string __id = "_setDeserializer.(Lcom/evsanix/datacapture/core/source/serialization/FrameSourceDeserializer;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((deserializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) deserializer).Handle);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Calls the Java _setListener method, which is separate from the setListener method behind
		/// the Listener setter, though both take the same listener type.
		/// </summary>
		[Register ("_setListener", "(Lcom/evsanix/datacapture/core/source/serialization/FrameSourceDeserializerListener;)V", "")]
		public unsafe void _setListener (IFrameSourceDeserializerListener? listener)
		{
			const string __id = "_setListener.(Lcom/evsanix/datacapture/core/source/serialization/FrameSourceDeserializerListener;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Parses JSON into a new CameraSettings wrapper; a null jsonData goes to Java as a null
		/// string.
		/// </summary>
		[Register ("cameraSettingsFromJson", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/CameraSettings;", "")]
		public unsafe global::Evsanix.DataCapture.Core.Source.CameraSettings CameraSettingsFromJson (string? jsonData)
		{
			IntPtr native_jsonData = JNIEnv.NewString (jsonData);
			try {
				const string __id = "cameraSettingsFromJson.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/CameraSettings;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_jsonData);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.CameraSettings> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Released in finally so a throwing Java call does not leave the local string
				// reference behind.
				JNIEnv.DeleteLocalRef (native_jsonData);
			}
		}

		[Register ("frameSourceFromJson", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/FrameSource;", "")]
		public unsafe global::Evsanix.DataCapture.Core.Source.IFrameSource FrameSourceFromJson (string? jsonData)
		{
			IntPtr native_jsonData = JNIEnv.NewString (jsonData);
			try {
				const string __id = "frameSourceFromJson.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/FrameSource;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_jsonData);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.IFrameSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_jsonData);
			}
		}

		/// <summary>
		/// Sends an existing settings object together with JSON to Java and returns the
		/// CameraSettings reference that Java gives back, which may or may not be the same object.
		/// </summary>
		[Register ("updateCameraSettingsFromJson", "(Lcom/evsanix/datacapture/core/source/CameraSettings;Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/CameraSettings;", "")]
		public unsafe global::Evsanix.DataCapture.Core.Source.CameraSettings UpdateCameraSettingsFromJson (global::Evsanix.DataCapture.Core.Source.CameraSettings? settings, string? jsonData)
		{
			IntPtr native_jsonData = JNIEnv.NewString (jsonData);
			try {
				const string __id = "updateCameraSettingsFromJson.(Lcom/evsanix/datacapture/core/source/CameraSettings;Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/CameraSettings;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// CameraSettings is a class with its own Handle, so no cast is needed; null is
				// sent as a Java null.
				__args [0] = new JniArgumentValue ((settings == null) ? IntPtr.Zero : settings.Handle);
				__args [1] = new JniArgumentValue (native_jsonData);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.CameraSettings> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Only the string reference was created here, so only it is deleted; the settings
				// handle still belongs to its wrapper.
				JNIEnv.DeleteLocalRef (native_jsonData);
			}
		}

		/// <summary>
		/// Same as UpdateCameraSettingsFromJson but for frame sources; the interface argument must
		/// be cast to Java.Lang.Object to reach its handle.
		/// </summary>
		[Register ("updateFrameSourceFromJson", "(Lcom/evsanix/datacapture/core/source/FrameSource;Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/FrameSource;", "")]
		public unsafe global::Evsanix.DataCapture.Core.Source.IFrameSource UpdateFrameSourceFromJson (global::Evsanix.DataCapture.Core.Source.IFrameSource? frameSource, string? jsonData)
		{
			IntPtr native_jsonData = JNIEnv.NewString (jsonData);
			try {
				const string __id = "updateFrameSourceFromJson.(Lcom/evsanix/datacapture/core/source/FrameSource;Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/FrameSource;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A non-null frameSource that is not a Java.Lang.Object makes this cast throw
				// before any JNI call is made.
				__args [0] = new JniArgumentValue ((frameSource == null) ? IntPtr.Zero : ((global::Java.Lang.Object) frameSource).Handle);
				__args [1] = new JniArgumentValue (native_jsonData);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.IFrameSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_jsonData);
			}
		}
		/// <summary>
		/// Builds a listener implementor bound to this deserializer instance.
		/// </summary>
		private IFrameSourceDeserializerListenerImplementor? __CreateIFrameSourceDeserializerListenerImplementor ()
		{
			return new IFrameSourceDeserializerListenerImplementor (this);
		}

	}
}
