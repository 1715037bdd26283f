/*
 * Exposes the static methods of the Java class BarcodeTrackingListener$DefaultImpls, the class
 * Kotlin generates to hold the bodies of interface methods that have default implementations. Each
 * static method takes the listener as an explicit first argument, _this, followed by the
 * callback's own arguments. It turns every object into its JNI handle and calls the matching Java
 * static method. Unlike BarcodeTrackingListenerReversedAdapter, these methods take the public
 * BarcodeTracking, BarcodeTrackingSession and IFrameData types rather than the native-layer ones.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Evsanix.DataCapture.Core.Data;

namespace Evsanix.DataCapture.Barcode.Tracking.Capture {
	[Register ("com/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingListener$DefaultImpls", DoNotGenerateAcw=true)]
	internal sealed partial class BarcodeTrackingListenerDefaultImpls : global::Java.Lang.Object {
		/// <summary>
		/// Keyed to the $DefaultImpls JNI class; the static calls below resolve and cache their
		/// method IDs through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingListener$DefaultImpls", typeof (BarcodeTrackingListenerDefaultImpls));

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
		/// Raw JNI class handle, which belongs to _members and must not be deleted by callers.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The only constructor wraps an existing Java reference; the useful members of this class
		/// are its static methods.
		/// </summary>
		internal BarcodeTrackingListenerDefaultImpls (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// _this goes first because the Java static signature takes the listener as its first
		/// parameter, ahead of the tracking object.
		/// </summary>
		[Register ("onObservationStarted", "(Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingListener;Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTracking;)V", "")]
		public static unsafe void OnObservationStarted (global::Evsanix.DataCapture.Barcode.Tracking.Capture.IBarcodeTrackingListener _this, global::Evsanix.DataCapture.Barcode.Tracking.Capture.BarcodeTracking barcodeTracking)
		{
			var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
			// Casting the interface to Java.Lang.Object throws InvalidCastException when the
			// listener implementation is not a Java-bound object; a null listener becomes
			// IntPtr.Zero instead.
			__args [0] = new global::Java.Interop.JniArgumentValue ((_this == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this).Handle);
			__args [1] = new global::Java.Interop.JniArgumentValue ((barcodeTracking == null) ? IntPtr.Zero : ((global::Java.Lang.Object) barcodeTracking).Handle);
			// StaticMethods calls need no instance of this class, so this wrapper's own handle
			// plays no part.
			_members.StaticMethods.InvokeVoidMethod ("onObservationStarted.(Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingListener;Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTracking;)V", __args);
		}

		[Register ("onObservationStopped", "(Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingListener;Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTracking;)V", "")]
		public static unsafe void OnObservationStopped (global::Evsanix.DataCapture.Barcode.Tracking.Capture.IBarcodeTrackingListener _this, global::Evsanix.DataCapture.Barcode.Tracking.Capture.BarcodeTracking barcodeTracking)
		{
			var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
			__args [0] = new global::Java.Interop.JniArgumentValue ((_this == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this).Handle);
			__args [1] = new global::Java.Interop.JniArgumentValue ((barcodeTracking == null) ? IntPtr.Zero : ((global::Java.Lang.Object) barcodeTracking).Handle);
			_members.StaticMethods.InvokeVoidMethod ("onObservationStopped.(Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingListener;Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTracking;)V", __args);
		}

		/// <summary>
		/// Takes four arguments in JNI-signature order: listener, tracking mode, session and frame
		/// data. IFrameData is cast to Java.Lang.Object like the listener, with the same
		/// InvalidCastException rule.
		/// </summary>
		[Register ("onSessionUpdated", "(Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingListener;Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTracking;Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingSession;Lcom/evsanix/datacapture/core/data/FrameData;)V", "")]
		public static unsafe void OnSessionUpdated (global::Evsanix.DataCapture.Barcode.Tracking.Capture.IBarcodeTrackingListener _this, global::Evsanix.DataCapture.Barcode.Tracking.Capture.BarcodeTracking mode, global::Evsanix.DataCapture.Barcode.Tracking.Capture.BarcodeTrackingSession session, global::Evsanix.DataCapture.Core.Data.IFrameData data)
		{
			// The array size must equal the number of parameters in the signature string, here
			// four.
			var __args = stackalloc global::Java.Interop.JniArgumentValue [4];
			__args [0] = new global::Java.Interop.JniArgumentValue ((_this == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this).Handle);
			__args [1] = new global::Java.Interop.JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
			__args [2] = new global::Java.Interop.JniArgumentValue ((session == null) ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
			__args [3] = new global::Java.Interop.JniArgumentValue ((data == null) ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
			_members.StaticMethods.InvokeVoidMethod ("onSessionUpdated.(Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingListener;Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTracking;Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingSession;Lcom/evsanix/datacapture/core/data/FrameData;)V", __args);
		}
	}
}
