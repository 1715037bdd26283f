/*
 * Forwards every member of the NativeDataCaptureView binding to a Java object that implements it.
 * It is used when a Java view object is handed to managed code. Each accessor and method builds a
 * constant id from the Java method name and its JNI signature. It packs the arguments into a
 * stack-allocated JniArgumentValue array and calls through the static _members table. Object
 * results are wrapped with GetObject, which takes over the returned local reference. No managed
 * state is kept besides _members, so each getter asks Java again and each setter takes effect only
 * on the Java side.
 */
using System;

using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI {

	/// <java-name>
	/// com/evsanix/datacapture/core/internal/module/ui/NativeDataCaptureView
	/// </java-name>
	[Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeDataCaptureView", DoNotGenerateAcw=true)]
	internal class NativeDataCaptureViewInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeDataCaptureView {

		/// <summary>
		/// The runtime calls this with the handle of an existing Java view. The transfer value says
		/// whether this wrapper takes over that reference.
		/// </summary>
		public NativeDataCaptureViewInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Member table bound to the Java class name. Every id string in this class is resolved
		/// against that class, so a name or signature that does not match makes the lookup fail at
		/// call time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeDataCaptureView", typeof (NativeDataCaptureViewInvoker));

		/// <summary>
		/// Returns the invoker's own table, so calls on this object resolve through the Java view
		/// class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the invoker as the managed type behind this binding.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Context accessor. Both the getter and the setter make a JNI call on every use.
		/// </summary>
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContext DataCaptureContext {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='getDataCaptureContext' and count(parameter)=0]"
			[Register ("getDataCaptureContext", "()Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;", "GetGetDataCaptureContextHandler")]
			get {
				const string __id = "getDataCaptureContext.()Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;";
				// The call takes no arguments, so null is passed instead of an argument array. The
				// result is a JniObjectReference holding a local reference to the Java return
				// value.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// TransferLocalRef lets the wrapper take over that local reference instead of
				// leaving it in the JNI frame. A null Java result comes back as null.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContext> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='setDataCaptureContext' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.capture.NativeDataCaptureContext']]"
			[Register ("setDataCaptureContext", "(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;)V", "GetSetDataCaptureContext_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_Handler")]
			set {
				const string __id = "setDataCaptureContext.(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null value is sent as IntPtr.Zero, which Java sees as null. Any other value
				// supplies its Handle through the cast to Java.Lang.Object.
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Anchor of the logo on the Java view. Only the handle crosses JNI, so the setter hands
		/// Java the same Java object that the managed wrapper holds.
		/// </summary>
		public override unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Anchor LogoAnchor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='getLogoAnchor' and count(parameter)=0]"
			[Register ("getLogoAnchor", "()Lcom/evsanix/datacapture/core/common/geometry/Anchor;", "GetGetLogoAnchorHandler")]
			get {
				const string __id = "getLogoAnchor.()Lcom/evsanix/datacapture/core/common/geometry/Anchor;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Anchor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='setLogoAnchor' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Anchor']]"
			[Register ("setLogoAnchor", "(Lcom/evsanix/datacapture/core/common/geometry/Anchor;)V", "GetSetLogoAnchor_Lcom_evsanix_datacapture_core_common_geometry_Anchor_Handler")]
			set {
				const string __id = "setLogoAnchor.(Lcom/evsanix/datacapture/core/common/geometry/Anchor;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Unlike the object-valued properties, this flag crosses JNI as a primitive ("Z" in the
		/// signature). There is no handle, no null case and no reference to release.
		/// </summary>
		public override unsafe bool LogoHidden {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='isLogoHidden' and count(parameter)=0]"
			[Register ("isLogoHidden", "()Z", "GetIsLogoHiddenHandler")]
			get {
				const string __id = "isLogoHidden.()Z";
				// The boolean result is returned directly, with no wrapping.
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
				return __rm;
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='setLogoHidden' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setLogoHidden", "(Z)V", "GetSetLogoHidden_ZHandler")]
			set {
				const string __id = "setLogoHidden.(Z)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The bool goes into JniArgumentValue by value.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Logo offset as a PointWithUnit. The getter and setter signatures use the same Java type,
		/// so a value read here can be written back unchanged.
		/// </summary>
		public override unsafe global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit LogoOffset {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='getLogoOffset' and count(parameter)=0]"
			[Register ("getLogoOffset", "()Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;", "GetGetLogoOffsetHandler")]
			get {
				const string __id = "getLogoOffset.()Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='setLogoOffset' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.PointWithUnit']]"
			[Register ("setLogoOffset", "(Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V", "GetSetLogoOffset_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_Handler")]
			set {
				const string __id = "setLogoOffset.(Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Same round trip as LogoOffset, but through getPointOfInterest and setPointOfInterest.
		/// Null passes through as a Java null and is left to Java to handle.
		/// </summary>
		public override unsafe global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit PointOfInterest {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='getPointOfInterest' and count(parameter)=0]"
			[Register ("getPointOfInterest", "()Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;", "GetGetPointOfInterestHandler")]
			get {
				const string __id = "getPointOfInterest.()Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='setPointOfInterest' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.PointWithUnit']]"
			[Register ("setPointOfInterest", "(Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V", "GetSetPointOfInterest_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_Handler")]
			set {
				const string __id = "setPointOfInterest.(Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Scan-area margins object, passed by handle through the Java getScanAreaMargins and
		/// setScanAreaMargins pair.
		/// </summary>
		public override unsafe global::Evsanix.DataCapture.Core.Common.Geometry.MarginsWithUnit ScanAreaMargins {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='getScanAreaMargins' and count(parameter)=0]"
			[Register ("getScanAreaMargins", "()Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;", "GetGetScanAreaMarginsHandler")]
			get {
				const string __id = "getScanAreaMargins.()Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.MarginsWithUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='setScanAreaMargins' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.MarginsWithUnit']]"
			[Register ("setScanAreaMargins", "(Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;)V", "GetSetScanAreaMargins_Lcom_evsanix_datacapture_core_common_geometry_MarginsWithUnit_Handler")]
			set {
				const string __id = "setScanAreaMargins.(Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Read-only, because only getVideoPreview is bound for this property.
		/// </summary>
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview VideoPreview {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='getVideoPreview' and count(parameter)=0]"
			[Register ("getVideoPreview", "()Lcom/evsanix/datacapture/core/internal/module/ui/video/NativeVideoPreview;", "GetGetVideoPreviewHandler")]
			get {
				const string __id = "getVideoPreview.()Lcom/evsanix/datacapture/core/internal/module/ui/video/NativeVideoPreview;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The preview object Java returns is wrapped with ownership of its local
				// reference, and null stays null.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='addOverlay' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.ui.overlay.NativeDataCaptureOverlay']]"
		[Register ("addOverlay", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/overlay/NativeDataCaptureOverlay;)V", "GetAddOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeDataCaptureOverlay_Handler")]
		public override unsafe void AddOverlay (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Overlay.NativeDataCaptureOverlay p0)
		{
			// Passes the overlay's handle to Java addOverlay. Adding and removing go to separate
			// Java methods, and any list of attached overlays is kept in Java.
			const string __id = "addOverlay.(Lcom/evsanix/datacapture/core/internal/sdk/ui/overlay/NativeDataCaptureOverlay;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='attachToWindow' and count(parameter)=0]"
		[Register ("attachToWindow", "()V", "GetAttachToWindowHandler")]
		public override unsafe void AttachToWindow ()
		{
			// No arguments, so null is passed as the argument array.
			const string __id = "attachToWindow.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='detachFromWindow' and count(parameter)=0]"
		[Register ("detachFromWindow", "()V", "GetDetachFromWindowHandler")]
		public override unsafe void DetachFromWindow ()
		{
			// Pairs by name with AttachToWindow. Managed code tracks no attached state, so calling
			// it twice sends two Java calls.
			const string __id = "detachFromWindow.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='draw' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Size2'] and parameter[2][@type='float']]"
		[Register ("draw", "(Lcom/evsanix/datacapture/core/common/geometry/Size2;F)V", "GetDraw_Lcom_evsanix_datacapture_core_common_geometry_Size2_FHandler")]
		public override unsafe void Draw (global::Evsanix.DataCapture.Core.Common.Geometry.Size2 p0, float p1)
		{
			// Two arguments, so the stack array has two slots, filled in signature order: the
			// Size2 handle first, then the float.
			const string __id = "draw.(Lcom/evsanix/datacapture/core/common/geometry/Size2;F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// The float is passed by value, matching the F in "(Lcom/...;F)V". Swapping the slots
			// would no longer match that signature.
			__args [1] = new JniArgumentValue (p1);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='endTouch' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Point']]"
		[Register ("endTouch", "(Lcom/evsanix/datacapture/core/common/geometry/Point;)V", "GetEndTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_Handler")]
		public override unsafe void EndTouch (global::Evsanix.DataCapture.Core.Common.Geometry.Point p0)
		{
			// Last of the StartTouch, MoveTouch and EndTouch trio. Each sends one Point handle and
			// keeps no touch state in managed code.
			const string __id = "endTouch.(Lcom/evsanix/datacapture/core/common/geometry/Point;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='mapFramePointToView' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Point']]"
		[Register ("mapFramePointToView", "(Lcom/evsanix/datacapture/core/common/geometry/Point;)Lcom/evsanix/datacapture/core/common/geometry/Point;", "GetMapFramePointToView_Lcom_evsanix_datacapture_core_common_geometry_Point_Handler")]
		public override unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Point MapFramePointToView (global::Evsanix.DataCapture.Core.Common.Geometry.Point p0)
		{
			const string __id = "mapFramePointToView.(Lcom/evsanix/datacapture/core/common/geometry/Point;)Lcom/evsanix/datacapture/core/common/geometry/Point;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// The call and the wrapping happen in one expression. The Point wrapper takes over the
			// returned local reference, and a Java null result returns null.
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Point> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='moveTouch' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Point']]"
		[Register ("moveTouch", "(Lcom/evsanix/datacapture/core/common/geometry/Point;)V", "GetMoveTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_Handler")]
		public override unsafe void MoveTouch (global::Evsanix.DataCapture.Core.Common.Geometry.Point p0)
		{
			// Forwards one intermediate touch point by handle, in the same way as StartTouch and
			// EndTouch.
			const string __id = "moveTouch.(Lcom/evsanix/datacapture/core/common/geometry/Point;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='releaseGlResources' and count(parameter)=0]"
		[Register ("releaseGlResources", "()V", "GetReleaseGlResourcesHandler")]
		public override unsafe void ReleaseGlResources ()
		{
			// Only forwards to the Java releaseGlResources. No managed resources are freed here.
			const string __id = "releaseGlResources.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='removeOverlay' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.ui.overlay.NativeDataCaptureOverlay']]"
		[Register ("removeOverlay", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/overlay/NativeDataCaptureOverlay;)V", "GetRemoveOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeDataCaptureOverlay_Handler")]
		public override unsafe void RemoveOverlay (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Overlay.NativeDataCaptureOverlay p0)
		{
			// Identifies the overlay only by its handle. The Java object that was passed to
			// AddOverlay is the one Java receives again.
			const string __id = "removeOverlay.(Lcom/evsanix/datacapture/core/internal/sdk/ui/overlay/NativeDataCaptureOverlay;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='setContextStatusListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.ui.NativeContextStatusListener']]"
		[Register ("setContextStatusListener", "(Lcom/evsanix/datacapture/core/internal/module/ui/NativeContextStatusListener;)V", "GetSetContextStatusListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeContextStatusListener_Handler")]
		public override unsafe void SetContextStatusListener (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeContextStatusListener p0)
		{
			// Accepts a NativeContextStatusListener. For a managed subclass its Java peer handle
			// is sent, so Java's later onStatusChanged and onWarningsChanged calls come back
			// through that listener's n_ callbacks.
			const string __id = "setContextStatusListener.(Lcom/evsanix/datacapture/core/internal/module/ui/NativeContextStatusListener;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='setNeedsRedraw' and count(parameter)=0]"
		[Register ("setNeedsRedraw", "()V", "GetSetNeedsRedrawHandler")]
		public override unsafe void SetNeedsRedraw ()
		{
			// A plain void call with no arguments and no managed side effect.
			const string __id = "setNeedsRedraw.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='setNeedsRedrawDelegate' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.ui.NativeNeedsRedrawDelegate']]"
		[Register ("setNeedsRedrawDelegate", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/NativeNeedsRedrawDelegate;)V", "GetSetNeedsRedrawDelegate_Lcom_evsanix_datacapture_core_internal_sdk_ui_NativeNeedsRedrawDelegate_Handler")]
		public override unsafe void SetNeedsRedrawDelegate (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.NativeNeedsRedrawDelegate p0)
		{
			// Sends the delegate object's handle, or a Java null when p0 is null.
			const string __id = "setNeedsRedrawDelegate.(Lcom/evsanix/datacapture/core/internal/sdk/ui/NativeNeedsRedrawDelegate;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='setPreviewOrientation' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setPreviewOrientation", "(I)V", "GetSetPreviewOrientation_IHandler")]
		public override unsafe void SetPreviewOrientation (int p0)
		{
			// Worked example of the id format: "setPreviewOrientation.(I)V" means the method
			// setPreviewOrientation taking one int and returning void.
			const string __id = "setPreviewOrientation.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The int is passed by value, and its range is not checked here.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeDataCaptureView']/method[@name='startTouch' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Point']]"
		[Register ("startTouch", "(Lcom/evsanix/datacapture/core/common/geometry/Point;)V", "GetStartTouch_Lcom_evsanix_datacapture_core_common_geometry_Point_Handler")]
		public override unsafe void StartTouch (global::Evsanix.DataCapture.Core.Common.Geometry.Point p0)
		{
			// First call of the touch trio. It sends the starting Point handle, or a Java null
			// when p0 is null.
			const string __id = "startTouch.(Lcom/evsanix/datacapture/core/common/geometry/Point;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

	}
}
