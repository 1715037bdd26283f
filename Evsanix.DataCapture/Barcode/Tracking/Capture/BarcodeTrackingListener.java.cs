/*
 * Binds a Java listener class that extends NativeBarcodeTrackingListener so managed code can
 * create and call it. The constructor passes three things to the Java constructor: a managed
 * IBarcodeTrackingListener, the BarcodeTracking it belongs to, and a proxy cache. Each of the
 * three callback overrides packs its arguments into a JNI argument array and calls the Java body
 * of the same method. All JNI lookups go through the shared static _members and are keyed by the
 * JNI signatures in the strings. Those strings must match the Java class exactly, or the method
 * cannot be resolved when it is called.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Barcode.Tracking.Capture {
	[Register ("com/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingListenerReversedAdapter", DoNotGenerateAcw=true)]
	internal sealed partial class BarcodeTrackingListenerReversedAdapter : global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTrackingListener {
		/// <summary>
		/// Caches the Java class reference and the method IDs for this one JNI class name. The
		/// instance properties and class_ref below all read from it, so this name must equal the
		/// one in the Register attribute.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingListenerReversedAdapter", typeof (BarcodeTrackingListenerReversedAdapter));

		/// <summary>
		/// Returning the per-class _members makes the base Java.Lang.Object machinery resolve
		/// members against this Java class rather than against the base listener class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the binding runtime which Java class and managed
		/// type this wrapper stands for. The runtime compares against them to tell an exact
		/// instance of this wrapper from a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Raw JNI class handle for binding code that needs the class itself. It belongs to
		/// _members, so callers must not delete it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Wraps an existing Java object. The transfer argument says whether the wrapper takes over
		/// the given reference or only copies it.
		/// </summary>
		internal BarcodeTrackingListenerReversedAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "(Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingListener;Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTracking;Lcom/evsanix/datacapture/tools/internal/sdk/ProxyCache;)V", "")]
		public unsafe BarcodeTrackingListenerReversedAdapter (global::Evsanix.DataCapture.Barcode.Tracking.Capture.IBarcodeTrackingListener _BarcodeTrackingListener, global::Evsanix.DataCapture.Barcode.Tracking.Capture.BarcodeTracking _BarcodeTracking, global::Com.Evsanix.Datacapture.Tools.Internal.Sdk.IProxyCache proxyCache) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java object already exists, for example when the runtime
			// activates this peer for a Java-created instance, so creating a second Java object is
			// skipped.
			if (Handle != IntPtr.Zero)
				return;

			// Arguments are placed in constructor-signature order, and a null argument becomes
			// IntPtr.Zero, which Java receives as null. The interface-typed arguments are cast to
			// Java.Lang.Object to reach their handle, so an implementation that does not derive
			// from Java.Lang.Object throws InvalidCastException.
			var __args = stackalloc global::Java.Interop.JniArgumentValue [3];
			__args [0] = new global::Java.Interop.JniArgumentValue ((_BarcodeTrackingListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _BarcodeTrackingListener).Handle);
			__args [1] = new global::Java.Interop.JniArgumentValue ((_BarcodeTracking == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _BarcodeTracking).Handle);
			__args [2] = new global::Java.Interop.JniArgumentValue ((proxyCache == null) ? IntPtr.Zero : ((global::Java.Lang.Object) proxyCache).Handle);
			// StartCreateInstance creates the Java object for the runtime type given by GetType(),
			// and SetHandle binds this wrapper to it, taking over the local reference.
			// FinishCreateInstance then completes construction; it acts on this, so the handle has
			// to be set first.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingListener;Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTracking;Lcom/evsanix/datacapture/tools/internal/sdk/ProxyCache;)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);

			_members.InstanceMethods.FinishCreateInstance ("(Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTrackingListener;Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTracking;Lcom/evsanix/datacapture/tools/internal/sdk/ProxyCache;)V", this, __args);
		}

		/// <summary>
		/// Called nonvirtually, so this runs the body declared on this Java class directly rather
		/// than going through Java virtual dispatch.
		/// </summary>
		[Register ("onObservationStarted", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;)V", "")]
		public sealed unsafe override void OnObservationStarted (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTracking mode)
		{
			var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
			// The id string joins the Java method name and its JNI signature with a dot; this is
			// the form JniPeerMembers uses to look up and cache the method ID.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("onObservationStarted.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;)V", this, __args);
		}

		[Register ("onObservationStopped", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;)V", "")]
		public sealed unsafe override void OnObservationStopped (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTracking mode)
		{
			var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("onObservationStopped.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;)V", this, __args);
		}

		/// <summary>
		/// Takes the native-layer tracking, session and frame-data types, not the public ones. Each
		/// is forwarded as its JNI handle, and a null argument is forwarded as Java null.
		/// </summary>
		[Register ("onSessionUpdated", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTrackingSession;Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;)V", "")]
		public sealed unsafe override void OnSessionUpdated (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTracking mode, global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture.NativeBarcodeTrackingSession session, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData data)
		{
			var __args = stackalloc global::Java.Interop.JniArgumentValue [3];
			__args [0] = new global::Java.Interop.JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
			__args [1] = new global::Java.Interop.JniArgumentValue ((session == null) ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
			__args [2] = new global::Java.Interop.JniArgumentValue ((data == null) ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("onSessionUpdated.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTracking;Lcom/evsanix/datacapture/barcode/tracking/internal/module/capture/NativeBarcodeTrackingSession;Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;)V", this, __args);
		}
	}
}
