/*
 * Exposes two static Java methods that run the listener's default handling for when view
 * deserialization starts and when it finishes. Each call passes the listener itself as the first
 * argument, followed by the deserializer, the view and the JSON value, in the order the JNI
 * signature gives. Calls go through _members.StaticMethods, so no instance is involved, and each
 * null managed argument is sent as a Java null. The internal constructor wraps an existing handle;
 * no public constructor is shown.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Evsanix.Datacapture.Core.UI;

namespace Com.Evsanix.Datacapture.Core.UI.Serialization {
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializerListener$DefaultImpls", DoNotGenerateAcw=true)]
	public sealed class DataCaptureViewDeserializerListenerDefaultImpls : global::Java.Lang.Object {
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
		/// Wraps an existing Java reference; the static methods below never need an instance.
		/// </summary>
		internal DataCaptureViewDeserializerListenerDefaultImpls (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal static readonly JniPeerMembers _members =             new XAPeerMembers ("com/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializerListener$DefaultImpls", typeof (DataCaptureViewDeserializerListenerDefaultImpls));

		/// <summary>
		/// Runs the default finished handling for the given listener, which is passed explicitly as
		/// _this because the Java method is static.
		/// </summary>
		[Register ("onViewDeserializationFinished", "(Lcom/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializerListener;Lcom/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializer;Lcom/evsanix/datacapture/core/ui/DataCaptureView;Lcom/evsanix/datacapture/core/json/JsonValue;)V", "")]
		public static unsafe void OnViewDeserializationFinished (IDataCaptureViewDeserializerListener? _this, DataCaptureViewDeserializer? deserializer, global::Evsanix.DataCapture.Core.UI.DataCaptureView? view, global::Evsanix.DataCapture.Core.Json.JsonValue? json)
		{
			const string __id = "onViewDeserializationFinished.(Lcom/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializerListener;Lcom/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializer;Lcom/evsanix/datacapture/core/ui/DataCaptureView;Lcom/evsanix/datacapture/core/json/JsonValue;)V";
			// Four slots whose order must match the signature string: listener, deserializer,
			// view, JSON value.
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			// A non-null argument that is not a Java.Lang.Object makes its cast throw before the
			// call is made.
			__args [0] = new JniArgumentValue ((_this == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this).Handle);
			__args [1] = new JniArgumentValue ((deserializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) deserializer).Handle);
			__args [2] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
			__args [3] = new JniArgumentValue ((json == null) ? IntPtr.Zero : ((global::Java.Lang.Object) json).Handle);
			// Static call: no target object, only the class resolved from _members.
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}

		/// <summary>
		/// Same as OnViewDeserializationFinished, with the same arguments in the same order; only
		/// the Java method name differs.
		/// </summary>
		[Register ("onViewDeserializationStarted", "(Lcom/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializerListener;Lcom/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializer;Lcom/evsanix/datacapture/core/ui/DataCaptureView;Lcom/evsanix/datacapture/core/json/JsonValue;)V", "")]
		public static unsafe void OnViewDeserializationStarted (IDataCaptureViewDeserializerListener? _this, DataCaptureViewDeserializer? deserializer, global::Evsanix.DataCapture.Core.UI.DataCaptureView? view, global::Evsanix.DataCapture.Core.Json.JsonValue? json)
		{
			const string __id = "onViewDeserializationStarted.(Lcom/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializerListener;Lcom/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializer;Lcom/evsanix/datacapture/core/ui/DataCaptureView;Lcom/evsanix/datacapture/core/json/JsonValue;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue ((_this == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this).Handle);
			__args [1] = new JniArgumentValue ((deserializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) deserializer).Handle);
			__args [2] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
			__args [3] = new JniArgumentValue ((json == null) ? IntPtr.Zero : ((global::Java.Lang.Object) json).Handle);
			// The four handles are borrowed from their wrappers; no local references are created
			// here, so none are deleted.
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}

	}
}
