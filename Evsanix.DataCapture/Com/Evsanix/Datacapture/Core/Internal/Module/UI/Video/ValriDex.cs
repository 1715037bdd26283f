/*
 * Exposes Java classes from the capture library's internal video, control and source packages to
 * managed code as JNI peer wrappers. NativeVideoPreview works in two directions: managed
 * subclasses implement its abstract members, and Java reaches them through static n_* callbacks
 * that the handler getters named in each Register attribute hand to the runtime.
 * NativeVideoPreviewInvoker covers the other case, where the object was made in Java, and forwards
 * each member to it by a "name.signature" id. ControlLayout, NativeMacroAfMode and
 * SingleBitmapFrameDataCollection only call into Java. Every class resolves its Java methods and
 * fields through its own static JniPeerMembers table, shared by all of its instances.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

	namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video {
	
		/// <summary>
		/// Binds this managed type to the named Java class; DoNotGenerateAcw=true means no Android
		/// Callable Wrapper is generated for it, because the Java class already exists and this
		/// type only mirrors it.
		/// </summary>
		[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/video/NativeVideoPreview", DoNotGenerateAcw=true)]
		public abstract class NativeVideoPreview : global::Java.Lang.Object {
			/// <summary>
			/// Per-class lookup table for the Java class above, shared by every instance; members
			/// are found by "name.signature" strings such as "getFrameSize.()L...Size2;", so a
			/// signature that does not match the Java declaration fails at call time rather than at
			/// build time.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/video/NativeVideoPreview", typeof (NativeVideoPreview));
	
			/// <summary>
			/// Raw JNI handle of the Java class, taken from the peer table; `new` hides the base
			/// class's class_ref so code in this class gets NativeVideoPreview's class and not
			/// Java.Lang.Object's.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
	
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
	
			/// <summary>
			/// The binding runtime compares an instance's type against ThresholdClass and
			/// ThresholdType to tell this exact binding type apart from a managed subclass of it.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
	
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
	
			/// <summary>
			/// Activation constructor: wraps a Java object that already exists instead of creating
			/// one; transfer says whether this wrapper takes over the JNI reference or leaves it
			/// with the caller.
			/// </summary>
			protected NativeVideoPreview (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
			{}
	
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe NativeVideoPreview () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				// JNI signature of the Java no-argument constructor, used both to allocate and to
				// initialise the Java object.
				const string __id = "()V";
	
				// Base was given IntPtr.Zero, so a nonzero Handle here means a Java object is
				// already bound to this wrapper; returning keeps a second Java instance from being
				// created for the same managed object.
				if (Handle != global::System.IntPtr.Zero)
					return;
	
				try {
					// StartCreateInstance allocates the Java object for GetType(), so a managed
					// subclass gets its own Java class; SetHandle then binds this wrapper to it
					// and takes over the local reference, and only after that does
					// FinishCreateInstance run the ()V constructor, so the wrapper already points
					// at the object while that constructor runs.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, null);
				} finally {
				}
			}
	
			/// <summary>
			/// Cached callback delegate, built on the first request by the handler getter below and
			/// returned on every later request.
			/// </summary>
			static Delegate? cb_getCameraToPreviewRotation;
	#pragma warning disable 0169
			/// <summary>
			/// Named as the third argument of the getter's Register attribute; the runtime calls it
			/// when it registers Java natives for a managed subclass and gets back the wrapped
			/// n_GetCameraToPreviewRotation.
			/// </summary>
			static Delegate GetGetCameraToPreviewRotationHandler ()
			{
				if (cb_getCameraToPreviewRotation == null)
					cb_getCameraToPreviewRotation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetCameraToPreviewRotation);
				return cb_getCameraToPreviewRotation!;
			}
	
			/// <summary>
			/// Entry point Java calls for getCameraToPreviewRotation; it looks up the managed peer
			/// of the Java `this` with DoNotTransfer, since that reference belongs to the JNI
			/// caller, and returns the subclass's property value unchanged as a Java int.
			/// </summary>
			static int n_GetCameraToPreviewRotation (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				return __this.CameraToPreviewRotation;
			}
	#pragma warning restore 0169
	
			static Delegate? cb_setCameraToPreviewRotation_I;
	#pragma warning disable 0169
			static Delegate GetSetCameraToPreviewRotation_IHandler ()
			{
				if (cb_setCameraToPreviewRotation_I == null)
					cb_setCameraToPreviewRotation_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetCameraToPreviewRotation_I);
				return cb_setCameraToPreviewRotation_I!;
			}
	
			/// <summary>
			/// Entry point Java calls for setCameraToPreviewRotation; the Java int arrives as p0
			/// and is stored through the subclass's setter with no range check or conversion.
			/// </summary>
			static void n_SetCameraToPreviewRotation_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				__this.CameraToPreviewRotation = p0;
			}
	#pragma warning restore 0169
	
			/// <summary>
			/// Abstract so each managed subclass supplies the value; the Register attributes tie
			/// the getter and setter to the Java
			/// getCameraToPreviewRotation/setCameraToPreviewRotation pair and to the handler
			/// getters above.
			/// </summary>
			public abstract int CameraToPreviewRotation {
				[global::Android.Runtime.Register ("getCameraToPreviewRotation", "()I", "GetGetCameraToPreviewRotationHandler")]
				get;
				[global::Android.Runtime.Register ("setCameraToPreviewRotation", "(I)V", "GetSetCameraToPreviewRotation_IHandler")]
				set;
			}
	
			static Delegate? cb_getFrameSize;
	#pragma warning disable 0169
			static Delegate GetGetFrameSizeHandler ()
			{
				if (cb_getFrameSize == null)
					cb_getFrameSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFrameSize);
				return cb_getFrameSize!;
			}
	
			/// <summary>
			/// Returns a new local JNI reference to the Size2 the subclass reports, which passes
			/// back to Java as the method's return value.
			/// </summary>
			static IntPtr n_GetFrameSize (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.FrameSize);
			}
	#pragma warning restore 0169
	
			static Delegate? cb_setFrameSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_;
	#pragma warning disable 0169
			static Delegate GetSetFrameSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_Handler ()
			{
				if (cb_setFrameSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_ == null)
					cb_setFrameSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFrameSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_);
				return cb_setFrameSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_!;
			}
	
			/// <summary>
			/// The incoming Size2 reference is wrapped with DoNotTransfer, so the wrapper does not
			/// own it and the JNI caller keeps responsibility for it.
			/// </summary>
			static void n_SetFrameSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				global::Evsanix.DataCapture.Core.Common.Geometry.Size2? p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Size2> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				__this.FrameSize = p0!;
			}
	#pragma warning restore 0169
	
			/// <summary>
			/// FrameSize and ViewSize have the same Java type Size2 and the same callback pattern;
			/// only the Java method names in their Register attributes tell them apart.
			/// </summary>
			public abstract global::Evsanix.DataCapture.Core.Common.Geometry.Size2 FrameSize {
				[global::Android.Runtime.Register ("getFrameSize", "()Lcom/evsanix/datacapture/core/common/geometry/Size2;", "GetGetFrameSizeHandler")]
				get;
				[global::Android.Runtime.Register ("setFrameSize", "(Lcom/evsanix/datacapture/core/common/geometry/Size2;)V", "GetSetFrameSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_Handler")]
				set;
			}
	
			static Delegate? cb_getViewSize;
	#pragma warning disable 0169
			static Delegate GetGetViewSizeHandler ()
			{
				if (cb_getViewSize == null)
					cb_getViewSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetViewSize);
				return cb_getViewSize!;
			}
	
			static IntPtr n_GetViewSize (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.ViewSize);
			}
	#pragma warning restore 0169
	
			static Delegate? cb_setViewSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_;
	#pragma warning disable 0169
			static Delegate GetSetViewSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_Handler ()
			{
				if (cb_setViewSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_ == null)
					cb_setViewSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetViewSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_);
				return cb_setViewSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_!;
			}
	
			static void n_SetViewSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				global::Evsanix.DataCapture.Core.Common.Geometry.Size2? p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Size2> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				__this.ViewSize = p0!;
			}
	#pragma warning restore 0169
	
			public abstract global::Evsanix.DataCapture.Core.Common.Geometry.Size2 ViewSize {
				[global::Android.Runtime.Register ("getViewSize", "()Lcom/evsanix/datacapture/core/common/geometry/Size2;", "GetGetViewSizeHandler")]
				get;
				[global::Android.Runtime.Register ("setViewSize", "(Lcom/evsanix/datacapture/core/common/geometry/Size2;)V", "GetSetViewSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_Handler")]
				set;
			}
	
			/// <summary>
			/// Cache and handler for the Java draw callback, built the same way as the property
			/// handlers above.
			/// </summary>
			static Delegate? cb_draw_Ljava_util_ArrayList_;
	#pragma warning disable 0169
			static Delegate GetDraw_Ljava_util_ArrayList_Handler ()
			{
				if (cb_draw_Ljava_util_ArrayList_ == null)
					cb_draw_Ljava_util_ArrayList_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Draw_Ljava_util_ArrayList_);
				return cb_draw_Ljava_util_ArrayList_!;
			}
	
			/// <summary>
			/// Java's draw passes a java.util.ArrayList; JavaList.FromJniHandle presents it as an
			/// IList of NativeTextureBinding without taking over the reference, and the subclass's
			/// Draw receives that list.
			/// </summary>
			static void n_Draw_Ljava_util_ArrayList_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				global::System.Collections.Generic.IList<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeTextureBinding>? p0 = global::Android.Runtime.JavaList<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeTextureBinding>.FromJniHandle (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				__this.Draw (p0!);
			}
	#pragma warning restore 0169
	
			/// <summary>
			/// The Java signature names ArrayList, not List, so any Java caller must pass an
			/// ArrayList of texture bindings.
			/// </summary>
			[global::Android.Runtime.Register ("draw", "(Ljava/util/ArrayList;)V", "GetDraw_Ljava_util_ArrayList_Handler")]
			public abstract void Draw (global::System.Collections.Generic.IList<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeTextureBinding> p0);
	
			static Delegate? cb_setInputFormat_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_;
	#pragma warning disable 0169
			static Delegate GetSetInputFormat_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_Handler ()
			{
				if (cb_setInputFormat_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_ == null)
					cb_setInputFormat_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetInputFormat_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_);
				return cb_setInputFormat_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_!;
			}
	
			/// <summary>
			/// Java callback for setInputFormat: the NativePreviewShaderFormat argument is wrapped
			/// without ownership and handed to the subclass's SetInputFormat.
			/// </summary>
			static void n_SetInputFormat_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				__this.SetInputFormat (p0!);
			}
	#pragma warning restore 0169
	
			[global::Android.Runtime.Register ("setInputFormat", "(Lcom/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat;)V", "GetSetInputFormat_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_Handler")]
			public abstract void SetInputFormat (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat p0);
	
			static Delegate? cb_setTextureCoordinateTransformation_Ljava_util_ArrayList_;
	#pragma warning disable 0169
			static Delegate GetSetTextureCoordinateTransformation_Ljava_util_ArrayList_Handler ()
			{
				if (cb_setTextureCoordinateTransformation_Ljava_util_ArrayList_ == null)
					cb_setTextureCoordinateTransformation_Ljava_util_ArrayList_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTextureCoordinateTransformation_Ljava_util_ArrayList_);
				return cb_setTextureCoordinateTransformation_Ljava_util_ArrayList_!;
			}
	
			/// <summary>
			/// Java callback for setTextureCoordinateTransformation: the ArrayList is exposed as an
			/// IList of boxed Java.Lang.Float values, not of float, so each element stays a Java
			/// object.
			/// </summary>
			static void n_SetTextureCoordinateTransformation_Ljava_util_ArrayList_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				global::System.Collections.Generic.IList<global::Java.Lang.Float>? p0 = global::Android.Runtime.JavaList<global::Java.Lang.Float>.FromJniHandle (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				__this.SetTextureCoordinateTransformation (p0!);
			}
	#pragma warning restore 0169
	
			/// <summary>
			/// Elements are Java.Lang.Float to match the Java ArrayList's element type.
			/// </summary>
			[global::Android.Runtime.Register ("setTextureCoordinateTransformation", "(Ljava/util/ArrayList;)V", "GetSetTextureCoordinateTransformation_Ljava_util_ArrayList_Handler")]
			public abstract void SetTextureCoordinateTransformation (global::System.Collections.Generic.IList<global::Java.Lang.Float> p0);
		}
	
		// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.video']/class[@name='NativeVideoPreview']"
		[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/video/NativeVideoPreview", DoNotGenerateAcw=true)]
		internal class NativeVideoPreviewInvoker : NativeVideoPreview {
			internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/video/NativeVideoPreview", typeof (NativeVideoPreviewInvoker));
	
			/// <summary>
			/// Only wraps an existing Java object; the invoker never creates one itself.
			/// </summary>
			public NativeVideoPreviewInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
			{
			}
	
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
	
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
	
			/// <summary>
			/// Each accessor calls the Java method through virtual dispatch (InvokeAbstract*), so
			/// the implementation of the Java object's real class runs.
			/// </summary>
			public override unsafe int CameraToPreviewRotation {
				[global::Android.Runtime.Register ("getCameraToPreviewRotation", "()I", "GetGetCameraToPreviewRotationHandler")]
				get {
					const string __id = "getCameraToPreviewRotation.()I";
					return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				}
				[global::Android.Runtime.Register ("setCameraToPreviewRotation", "(I)V", "GetSetCameraToPreviewRotation_IHandler")]
				set {
					const string __id = "setCameraToPreviewRotation.(I)V";
					// One stack-allocated JNI argument slot that holds the int for the duration of
					// the call only.
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				}
			}
	
			public override unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Size2 FrameSize {
				[global::Android.Runtime.Register ("getFrameSize", "()Lcom/evsanix/datacapture/core/common/geometry/Size2;", "GetGetFrameSizeHandler")]
				get {
					const string __id = "getFrameSize.()Lcom/evsanix/datacapture/core/common/geometry/Size2;";
					// The returned local reference is passed with TransferLocalRef, so the Size2
					// wrapper takes it over and no separate DeleteLocalRef is needed here.
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Size2> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
				[global::Android.Runtime.Register ("setFrameSize", "(Lcom/evsanix/datacapture/core/common/geometry/Size2;)V", "GetSetFrameSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_Handler")]
				set {
					const string __id = "setFrameSize.(Lcom/evsanix/datacapture/core/common/geometry/Size2;)V";
					var __args = stackalloc JniArgumentValue [1];
					// A null value is sent as a zero handle, which Java receives as null; a
					// non-null value is passed as its existing handle with no new reference made.
					__args [0] = new JniArgumentValue (value is null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				}
			}
	
			public override unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Size2 ViewSize {
				[global::Android.Runtime.Register ("getViewSize", "()Lcom/evsanix/datacapture/core/common/geometry/Size2;", "GetGetViewSizeHandler")]
				get {
					const string __id = "getViewSize.()Lcom/evsanix/datacapture/core/common/geometry/Size2;";
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Size2> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
				[global::Android.Runtime.Register ("setViewSize", "(Lcom/evsanix/datacapture/core/common/geometry/Size2;)V", "GetSetViewSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_Handler")]
				set {
					const string __id = "setViewSize.(Lcom/evsanix/datacapture/core/common/geometry/Size2;)V";
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value is null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				}
			}
	
			[global::Android.Runtime.Register ("draw", "(Ljava/util/ArrayList;)V", "GetDraw_Ljava_util_ArrayList_Handler")]
			public override unsafe void Draw (global::System.Collections.Generic.IList<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeTextureBinding> p0)
			{
				const string __id = "draw.(Ljava/util/ArrayList;)V";
				// ToLocalJniHandle produces a local reference to a Java list built from p0; the
				// finally block deletes it after the call, even when the call throws, so repeated
				// draws do not fill the JNI local reference table.
				IntPtr native_p0 = global::Android.Runtime.JavaList<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeTextureBinding>.ToLocalJniHandle (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
	
			[global::Android.Runtime.Register ("setInputFormat", "(Lcom/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat;)V", "GetSetInputFormat_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_Handler")]
			public override unsafe void SetInputFormat (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat p0)
			{
				const string __id = "setInputFormat.(Lcom/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null maps to a zero handle, so Java's setInputFormat receives null rather than
				// the call failing on the managed side.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			}
	
			[global::Android.Runtime.Register ("setTextureCoordinateTransformation", "(Ljava/util/ArrayList;)V", "GetSetTextureCoordinateTransformation_Ljava_util_ArrayList_Handler")]
			public override unsafe void SetTextureCoordinateTransformation (global::System.Collections.Generic.IList<global::Java.Lang.Float> p0)
			{
				const string __id = "setTextureCoordinateTransformation.(Ljava/util/ArrayList;)V";
				// Same pattern as Draw: the list of Float values becomes a local Java list
				// reference that is released in finally once setTextureCoordinateTransformation
				// returns.
				IntPtr native_p0 = global::Android.Runtime.JavaList<global::Java.Lang.Float>.ToLocalJniHandle (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}
	}
	
	namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI.Control {
	
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.control']/class[@name='ControlLayout']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/control/ControlLayout", DoNotGenerateAcw=true)]
	public sealed class ControlLayout : global::Android.Widget.LinearLayout {
		/// <summary>
		/// Lookup table for the Java ControlLayout class; as the class is sealed, every call below
		/// uses it for nonvirtual invocation.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/control/ControlLayout", typeof (ControlLayout));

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
		/// Activation constructor the runtime uses to wrap a ControlLayout made in Java; it is
		/// internal, so only the public Context constructor is open to other assemblies.
		/// </summary>
		internal ControlLayout (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.control']/class[@name='ControlLayout']/constructor[@name='ControlLayout' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe ControlLayout (global::Android.Content.Context context) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// JNI signature of the Java ControlLayout(Context) constructor.
			const string __id = "(Landroid/content/Context;)V";

			// A nonzero Handle means a Java object is already bound, so no second ControlLayout is
			// created.
			if (Handle != global::System.IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is passed as a zero handle, so the Java constructor receives
				// null; the managed side does not reject it.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Allocate, bind the local reference to this wrapper, then run the Java
				// constructor with the same argument array, in the same order as the
				// NativeVideoPreview constructor above.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Forwards p0 to the Java method "a" taking a FrameSource; IFrameSource is an interface,
		/// so the cast to Java.Lang.Object throws InvalidCastException for an implementation that
		/// is not a Java peer.
		/// </summary>
		[global::Android.Runtime.Register ("a", "(Lcom/evsanix/datacapture/core/source/FrameSource;)V", "")]
		public unsafe void A (global::Evsanix.DataCapture.Core.Source.IFrameSource p0)
		{
			const string __id = "a.(Lcom/evsanix/datacapture/core/source/FrameSource;)V";

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// InvokeNonvirtualVoidMethod runs ControlLayout's own "a" directly without Java
				// virtual dispatch.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Same Java name "a" as the method above; the JNI signature, which takes Control instead
		/// of FrameSource, selects this overload on the Java side.
		/// </summary>
		[global::Android.Runtime.Register ("a", "(Lcom/evsanix/datacapture/core/ui/control/Control;)V", "")]
		public unsafe void A (global::Evsanix.DataCapture.Core.UI.Control.IControl p0)
		{
			const string __id = "a.(Lcom/evsanix/datacapture/core/ui/control/Control;)V";

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Forwards p0 to the Java method "b" with the Control signature; a null p0 is sent as Java
		/// null and the same interface cast rule holds.
		/// </summary>
		[global::Android.Runtime.Register ("b", "(Lcom/evsanix/datacapture/core/ui/control/Control;)V", "")]
		public unsafe void B (global::Evsanix.DataCapture.Core.UI.Control.IControl p0)
		{
			const string __id = "b.(Lcom/evsanix/datacapture/core/ui/control/Control;)V";

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

	}
	}
	
	namespace Com.Evsanix.Datacapture.Core.Internal.Module.Source {
	
		// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeMacroAfMode']"
		[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/source/NativeMacroAfMode", DoNotGenerateAcw=true)]
		public sealed class NativeMacroAfMode : global::Java.Lang.Enum {
			/// <summary>
			/// Lookup table for the Java enum class; the constant properties below read its static
			/// fields through it.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/source/NativeMacroAfMode", typeof (NativeMacroAfMode));
		
			// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeMacroAfMode']/field[@name='MACRO']"
			[global::Android.Runtime.Register ("MACRO")]
			public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeMacroAfMode Macro {
				// Each read fetches the static field through JNI and maps it to its managed
				// wrapper with TransferLocalRef, so the field's local reference is taken over and
				// not leaked; no value is cached on the managed side.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeMacroAfMode> (_members.StaticFields.GetObjectValue ("MACRO.Lcom/evsanix/datacapture/core/internal/module/source/NativeMacroAfMode;").Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeMacroAfMode']/field[@name='MANUAL_THEN_CONTINUOUS']"
			[global::Android.Runtime.Register ("MANUAL_THEN_CONTINUOUS")]
			public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeMacroAfMode ManualThenContinuous {
				get {
					// Same lookup as Macro, using the MANUAL_THEN_CONTINUOUS field signature.
					return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeMacroAfMode> (_members.StaticFields.GetObjectValue ("MANUAL_THEN_CONTINUOUS.Lcom/evsanix/datacapture/core/internal/module/source/NativeMacroAfMode;").Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeMacroAfMode']/field[@name='OFF']"
			[global::Android.Runtime.Register ("OFF")]
			public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeMacroAfMode Off {
				get {
					// Same lookup as Macro, using the OFF field signature.
					return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeMacroAfMode> (_members.StaticFields.GetObjectValue ("OFF.Lcom/evsanix/datacapture/core/internal/module/source/NativeMacroAfMode;").Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}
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
			/// Activation constructor the runtime uses to wrap the constant objects returned by the
			/// properties, ValueOf and Values.
			/// </summary>
			internal NativeMacroAfMode (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
	
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeMacroAfMode']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/source/NativeMacroAfMode;", "")]
			public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeMacroAfMode ValueOf (string? name)
			{
				// Converts the managed name to a Java string held as a local reference, which the
				// finally block deletes after the call; Java's Enum.valueOf throws
				// IllegalArgumentException for a name matching no constant.
				IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// Static call to the Java valueOf; the returned constant's local reference is
					// handed to GetObject with TransferLocalRef.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/source/NativeMacroAfMode;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeMacroAfMode> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeMacroAfMode']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lcom/evsanix/datacapture/core/internal/module/source/NativeMacroAfMode;", "")]
			public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeMacroAfMode[] Values ()
			{
				// Calls the Java values() method, which returns a new Java array on each call.
				const string __id = "values.()[Lcom/evsanix/datacapture/core/internal/module/source/NativeMacroAfMode;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// JNIEnv.GetArray turns the Java array into a managed array of
					// NativeMacroAfMode wrappers; TransferLocalRef lets it release the array's
					// local reference.
					return (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeMacroAfMode[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeMacroAfMode));
				} finally {
				}
			}
		
		}
	
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='SingleBitmapFrameDataCollection']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/source/SingleBitmapFrameDataCollection", DoNotGenerateAcw=true)]
	public sealed class SingleBitmapFrameDataCollection : global::Java.Lang.Object {
		/// <summary>
		/// Lookup table for the Java SingleBitmapFrameDataCollection class, used by the constructor
		/// and by A.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/source/SingleBitmapFrameDataCollection", typeof (SingleBitmapFrameDataCollection));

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
		/// Activation constructor for wrapping an instance created in Java.
		/// </summary>
		internal SingleBitmapFrameDataCollection (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='SingleBitmapFrameDataCollection']/constructor[@name='SingleBitmapFrameDataCollection' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.source.NativeSingleBitmapFrameDataCollection'] and parameter[2][@type='byte']]"
		[global::Android.Runtime.Register (".ctor", "(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeSingleBitmapFrameDataCollection;B)V", "")]
		public unsafe SingleBitmapFrameDataCollection (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeSingleBitmapFrameDataCollection impl, sbyte p1) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// JNI signature of the two-argument Java constructor; "B" is Java byte, which is why
			// p1 is a signed sbyte (-128 to 127).
			const string __id = "(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeSingleBitmapFrameDataCollection;B)V";

			// Returns at once if a Java object is already bound, so no second instance is created.
			if (Handle != global::System.IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// impl is passed as its handle, or as Java null when impl is null; p1 is passed as
				// a Java byte unchanged.
				__args [0] = new JniArgumentValue ((impl == null) ? IntPtr.Zero : ((global::Java.Lang.Object) impl).Handle);
				__args [1] = new JniArgumentValue (p1);
				// Allocates, binds and initialises the Java object in the same three steps as the
				// constructors above, with both arguments used in the start and finish calls.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Calls the Java method "a" nonvirtually and wraps the
		/// NativeSingleBitmapFrameDataCollection it returns.
		/// </summary>
		[global::Android.Runtime.Register ("a", "()Lcom/evsanix/datacapture/core/internal/sdk/source/NativeSingleBitmapFrameDataCollection;", "")]
		public unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeSingleBitmapFrameDataCollection A ()
		{
			const string __id = "a.()Lcom/evsanix/datacapture/core/internal/sdk/source/NativeSingleBitmapFrameDataCollection;";

			try {
				// TransferLocalRef hands the returned local reference to the wrapper, so nothing
				// is left to delete after the call.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeSingleBitmapFrameDataCollection> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}
	}
