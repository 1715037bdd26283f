/*
 * Binds an abstract Java trainer that collects training images, each given as frame data with a
 * Rect and a string. The trainer can also drop all of them, restore a default set, or train. The
 * static Create asks Java to build a trainer for a capture context. Each abstract method has a
 * cached delegate and an n_ callback, through which Java reaches an override in a managed
 * subclass, while NativeObjectRecognitionTrainerInvoker implements the same methods by calling the
 * Java object. This code checks no order between adding, resetting and training; each call passes
 * straight through.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Objectrecognition {
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/objectrecognition/NativeObjectRecognitionTrainer", DoNotGenerateAcw=true)]
	public abstract class NativeObjectRecognitionTrainer : global::Java.Lang.Object {

		/// <summary>
		/// Hides the base class_ref and returns this class's own JNI class reference from _members.
		/// </summary>
		internal new static IntPtr class_ref {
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
		/// Wraps an existing Java object; transfer says whether this wrapper takes over the given
		/// reference.
		/// </summary>
		protected NativeObjectRecognitionTrainer (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		internal static readonly Java.Interop.JniPeerMembers _members = new Android.Runtime.XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/objectrecognition/NativeObjectRecognitionTrainer", typeof (NativeObjectRecognitionTrainer));

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe NativeObjectRecognitionTrainer () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when Java created the object before the managed peer; then no
			// second Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			// Allocates the Java object for the runtime type, stores its handle, and only then
			// runs the ()V constructor, so the peer holds its handle during construction.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Delegate for addTrainingImage, created lazily by the handler method below.
		/// </summary>
		static global::System.Delegate cb_addTrainingImage_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_common_geometry_Rect_Ljava_lang_String_;
		[global::Android.Runtime.Register ("addTrainingImage", "(Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;Lcom/evsanix/datacapture/core/common/geometry/Rect;Ljava/lang/String;)V", "GetAddTrainingImage_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_common_geometry_Rect_Ljava_lang_String_Handler")]
		public abstract void AddTrainingImage (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData p0, global::Evsanix.DataCapture.Core.Common.Geometry.Rect p1, string p2);

		/// <summary>
		/// Builds the marshalling delegate on first request and caches it in the field above for
		/// later registrations.
		/// </summary>
		static Delegate GetAddTrainingImage_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_common_geometry_Rect_Ljava_lang_String_Handler ()
		{
			if (cb_addTrainingImage_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_common_geometry_Rect_Ljava_lang_String_ == null)
				cb_addTrainingImage_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_common_geometry_Rect_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_AddTrainingImage_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_common_geometry_Rect_Ljava_lang_String_);
			return cb_addTrainingImage_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_common_geometry_Rect_Ljava_lang_String_;
		}

		static void n_AddTrainingImage_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_common_geometry_Rect_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			// All four handles belong to the Java caller, so each is wrapped with DoNotTransfer
			// and none is freed here.
			Com.Evsanix.Datacapture.Core.Internal.Sdk.Objectrecognition.NativeObjectRecognitionTrainer __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Objectrecognition.NativeObjectRecognitionTrainer> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Evsanix.DataCapture.Core.Common.Geometry.Rect p1 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Rect> (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The string argument is copied into a managed string rather than wrapped.
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the managed subclass's override.
			__this.AddTrainingImage (p0, p1, p2);
		}

		[global::Android.Runtime.Register ("create", "(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;)Lcom/evsanix/datacapture/core/internal/sdk/objectrecognition/NativeObjectRecognitionTrainer;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Objectrecognition.NativeObjectRecognitionTrainer Create (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContext context)
		{
			const string __id = "create.(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;)Lcom/evsanix/datacapture/core/internal/sdk/objectrecognition/NativeObjectRecognitionTrainer;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null context is passed to Java as a zero handle.
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// Calls the static Java create method, looked up by name and signature; __rm holds a
			// local reference that GetObject takes over.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// Because the requested type is abstract, a Java object without a managed peer comes
			// back wrapped by the invoker type.
			return global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Objectrecognition.NativeObjectRecognitionTrainer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static global::System.Delegate cb_removeAllTrainingImages;
		[global::Android.Runtime.Register ("removeAllTrainingImages", "()V", "GetRemoveAllTrainingImagesHandler")]
		public abstract void RemoveAllTrainingImages ();

		static Delegate GetRemoveAllTrainingImagesHandler ()
		{
			if (cb_removeAllTrainingImages == null)
				cb_removeAllTrainingImages = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RemoveAllTrainingImages);
			return cb_removeAllTrainingImages;
		}

		/// <summary>
		/// Finds the managed peer without taking over the caller's reference and forwards the call
		/// to the override.
		/// </summary>
		static void n_RemoveAllTrainingImages (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evsanix.Datacapture.Core.Internal.Sdk.Objectrecognition.NativeObjectRecognitionTrainer __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Objectrecognition.NativeObjectRecognitionTrainer> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.RemoveAllTrainingImages ();
		}

		static global::System.Delegate cb_resetDefaultTrainingImages;
		[global::Android.Runtime.Register ("resetDefaultTrainingImages", "()V", "GetResetDefaultTrainingImagesHandler")]
		public abstract void ResetDefaultTrainingImages ();

		static Delegate GetResetDefaultTrainingImagesHandler ()
		{
			if (cb_resetDefaultTrainingImages == null)
				cb_resetDefaultTrainingImages = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ResetDefaultTrainingImages);
			return cb_resetDefaultTrainingImages;
		}

		/// <summary>
		/// Forwards a Java resetDefaultTrainingImages call to the managed override in the same way.
		/// </summary>
		static void n_ResetDefaultTrainingImages (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evsanix.Datacapture.Core.Internal.Sdk.Objectrecognition.NativeObjectRecognitionTrainer __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Objectrecognition.NativeObjectRecognitionTrainer> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.ResetDefaultTrainingImages ();
		}

		static global::System.Delegate cb_train;
		[global::Android.Runtime.Register ("train", "()V", "GetTrainHandler")]
		public abstract void Train ();

		static Delegate GetTrainHandler ()
		{
			if (cb_train == null)
				cb_train = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Train);
			return cb_train;
		}

		/// <summary>
		/// Forwards a Java train call to the managed override in the same way.
		/// </summary>
		static void n_Train (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evsanix.Datacapture.Core.Internal.Sdk.Objectrecognition.NativeObjectRecognitionTrainer __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Objectrecognition.NativeObjectRecognitionTrainer> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Train ();
		}

	}

	/// <summary>
	/// Used for Java trainers with no managed subclass, such as ones returned by Create; each
	/// override passes the call to the Java object by method name and signature.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/objectrecognition/NativeObjectRecognitionTrainer", DoNotGenerateAcw=true)]
	internal class NativeObjectRecognitionTrainerInvoker : NativeObjectRecognitionTrainer {

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public NativeObjectRecognitionTrainerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Peer metadata of its own, separate from the base class's _members, though keyed by the
		/// same Java class name.
		/// </summary>
		internal static readonly Java.Interop.JniPeerMembers _members = new Android.Runtime.XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/objectrecognition/NativeObjectRecognitionTrainer", typeof (NativeObjectRecognitionTrainerInvoker));

		[global::Android.Runtime.Register ("addTrainingImage", "(Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;Lcom/evsanix/datacapture/core/common/geometry/Rect;Ljava/lang/String;)V", "GetAddTrainingImage_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_common_geometry_Rect_Ljava_lang_String_Handler")]
		public override unsafe void AddTrainingImage (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData p0, global::Evsanix.DataCapture.Core.Common.Geometry.Rect p1, string p2)
		{
			const string __id = "addTrainingImage.(Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;Lcom/evsanix/datacapture/core/common/geometry/Rect;Ljava/lang/String;)V";
			// The Java string is made before the try block, and the finally block deletes its
			// local reference whether the call returns or throws.
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				// Three slots, one per Java parameter, in the order of the signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Null frame data or a null Rect is passed as a zero handle; the objects
				// themselves stay owned by the caller.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : p1.Handle);
				__args [2] = new JniArgumentValue (native_p2);
				// InvokeAbstractVoidMethod finds the method on the object's runtime class, so the
				// Java implementation of the abstract method is the one called.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		[global::Android.Runtime.Register ("removeAllTrainingImages", "()V", "GetRemoveAllTrainingImagesHandler")]
		public override unsafe void RemoveAllTrainingImages ()
		{
			const string __id = "removeAllTrainingImages.()V";
			// No arguments, so null is passed for the argument array.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		[global::Android.Runtime.Register ("resetDefaultTrainingImages", "()V", "GetResetDefaultTrainingImagesHandler")]
		public override unsafe void ResetDefaultTrainingImages ()
		{
			const string __id = "resetDefaultTrainingImages.()V";
			// Passes straight to the Java method; what the default set contains is decided there.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		[global::Android.Runtime.Register ("train", "()V", "GetTrainHandler")]
		public override unsafe void Train ()
		{
			const string __id = "train.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

	}
}
