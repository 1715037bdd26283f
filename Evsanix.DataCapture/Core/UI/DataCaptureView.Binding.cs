/*
 * Puts a Java capture view in front of .NET code. Its properties, methods and lifecycle overrides
 * pack their arguments into JNI values and call the Java class through one shared peer-member
 * table, then wrap any returned Java object as a managed peer. A null managed argument is sent as
 * a zero handle, which Java gets as null. Listener calls run both ways: the invoker lets managed
 * code call a Java listener object, and the implementor is a managed listener with its own Java
 * peer that raises each size change as an event. The nested companion wrapper offers the same
 * factory as the static Create, but calls it on a companion instance.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.ui']/class[@name='DataCaptureView']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/DataCaptureView", DoNotGenerateAcw=true)]
	public sealed partial class DataCaptureView : global::Android.Widget.RelativeLayout {

		/// <summary>
		/// Peer-member table that binds the Java class name to this managed type. Each getter,
		/// setter and method below finds its JNI method here by the "name.signature" id string, so
		/// each id must match the Java signature exactly or the method cannot be found.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/DataCaptureView", typeof (DataCaptureView));

		/// <summary>
		/// JNI handle of the Java class. It is read from the peer-member table each time, not
		/// stored, so it is the same handle the member lookups use.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Gives the shared table to the base peer so inherited members resolve against this Java
		/// class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Class handle and managed type that the binding runtime is told this wrapper stands for.
		/// Both come from the same table, so they stay in step.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java instance that already exists; transfer says whether the wrapper takes over
		/// the reference it is given. The runtime uses this when it builds a managed view for a
		/// Java object, such as the one Create returns.
		/// </summary>
		internal DataCaptureView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Capture context of the view. Reads and writes go straight to the Java getter and setter,
		/// and nothing is cached on the managed side. Each read finds or builds a wrapper for
		/// whatever Java holds at that moment.
		/// </summary>
		public unsafe global::Evsanix.DataCapture.Core.Capture.DataCaptureContext DataCaptureContext {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui']/class[@name='DataCaptureView']/method[@name='getDataCaptureContext' and count(parameter)=0]"
			[Register ("getDataCaptureContext", "()Lcom/evsanix/datacapture/core/capture/DataCaptureContext;", "")]
			get {
				const string __id = "getDataCaptureContext.()Lcom/evsanix/datacapture/core/capture/DataCaptureContext;";
				// Non-virtual call, so the Java class's own getter runs. Passing null means the
				// call has no arguments.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// The call returns a local JNI reference. TransferLocalRef lets the wrapper take
				// it over, so it is released along with the wrapper. A Java null comes back as a
				// zero handle and gives null here.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Capture.DataCaptureContext> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setDataCaptureContext", "(Lcom/evsanix/datacapture/core/capture/DataCaptureContext;)V", "")]
			set {
				const string __id = "setDataCaptureContext.(Lcom/evsanix/datacapture/core/capture/DataCaptureContext;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null value becomes a zero handle, which Java receives as null. Otherwise the
				// handle of the value's Java peer is passed, so nothing is copied on the managed
				// side.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Uses the same round trip as DataCaptureContext: the getter wraps the Java result as a
		/// local reference it takes over, and the setter passes the peer handle, or a zero handle
		/// for null.
		/// </summary>
		public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Anchor LogoAnchor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui']/class[@name='DataCaptureView']/method[@name='getLogoAnchor' and count(parameter)=0]"
			[Register ("getLogoAnchor", "()Lcom/evsanix/datacapture/core/common/geometry/Anchor;", "")]
			get {
				const string __id = "getLogoAnchor.()Lcom/evsanix/datacapture/core/common/geometry/Anchor;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Anchor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setLogoAnchor", "(Lcom/evsanix/datacapture/core/common/geometry/Anchor;)V", "")]
			set {
				const string __id = "setLogoAnchor.(Lcom/evsanix/datacapture/core/common/geometry/Anchor;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Offset value of type PointWithUnit that is only forwarded to Java. No unit conversion or
		/// range check happens here.
		/// </summary>
		public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit LogoOffset {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui']/class[@name='DataCaptureView']/method[@name='getLogoOffset' and count(parameter)=0]"
			[Register ("getLogoOffset", "()Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;", "")]
			get {
				const string __id = "getLogoOffset.()Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setLogoOffset", "(Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V", "")]
			set {
				const string __id = "setLogoOffset.(Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// PointWithUnit exposes Handle directly, so this setter needs no cast, unlike the
				// context and anchor setters.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Same getter and setter pattern as LogoOffset, with the same PointWithUnit wrapper type;
		/// a null value is forwarded as Java null.
		/// </summary>
		public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit PointOfInterest {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui']/class[@name='DataCaptureView']/method[@name='getPointOfInterest' and count(parameter)=0]"
			[Register ("getPointOfInterest", "()Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;", "")]
			get {
				const string __id = "getPointOfInterest.()Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setPointOfInterest", "(Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V", "")]
			set {
				const string __id = "setPointOfInterest.(Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Margins are passed through as a MarginsWithUnit peer. Any checks on their values are
		/// left entirely to the Java setter.
		/// </summary>
		public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.MarginsWithUnit ScanAreaMargins {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui']/class[@name='DataCaptureView']/method[@name='getScanAreaMargins' and count(parameter)=0]"
			[Register ("getScanAreaMargins", "()Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;", "")]
			get {
				const string __id = "getScanAreaMargins.()Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.MarginsWithUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setScanAreaMargins", "(Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;)V", "")]
			set {
				const string __id = "setScanAreaMargins.(Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui']/class[@name='DataCaptureView']/method[@name='addControl' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.control.Control']]"
		[Register ("addControl", "(Lcom/evsanix/datacapture/core/ui/control/Control;)V", "")]
		public unsafe void AddControl (global::Evsanix.DataCapture.Core.UI.Control.IControl control)
		{
			const string __id = "addControl.(Lcom/evsanix/datacapture/core/ui/control/Control;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Interface-typed arguments are cast to Java.Lang.Object to reach the handle. An
			// implementation that is not also a Java peer makes this cast throw
			// InvalidCastException before the JNI call.
			__args [0] = new JniArgumentValue (control == null ? IntPtr.Zero : ((global::Java.Lang.Object) control).Handle);
			// Nothing here checks for a control being added twice or removed when absent; both
			// cases are left to the Java method.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui']/class[@name='DataCaptureView']/method[@name='addListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.DataCaptureViewListener']]"
		[Register ("addListener", "(Lcom/evsanix/datacapture/core/ui/DataCaptureViewListener;)V", "")]
		public unsafe void AddListener (global::Evsanix.DataCapture.Core.UI.IDataCaptureViewListener listener)
		{
			const string __id = "addListener.(Lcom/evsanix/datacapture/core/ui/DataCaptureViewListener;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Only listeners that are Java peers can be passed;
			// IDataCaptureViewListenerImplementor further down is one such peer.
			__args [0] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui']/class[@name='DataCaptureView']/method[@name='addOverlay' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.overlay.DataCaptureOverlay']]"
		[Register ("addOverlay", "(Lcom/evsanix/datacapture/core/ui/overlay/DataCaptureOverlay;)V", "")]
		public unsafe void AddOverlay (global::Evsanix.DataCapture.Core.UI.Overlay.IDataCaptureOverlay overlay)
		{
			const string __id = "addOverlay.(Lcom/evsanix/datacapture/core/ui/overlay/DataCaptureOverlay;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Overlays follow the same rule: the object must be a Java peer, and null is sent as
			// Java null.
			__args [0] = new JniArgumentValue (overlay == null ? IntPtr.Zero : ((global::Java.Lang.Object) overlay).Handle);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui']/class[@name='DataCaptureView']/method[@name='mapFramePointToView' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Point']]"
		[Register ("mapFramePointToView", "(Lcom/evsanix/datacapture/core/common/geometry/Point;)Lcom/evsanix/datacapture/core/common/geometry/Point;", "")]
		public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Point MapFramePointToView (global::Evsanix.DataCapture.Core.Common.Geometry.Point point)
		{
			// The mapping from frame to view coordinates happens entirely inside the Java method.
			// This wrapper only passes the point in and wraps the point that comes back.
			const string __id = "mapFramePointToView.(Lcom/evsanix/datacapture/core/common/geometry/Point;)Lcom/evsanix/datacapture/core/common/geometry/Point;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (point == null ? IntPtr.Zero : point.Handle);
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			// The result is a wrapper around the Java point returned by the call. A null result
			// from Java gives null.
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Point> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui']/class[@name='DataCaptureView']/method[@name='mapFrameQuadrilateralToView' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Quadrilateral']]"
		[Register ("mapFrameQuadrilateralToView", "(Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;)Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;", "")]
		public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Quadrilateral MapFrameQuadrilateralToView (global::Evsanix.DataCapture.Core.Common.Geometry.Quadrilateral quadrilateral)
		{
			const string __id = "mapFrameQuadrilateralToView.(Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;)Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Same handling as MapFramePointToView, for a quadrilateral: a null argument is
			// forwarded as Java null, and the returned quadrilateral is wrapped or returned as
			// null.
			__args [0] = new JniArgumentValue (quadrilateral == null ? IntPtr.Zero : quadrilateral.Handle);
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Quadrilateral> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui']/class[@name='DataCaptureView']/method[@name='newInstance' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.evsanix.datacapture.core.capture.DataCaptureContext']]"
		[Register ("newInstance", "(Landroid/content/Context;Lcom/evsanix/datacapture/core/capture/DataCaptureContext;)Lcom/evsanix/datacapture/core/ui/DataCaptureView;", "")]
		public static unsafe global::Evsanix.DataCapture.Core.UI.DataCaptureView Create (global::Android.Content.Context context, global::Evsanix.DataCapture.Core.Capture.DataCaptureContext dataCaptureContext)
		{
			// Factory that builds the Java view through the Java static newInstance from an
			// Android context and a capture context, then wraps the result. This class has no
			// public constructor.
			const string __id = "newInstance.(Landroid/content/Context;Lcom/evsanix/datacapture/core/capture/DataCaptureContext;)Lcom/evsanix/datacapture/core/ui/DataCaptureView;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// The Android context is cast through Java.Lang.Object, while the capture context
			// exposes Handle directly. Either argument may be null and is then passed as Java
			// null.
			__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new JniArgumentValue (dataCaptureContext == null ? IntPtr.Zero : dataCaptureContext.Handle);
			// Static call: no instance is passed, only the two arguments in the order of the Java
			// signature.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.DataCaptureView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui']/class[@name='DataCaptureView']/method[@name='onAttachedToWindow' and count(parameter)=0]"
		[Register ("onAttachedToWindow", "()V", "")]
		protected override unsafe void OnAttachedToWindow ()
		{
			// The lifecycle overrides call the Java class's own implementation non-virtually, so
			// the Java view's handling runs when Android calls them through the managed peer. The
			// managed base implementation is not called.
			const string __id = "onAttachedToWindow.()V";
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui']/class[@name='DataCaptureView']/method[@name='onDetachedFromWindow' and count(parameter)=0]"
		[Register ("onDetachedFromWindow", "()V", "")]
		protected override unsafe void OnDetachedFromWindow ()
		{
			const string __id = "onDetachedFromWindow.()V";
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui']/class[@name='DataCaptureView']/method[@name='onSizeChanged' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[Register ("onSizeChanged", "(IIII)V", "")]
		protected override unsafe void OnSizeChanged (int w, int h, int oldw, int oldh)
		{
			// The four sizes go in the Java signature's order, new before old. A change from
			// 1080x1920 to 1920x1080 sends 1920, 1080, 1080, 1920.
			const string __id = "onSizeChanged.(IIII)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (w);
			__args [1] = new JniArgumentValue (h);
			__args [2] = new JniArgumentValue (oldw);
			__args [3] = new JniArgumentValue (oldh);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui']/class[@name='DataCaptureView']/method[@name='removeControl' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.control.Control']]"
		[Register ("removeControl", "(Lcom/evsanix/datacapture/core/ui/control/Control;)V", "")]
		public unsafe void RemoveControl (global::Evsanix.DataCapture.Core.UI.Control.IControl control)
		{
			const string __id = "removeControl.(Lcom/evsanix/datacapture/core/ui/control/Control;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Same cast and null rule as AddControl. Removing a control that was never added is
			// left to Java.
			__args [0] = new JniArgumentValue (control == null ? IntPtr.Zero : ((global::Java.Lang.Object) control).Handle);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui']/class[@name='DataCaptureView']/method[@name='removeListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.DataCaptureViewListener']]"
		[Register ("removeListener", "(Lcom/evsanix/datacapture/core/ui/DataCaptureViewListener;)V", "")]
		public unsafe void RemoveListener (global::Evsanix.DataCapture.Core.UI.IDataCaptureViewListener listener)
		{
			const string __id = "removeListener.(Lcom/evsanix/datacapture/core/ui/DataCaptureViewListener;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui']/class[@name='DataCaptureView']/method[@name='removeOverlay' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.overlay.DataCaptureOverlay']]"
		[Register ("removeOverlay", "(Lcom/evsanix/datacapture/core/ui/overlay/DataCaptureOverlay;)V", "")]
		public unsafe void RemoveOverlay (global::Evsanix.DataCapture.Core.UI.Overlay.IDataCaptureOverlay overlay)
		{
			const string __id = "removeOverlay.(Lcom/evsanix/datacapture/core/ui/overlay/DataCaptureOverlay;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (overlay == null ? IntPtr.Zero : ((global::Java.Lang.Object) overlay).Handle);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui']/class[@name='DataCaptureView']/method[@name='setProperty' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object']]"
		[Register ("setProperty", "(Ljava/lang/String;Ljava/lang/Object;)V", "")]
		internal unsafe void SetPropertyInternal (string name, global::Java.Lang.Object value)
		{
			const string __id = "setProperty.(Ljava/lang/String;Ljava/lang/Object;)V";
			// The managed name is copied into a new Java string, and its local reference must be
			// freed by hand.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Freed in finally so the local reference is released even if the Java call
				// throws. The string is not needed once the call returns.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		/// <summary>
		/// Creates a managed listener peer whose events give this view as sender. Each call makes a
		/// new implementor with its own Java object.
		/// </summary>
		IDataCaptureViewListenerImplementor __CreateIDataCaptureViewListenerImplementor ()
		{
			return new IDataCaptureViewListenerImplementor (this);
		}

		/// <summary>
		/// Wrapper for the Java companion class nested in the view. It has its own peer-member
		/// table because its methods belong to the companion class, not to the view.
		/// </summary>
		[Register ("com/evsanix/datacapture/core/ui/DataCaptureView$Companion", DoNotGenerateAcw=true)]
		internal sealed class Companion : global::Java.Lang.Object {

			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/DataCaptureView$Companion", typeof (Companion));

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

			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui']/class[@name='DataCaptureView.Companion']/method[@name='newInstance' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.evsanix.datacapture.core.capture.DataCaptureContext']]"
			[Register ("newInstance", "(Landroid/content/Context;Lcom/evsanix/datacapture/core/capture/DataCaptureContext;)Lcom/evsanix/datacapture/core/ui/DataCaptureView;", "")]
			public unsafe global::Evsanix.DataCapture.Core.UI.DataCaptureView NewInstance (global::Android.Content.Context context, global::Evsanix.DataCapture.Core.Capture.DataCaptureContext dataCaptureContext)
			{
				const string __id = "newInstance.(Landroid/content/Context;Lcom/evsanix/datacapture/core/capture/DataCaptureContext;)Lcom/evsanix/datacapture/core/ui/DataCaptureView;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (dataCaptureContext == null ? IntPtr.Zero : dataCaptureContext.Handle);
				// Unlike Create, this is an instance call on the companion object, made
				// non-virtually. It takes the same arguments and wraps the returned view the same
				// way.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.DataCaptureView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.ui']/interface[@name='DataCaptureViewListener']"
	[Register ("com/evsanix/datacapture/core/ui/DataCaptureViewListener", DoNotGenerateAcw = true)]
	internal class IDataCaptureViewListenerInvoker : global::Java.Lang.Object, IDataCaptureViewListener {

		/// <summary>
		/// Invoker that lets managed code call a Java object implementing the listener interface as
		/// an IDataCaptureViewListener.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/DataCaptureViewListener", typeof (IDataCaptureViewListenerInvoker));

		/// <summary>
		/// Handle of the listener interface itself, used only by Validate. The class_ref field
		/// below is the concrete class of the wrapped object.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the wrapped object's concrete class, not the interface.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's runtime class. It is created in the
		/// constructor, released in Dispose, and used for method-ID lookups.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the existing managed peer for the handle or builds a new one; transfer decides
		/// whether the reference passed in is taken over.
		/// </summary>
		public static IDataCaptureViewListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IDataCaptureViewListener> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor, so a handle whose object does not implement the
		/// listener interface is rejected with InvalidCastException naming its actual Java class,
		/// before any wrapper holds it.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.evsanix.datacapture.core.ui.DataCaptureViewListener"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference and then zeroes it, so a second Dispose skips the
		/// delete. After that the base releases the object reference.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IDataCaptureViewListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference. It is promoted to a global one so it
			// outlives the current JNI frame, and the local one is then dropped.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Delegate for the callback from Java to managed onSizeChanged, shared by all instances
		/// and kept in a static field so it stays reachable.
		/// </summary>
		static Delegate cb_onSizeChanged_III;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate on the first request and returns the same one afterwards.
		/// JNINativeWrapper.CreateDelegate wraps the static callback below.
		/// </summary>
		static Delegate GetOnSizeChanged_IIIHandler ()
		{
			if (cb_onSizeChanged_III == null)
				cb_onSizeChanged_III = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int, int>) n_OnSizeChanged_III);
			return cb_onSizeChanged_III;
		}

		/// <summary>
		/// Native entry point: the JNI environment and the Java this handle come first, followed by
		/// the three ints.
		/// </summary>
		static void n_OnSizeChanged_III (IntPtr jnienv, IntPtr native__this, int width, int height, int screenOrientation)
		{
			// DoNotTransfer because the caller owns the this reference. The managed peer is looked
			// up or created, and the call is forwarded to its OnSizeChanged.
			global::Evsanix.DataCapture.Core.UI.IDataCaptureViewListener __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.IDataCaptureViewListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnSizeChanged (width, height, screenOrientation);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for onSizeChanged with signature (III)V. It is looked up on the first call and
		/// cached per invoker instance.
		/// </summary>
		IntPtr id_onSizeChanged_III;
		public unsafe void OnSizeChanged (int width, int height, int screenOrientation)
		{
			// Zero means the ID is not resolved yet. After the first lookup on the concrete class,
			// the same ID is reused.
			if (id_onSizeChanged_III == IntPtr.Zero)
				id_onSizeChanged_III = JNIEnv.GetMethodID (class_ref, "onSizeChanged", "(III)V");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (width);
			__args [1] = new JValue (height);
			__args [2] = new JValue (screenOrientation);
			// CallVoidMethod dispatches virtually, so the wrapped Java object's own implementation
			// runs.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onSizeChanged_III, __args);
		}

	}

	/// <summary>
	/// Managed listener with its own Java peer, registered under this Java class name. Java calls
	/// to onSizeChanged reach OnSizeChanged below and are raised on Handler.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/evsanix/datacapture/core/ui/DataCaptureViewListenerImplementor")]
	internal sealed class IDataCaptureViewListenerImplementor : global::Java.Lang.Object, IDataCaptureViewListener {

		/// <summary>
		/// Object reported as the sender of every event. It is set once in the constructor.
		/// </summary>
		object sender;

		/// <summary>
		/// The Java peer is built with its no-argument "()V" constructor: StartCreateInstance runs
		/// before the base constructor and FinishCreateInstance runs after it.
		/// </summary>
		public IDataCaptureViewListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/evsanix/datacapture/core/ui/DataCaptureViewListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		/// <summary>
		/// A public delegate field, not an event. Subscribers combine delegates into it directly,
		/// and null means no subscriber.
		/// </summary>
		public System.EventHandler<DataCaptureViewEventArgs>  Handler;

		public void OnSizeChanged (int width, int height, int screenOrientation)
		{
			// Copied to a local before the null check, so a change to Handler between the check
			// and the call cannot lead to invoking null. With no handler the call does nothing.
			var __h = Handler;
			if (__h != null)
				__h (this.sender, new DataCaptureViewEventArgs (width, height, screenOrientation));
		}

		/// <summary>
		/// True when no handler is attached. The value argument must not be null, because its field
		/// is read directly.
		/// </summary>
		internal static bool __IsEmpty (IDataCaptureViewListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
