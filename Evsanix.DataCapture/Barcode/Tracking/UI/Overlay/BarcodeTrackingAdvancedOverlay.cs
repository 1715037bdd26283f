/*
 * Lets managed code drive a Java overlay through JNI. Most methods work the same way. They pack
 * the handles of their managed arguments into a stack-allocated JNI argument array, call a Java
 * method named by its name-and-signature id through the shared _members table, and wrap any
 * returned reference as a managed peer. An overlay comes from Create, given a tracking mode and a
 * capture view, or from FromJson. After that it is filled per tracked barcode with a view, an
 * anchor and an offset, or emptied with ClearTrackedBarcodeViews. Two nested wrappers expose the
 * Java companion's factory methods and a host that adds, removes and positions augmented views and
 * maps frame coordinates into view coordinates.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Barcode.Tracking.UI.Overlay
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.tracking.ui.overlay']/class[@name='BarcodeTrackingAdvancedOverlay']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/tracking/ui/overlay/BarcodeTrackingAdvancedOverlay", DoNotGenerateAcw=true)]
	public sealed class BarcodeTrackingAdvancedOverlay : global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Overlay.ViewBasedDataCaptureOverlay, global::Evsanix.DataCapture.Core.UI.Overlay.IDataCaptureOverlay {

		/// <summary>
		/// The lookup table for the Java class, shared by every instance. Each call below resolves
		/// its Java method through it by the __id string, so the class path given here must match
		/// the Java class exactly.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/tracking/ui/overlay/BarcodeTrackingAdvancedOverlay", typeof (BarcodeTrackingAdvancedOverlay));

		/// <summary>
		/// Public factory that forwards to FromJsonInternal. The Java side builds an overlay for
		/// the given tracking mode from the JSON text and returns it.
		/// </summary>
		public static global::Evsanix.DataCapture.Barcode.Tracking.UI.Overlay.BarcodeTrackingAdvancedOverlay FromJson (global::Evsanix.DataCapture.Barcode.Tracking.Capture.BarcodeTracking mode, string jsonData)
		{
			try {
				return FromJsonInternal (mode, jsonData);
			} catch (Exception e) {
				// Any failure is rethrown as ArgumentException with the same message and the
				// original as InnerException. This includes Java exceptions, which surface as
				// managed exceptions and are caught by this clause. Callers can therefore treat a
				// bad mode or bad JSON as a bad argument.
				throw new ArgumentException (e.Message, e);
			}
		}

		/// <summary>
		/// Applies JSON to this existing overlay through UpdateFromJsonInternal, translating
		/// failures the same way FromJson does.
		/// </summary>
		public void UpdateFromJson (string jsonData)
		{
			try {
				UpdateFromJsonInternal (jsonData);
			} catch (Exception e) {
				throw new ArgumentException (e.Message, e);
			}
		}

		/// <summary>
		/// The raw JNI handle of the Java class, read from _members on each access.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning this class's own table makes the base-class peer machinery resolve members
		/// against this Java class rather than the base overlay class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports this Java class as the peer class that the Java.Lang.Object base uses when
		/// deciding how to dispatch calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed counterpart of ThresholdClass, taken from the same table so that the two
		/// always describe the same pair of types.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an already existing Java object rather than creating one. GetObject reaches this
		/// constructor when Create, FromJsonInternal or the companion returns an overlay; transfer
		/// tells the wrapper whether it takes over the JNI reference.
		/// </summary>
		internal BarcodeTrackingAdvancedOverlay (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.tracking.ui.overlay']/class[@name='BarcodeTrackingAdvancedOverlay']/method[@name='getListener' and count(parameter)=0]"
		public unsafe global::Evsanix.DataCapture.Barcode.Tracking.UI.Overlay.IBarcodeTrackingAdvancedOverlayListener Listener {
			// Calls getListener non-virtually. GetObject takes over the returned local reference
			// and yields the managed peer for it, or null when Java returns null.
			[Register ("getListener", "()Lcom/evsanix/datacapture/barcode/tracking/ui/overlay/BarcodeTrackingAdvancedOverlayListener;", "")]
			get {
				const string __id = "getListener.()Lcom/evsanix/datacapture/barcode/tracking/ui/overlay/BarcodeTrackingAdvancedOverlayListener;";
				try {
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Tracking.UI.Overlay.IBarcodeTrackingAdvancedOverlayListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// A null value is sent as a zero handle, so Java receives null as the listener.
			[Register ("setListener", "(Lcom/evsanix/datacapture/barcode/tracking/ui/overlay/BarcodeTrackingAdvancedOverlayListener;)V", "")] set {
				const string __id = "setListener.(Lcom/evsanix/datacapture/barcode/tracking/ui/overlay/BarcodeTrackingAdvancedOverlayListener;)V";
				// The argument array lives on the stack and is valid only for this call, which is
				// why the accessor is unsafe.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The cast requires the listener to derive from Java.Lang.Object. A purely managed
				// class implementing the interface would throw InvalidCastException here before
				// any Java call is made.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				try {
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.tracking.ui.overlay']/class[@name='BarcodeTrackingAdvancedOverlay']/method[@name='clearTrackedBarcodeViews' and count(parameter)=0]"
		[Register ("clearTrackedBarcodeViews", "()V", "")]
		public unsafe void ClearTrackedBarcodeViews ()
		{
			// The id joins the Java method name and its JNI signature; ()V means no parameters and
			// no return value, so null is passed in place of an argument array.
			const string __id = "clearTrackedBarcodeViews.()V";
			try {
				// The non-virtual call runs this Java class's implementation directly, without
				// virtual lookup on the Java object.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.tracking.ui.overlay']/class[@name='BarcodeTrackingAdvancedOverlay']/method[@name='fromJson' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.barcode.tracking.capture.BarcodeTracking'] and parameter[2][@type='java.lang.String']]"
		[Register ("fromJson", "(Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTracking;Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/tracking/ui/overlay/BarcodeTrackingAdvancedOverlay;", "")]
		internal static unsafe global::Evsanix.DataCapture.Barcode.Tracking.UI.Overlay.BarcodeTrackingAdvancedOverlay FromJsonInternal (global::Evsanix.DataCapture.Barcode.Tracking.Capture.BarcodeTracking mode, string jsonData)
		{
			// The signature in the id fixes the argument order: the tracking mode first, then the
			// JSON string, which is why __args is filled in that order.
			const string __id = "fromJson.(Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTracking;Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/tracking/ui/overlay/BarcodeTrackingAdvancedOverlay;";
			// Builds a Java string local reference from jsonData. It must exist before the call
			// and is released in the finally block.
			IntPtr native_jsonData = JNIEnv.NewString (jsonData);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
				__args [1] = new JniArgumentValue (native_jsonData);
				// A static Java call, so no instance is passed; the result comes back as a JNI
				// object reference.
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef hands the local reference to GetObject, which owns and releases
				// it. The result is null if Java returned null.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Tracking.UI.Overlay.BarcodeTrackingAdvancedOverlay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs on both success and failure, so the string's local reference is released
				// even when the Java call throws. Repeated calls therefore do not pile up local
				// references.
				JNIEnv.DeleteLocalRef (native_jsonData);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.tracking.ui.overlay']/class[@name='BarcodeTrackingAdvancedOverlay']/method[@name='newInstance' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.barcode.tracking.capture.BarcodeTracking'] and parameter[2][@type='com.evsanix.datacapture.core.ui.DataCaptureView']]"
		[Register ("newInstance", "(Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTracking;Lcom/evsanix/datacapture/core/ui/DataCaptureView;)Lcom/evsanix/datacapture/barcode/tracking/ui/overlay/BarcodeTrackingAdvancedOverlay;", "")]
		public static unsafe global::Evsanix.DataCapture.Barcode.Tracking.UI.Overlay.BarcodeTrackingAdvancedOverlay Create (global::Evsanix.DataCapture.Barcode.Tracking.Capture.BarcodeTracking barcodeTracking, global::Evsanix.DataCapture.Core.UI.DataCaptureView view)
		{
			// Create maps to the Java static newInstance. Unlike FromJson, it adds no exception
			// translation, so Java failures reach callers unchanged.
			const string __id = "newInstance.(Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTracking;Lcom/evsanix/datacapture/core/ui/DataCaptureView;)Lcom/evsanix/datacapture/barcode/tracking/ui/overlay/BarcodeTrackingAdvancedOverlay;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// Either argument may be null; it then reaches Java as a null reference rather
				// than being rejected here.
				__args [0] = new JniArgumentValue ((barcodeTracking == null) ? IntPtr.Zero : ((global::Java.Lang.Object) barcodeTracking).Handle);
				__args [1] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Tracking.UI.Overlay.BarcodeTrackingAdvancedOverlay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.tracking.ui.overlay']/class[@name='BarcodeTrackingAdvancedOverlay']/method[@name='onAttachedToWindow' and count(parameter)=0]"
		[Register ("onAttachedToWindow", "()V", "")]
		protected override sealed unsafe void OnAttachedToWindow ()
		{
			// The sealed override forwards the window-attach callback to the Java class's own
			// implementation through a direct non-virtual call.
			const string __id = "onAttachedToWindow.()V";
			try {
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.tracking.ui.overlay']/class[@name='BarcodeTrackingAdvancedOverlay']/method[@name='onDetachedFromWindow' and count(parameter)=0]"
		[Register ("onDetachedFromWindow", "()V", "")]
		protected override sealed unsafe void OnDetachedFromWindow ()
		{
			// Mirrors OnAttachedToWindow for detaching: the same direct call, with no extra
			// managed work before or after.
			const string __id = "onDetachedFromWindow.()V";
			try {
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.tracking.ui.overlay']/class[@name='BarcodeTrackingAdvancedOverlay']/method[@name='setAnchorForTrackedBarcode' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.barcode.tracking.data.TrackedBarcode'] and parameter[2][@type='com.evsanix.datacapture.core.common.geometry.Anchor']]"
		[Register ("setAnchorForTrackedBarcode", "(Lcom/evsanix/datacapture/barcode/tracking/data/TrackedBarcode;Lcom/evsanix/datacapture/core/common/geometry/Anchor;)V", "")]
		public unsafe void SetAnchorForTrackedBarcode (global::Evsanix.DataCapture.Barcode.Tracking.Data.TrackedBarcode trackedBarcode, global::Evsanix.DataCapture.Core.Common.Geometry.Anchor anchor)
		{
			// Sets where a tracked barcode's view is anchored. Both the barcode and the anchor
			// pass as handles, and a null for either reaches Java as null.
			const string __id = "setAnchorForTrackedBarcode.(Lcom/evsanix/datacapture/barcode/tracking/data/TrackedBarcode;Lcom/evsanix/datacapture/core/common/geometry/Anchor;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((trackedBarcode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) trackedBarcode).Handle);
				__args [1] = new JniArgumentValue ((anchor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) anchor).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.tracking.ui.overlay']/class[@name='BarcodeTrackingAdvancedOverlay']/method[@name='setOffsetForTrackedBarcode' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.barcode.tracking.data.TrackedBarcode'] and parameter[2][@type='com.evsanix.datacapture.core.common.geometry.PointWithUnit']]"
		[Register ("setOffsetForTrackedBarcode", "(Lcom/evsanix/datacapture/barcode/tracking/data/TrackedBarcode;Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V", "")]
		public unsafe void SetOffsetForTrackedBarcode (global::Evsanix.DataCapture.Barcode.Tracking.Data.TrackedBarcode trackedBarcode, global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit offset)
		{
			// Sets the offset for a tracked barcode's view, given as a point with unit. The
			// argument handling is the same as for the anchor.
			const string __id = "setOffsetForTrackedBarcode.(Lcom/evsanix/datacapture/barcode/tracking/data/TrackedBarcode;Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((trackedBarcode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) trackedBarcode).Handle);
				__args [1] = new JniArgumentValue ((offset == null) ? IntPtr.Zero : ((global::Java.Lang.Object) offset).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.tracking.ui.overlay']/class[@name='BarcodeTrackingAdvancedOverlay']/method[@name='setViewForTrackedBarcode' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.barcode.tracking.data.TrackedBarcode'] and parameter[2][@type='android.view.View']]"
		[Register ("setViewForTrackedBarcode", "(Lcom/evsanix/datacapture/barcode/tracking/data/TrackedBarcode;Landroid/view/View;)V", "")]
		public unsafe void SetViewForTrackedBarcode (global::Evsanix.DataCapture.Barcode.Tracking.Data.TrackedBarcode trackedBarcode, global::Android.Views.View view)
		{
			// Attaches an Android view to a tracked barcode. The view's handle is passed as is, so
			// the view must be a Java-backed Android view object.
			const string __id = "setViewForTrackedBarcode.(Lcom/evsanix/datacapture/barcode/tracking/data/TrackedBarcode;Landroid/view/View;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((trackedBarcode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) trackedBarcode).Handle);
				__args [1] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.tracking.ui.overlay']/class[@name='BarcodeTrackingAdvancedOverlay']/method[@name='updateFromJson' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("updateFromJson", "(Ljava/lang/String;)V", "")]
		internal unsafe void UpdateFromJsonInternal (string jsonData)
		{
			// Instance counterpart of FromJsonInternal: the same string handling, but applied to
			// this overlay, with no result.
			const string __id = "updateFromJson.(Ljava/lang/String;)V";
			// The local string reference is created before the argument array is filled and
			// released in finally, even if the call fails.
			IntPtr native_jsonData = JNIEnv.NewString (jsonData);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_jsonData);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_jsonData);
			}
		}

		/// <summary>
		/// Wraps the Java companion object nested in the overlay class. Its factory methods repeat
		/// the outer static ones, but they run as instance calls on the companion object.
		/// </summary>
		[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/tracking/ui/overlay/BarcodeTrackingAdvancedOverlay$Companion", DoNotGenerateAcw=true)]
		internal sealed class Companion : global::Java.Lang.Object {
			/// <summary>
			/// A separate table for the companion's Java class. The companion's calls resolve
			/// against it, not against the outer overlay's table.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/tracking/ui/overlay/BarcodeTrackingAdvancedOverlay$Companion", typeof (BarcodeTrackingAdvancedOverlay.Companion));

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
			/// Wraps an existing Java companion reference. This type has no public constructor, so
			/// a wrapper is obtained only from an existing Java object.
			/// </summary>
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.tracking.ui.overlay']/class[@name='BarcodeTrackingAdvancedOverlay.Companion']/method[@name='fromJson' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.barcode.tracking.capture.BarcodeTracking'] and parameter[2][@type='java.lang.String']]"
			[Register ("fromJson", "(Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTracking;Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/tracking/ui/overlay/BarcodeTrackingAdvancedOverlay;", "")]
			public unsafe global::Evsanix.DataCapture.Barcode.Tracking.UI.Overlay.BarcodeTrackingAdvancedOverlay FromJson (global::Evsanix.DataCapture.Barcode.Tracking.Capture.BarcodeTracking mode, string jsonData)
			{
				// The same signature as the outer fromJson, but it is called on the companion
				// instance and does no ArgumentException translation.
				const string __id = "fromJson.(Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTracking;Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/tracking/ui/overlay/BarcodeTrackingAdvancedOverlay;";
				IntPtr native_jsonData = JNIEnv.NewString (jsonData);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
					__args [1] = new JniArgumentValue (native_jsonData);
					// An instance call with this as the receiver, unlike the outer
					// FromJsonInternal, which uses StaticMethods without a receiver.
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Tracking.UI.Overlay.BarcodeTrackingAdvancedOverlay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_jsonData);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.tracking.ui.overlay']/class[@name='BarcodeTrackingAdvancedOverlay.Companion']/method[@name='newInstance' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.barcode.tracking.capture.BarcodeTracking'] and parameter[2][@type='com.evsanix.datacapture.core.ui.DataCaptureView']]"
			[Register ("newInstance", "(Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTracking;Lcom/evsanix/datacapture/core/ui/DataCaptureView;)Lcom/evsanix/datacapture/barcode/tracking/ui/overlay/BarcodeTrackingAdvancedOverlay;", "")]
			public unsafe global::Evsanix.DataCapture.Barcode.Tracking.UI.Overlay.BarcodeTrackingAdvancedOverlay NewInstance (global::Evsanix.DataCapture.Barcode.Tracking.Capture.BarcodeTracking mode, global::Evsanix.DataCapture.Core.UI.DataCaptureView view)
			{
				// The instance form of newInstance, taking the same mode and view, each passed as
				// a handle or as null.
				const string __id = "newInstance.(Lcom/evsanix/datacapture/barcode/tracking/capture/BarcodeTracking;Lcom/evsanix/datacapture/core/ui/DataCaptureView;)Lcom/evsanix/datacapture/barcode/tracking/ui/overlay/BarcodeTrackingAdvancedOverlay;";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
					__args [1] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Tracking.UI.Overlay.BarcodeTrackingAdvancedOverlay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

		}

		/// <summary>
		/// Wraps a Java helper that is bound to one overlay instance. It manages augmented views
		/// and converts frame geometry into view geometry for tracked barcodes.
		/// </summary>
		[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/tracking/ui/overlay/BarcodeTrackingAdvancedOverlay$TrackedBarcodeAugmenterHost", DoNotGenerateAcw=true)]
		internal sealed class TrackedBarcodeAugmenterHost : global::Java.Lang.Object {

			/// <summary>
			/// The table for the host's own Java class. All host calls, including its constructor,
			/// resolve through it.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/tracking/ui/overlay/BarcodeTrackingAdvancedOverlay$TrackedBarcodeAugmenterHost", typeof (BarcodeTrackingAdvancedOverlay.TrackedBarcodeAugmenterHost));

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
			/// Wraps an existing Java host, for example one handed back by Java, without creating a
			/// new Java object.
			/// </summary>
			internal TrackedBarcodeAugmenterHost (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.barcode.tracking.ui.overlay']/class[@name='BarcodeTrackingAdvancedOverlay.TrackedBarcodeAugmenterHost']/constructor[@name='BarcodeTrackingAdvancedOverlay.TrackedBarcodeAugmenterHost' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.barcode.tracking.ui.overlay.BarcodeTrackingAdvancedOverlay']]"
			[Register (".ctor", "(Lcom/evsanix/datacapture/barcode/tracking/ui/overlay/BarcodeTrackingAdvancedOverlay;)V", "")]
			public unsafe TrackedBarcodeAugmenterHost (global::Evsanix.DataCapture.Barcode.Tracking.UI.Overlay.BarcodeTrackingAdvancedOverlay outer_barcodeTrackingAdvancedOverlay) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The empty-argument id "(...)V" names a Java constructor, so the signature alone
				// selects the one that takes the outer overlay.
				const string __id = "(Lcom/evsanix/datacapture/barcode/tracking/ui/overlay/BarcodeTrackingAdvancedOverlay;)V";
				// Handle is already non-zero when a Java object is attached to this wrapper. In
				// that case no second Java object is created.
				if (Handle != IntPtr.Zero)
					return;

				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((outer_barcodeTrackingAdvancedOverlay == null) ? IntPtr.Zero : ((global::Java.Lang.Object) outer_barcodeTrackingAdvancedOverlay).Handle);
					// StartCreateInstance allocates the Java object for the runtime type of this
					// wrapper.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					  // The handle is bound before FinishCreateInstance runs the Java constructor,
					  // so the wrapper is already tied to its Java object while that constructor
					  // runs.
					  SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// Completes construction, passing the outer overlay as the constructor
					// argument. A null overlay reaches Java as null.
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.tracking.ui.overlay']/class[@name='BarcodeTrackingAdvancedOverlay.TrackedBarcodeAugmenterHost']/method[@name='addAugmentedView' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
			[Register ("addAugmentedView", "(Landroid/view/View;)V", "")]
			public unsafe void AddAugmentedView (global::Android.Views.View view)
			{
				// Adds a view to the host. The view's handle is passed, or a zero handle if the
				// view is null.
				const string __id = "addAugmentedView.(Landroid/view/View;)V";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.tracking.ui.overlay']/class[@name='BarcodeTrackingAdvancedOverlay.TrackedBarcodeAugmenterHost']/method[@name='anchorForTrackedBarcode' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.barcode.tracking.data.TrackedBarcode']]"
			[Register ("anchorForTrackedBarcode", "(Lcom/evsanix/datacapture/barcode/tracking/data/TrackedBarcode;)Lcom/evsanix/datacapture/core/common/geometry/Anchor;", "")]
			public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Anchor AnchorForTrackedBarcode (global::Evsanix.DataCapture.Barcode.Tracking.Data.TrackedBarcode trackedBarcode)
			{
				// Reads the anchor the host holds for a tracked barcode and wraps the returned
				// object as a managed Anchor, or null.
				const string __id = "anchorForTrackedBarcode.(Lcom/evsanix/datacapture/barcode/tracking/data/TrackedBarcode;)Lcom/evsanix/datacapture/core/common/geometry/Anchor;";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((trackedBarcode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) trackedBarcode).Handle);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Anchor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.tracking.ui.overlay']/class[@name='BarcodeTrackingAdvancedOverlay.TrackedBarcodeAugmenterHost']/method[@name='mapFramePointToView' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Point']]"
			[Register ("mapFramePointToView", "(Lcom/evsanix/datacapture/core/common/geometry/Point;)Lcom/evsanix/datacapture/core/common/geometry/Point;", "")]
			public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Point MapFramePointToView (global::Evsanix.DataCapture.Core.Common.Geometry.Point point)
			{
				// Converts a point from camera-frame coordinates into view coordinates. The input
				// point is passed by handle and a new wrapper is returned for the result.
				const string __id = "mapFramePointToView.(Lcom/evsanix/datacapture/core/common/geometry/Point;)Lcom/evsanix/datacapture/core/common/geometry/Point;";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((point == null) ? IntPtr.Zero : ((global::Java.Lang.Object) point).Handle);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Point> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.tracking.ui.overlay']/class[@name='BarcodeTrackingAdvancedOverlay.TrackedBarcodeAugmenterHost']/method[@name='mapFrameQuadrilateralToView' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Quadrilateral']]"
			[Register ("mapFrameQuadrilateralToView", "(Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;)Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;", "")]
			public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Quadrilateral MapFrameQuadrilateralToView (global::Evsanix.DataCapture.Core.Common.Geometry.Quadrilateral quadrilateral)
			{
				// The quadrilateral form of MapFramePointToView, handling all four corners of a
				// barcode's location in a single Java call.
				const string __id = "mapFrameQuadrilateralToView.(Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;)Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((quadrilateral == null) ? IntPtr.Zero : ((global::Java.Lang.Object) quadrilateral).Handle);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Quadrilateral> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.tracking.ui.overlay']/class[@name='BarcodeTrackingAdvancedOverlay.TrackedBarcodeAugmenterHost']/method[@name='offsetForTrackedBarcode' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.barcode.tracking.data.TrackedBarcode'] and parameter[2][@type='android.view.View']]"
			[Register ("offsetForTrackedBarcode", "(Lcom/evsanix/datacapture/barcode/tracking/data/TrackedBarcode;Landroid/view/View;)Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;", "")]
			public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit OffsetForTrackedBarcode (global::Evsanix.DataCapture.Barcode.Tracking.Data.TrackedBarcode trackedBarcode, global::Android.Views.View view)
			{
				// Returns the offset for a tracked barcode. It takes the view as a second
				// argument, so the result may depend on that view.
				const string __id = "offsetForTrackedBarcode.(Lcom/evsanix/datacapture/barcode/tracking/data/TrackedBarcode;Landroid/view/View;)Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((trackedBarcode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) trackedBarcode).Handle);
					__args [1] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.tracking.ui.overlay']/class[@name='BarcodeTrackingAdvancedOverlay.TrackedBarcodeAugmenterHost']/method[@name='removeAugmentedView' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
			[Register ("removeAugmentedView", "(Landroid/view/View;)V", "")]
			public unsafe void RemoveAugmentedView (global::Android.Views.View view)
			{
				// The reverse of AddAugmentedView, with the same handle passing.
				const string __id = "removeAugmentedView.(Landroid/view/View;)V";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.tracking.ui.overlay']/class[@name='BarcodeTrackingAdvancedOverlay.TrackedBarcodeAugmenterHost']/method[@name='viewForTrackedBarcode' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.barcode.tracking.data.TrackedBarcode']]"
			[Register ("viewForTrackedBarcode", "(Lcom/evsanix/datacapture/barcode/tracking/data/TrackedBarcode;)Landroid/view/View;", "")]
			public unsafe global::Android.Views.View ViewForTrackedBarcode (global::Evsanix.DataCapture.Barcode.Tracking.Data.TrackedBarcode trackedBarcode)
			{
				// Returns the Android view linked to a tracked barcode, wrapped through GetObject,
				// or null when Java returns none.
				const string __id = "viewForTrackedBarcode.(Lcom/evsanix/datacapture/barcode/tracking/data/TrackedBarcode;)Landroid/view/View;";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((trackedBarcode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) trackedBarcode).Handle);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Android.Views.View> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

		}

	}
}
