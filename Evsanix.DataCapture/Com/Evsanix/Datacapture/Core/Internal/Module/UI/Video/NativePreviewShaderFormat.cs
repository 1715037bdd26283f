/*
 * Exposes a Java enum of three preview shader formats to .NET. Each constant property reads the
 * matching Java static field through _members on every access. ValueOf and Values call the Java
 * enum's static valueOf and values methods. Instances come only from wrapping Java objects, since
 * the only constructor is internal and takes an existing handle.
 */
using System;

using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video {
	/// <java-name>
	/// com/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat
	/// </java-name>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat", DoNotGenerateAcw=true)]
	public sealed class NativePreviewShaderFormat : global::Java.Lang.Enum {

		/// <summary>
		/// Reads the static field named by the id, which joins the field name and its JNI type with
		/// a dot. The wrapper takes over the returned local reference.
		/// </summary>
		[Register ("BI_PLANAR_YUV")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat BiPlanarYuv {
			get {
				const string __id = "BI_PLANAR_YUV.Lcom/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The same field read as BiPlanarYuv, for OES_EXTERNAL. Nothing is cached, so every access
		/// makes a JNI call.
		/// </summary>
		[Register ("OES_EXTERNAL")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat OesExternal {
			get {
				const string __id = "OES_EXTERNAL.Lcom/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The RGBA constant, read the same way on each access.
		/// </summary>
		[Register ("RGBA")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat Rgba {
			get {
				const string __id = "RGBA.Lcom/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Binds the Java enum class. The static field and method lookups in this class resolve
		/// against it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat", typeof (NativePreviewShaderFormat));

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
		/// Internal, so only the handle-wrapping path creates instances, as fits a Java enum.
		/// </summary>
		internal NativePreviewShaderFormat (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.video']/class[@name='NativePreviewShaderFormat']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat ValueOf (string name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat;";
			// Turns the managed string into a new local Java string reference. The finally block
			// deletes it whether or not valueOf succeeds.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Java valueOf matches the exact constant name: "RGBA" gives Rgba, but "rgba"
				// matches nothing and makes Java throw, which surfaces here as an exception.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.video']/class[@name='NativePreviewShaderFormat']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat[] Values ()
		{
			const string __id = "values.()[Lcom/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// JNIEnv.GetArray turns the returned Java array into a managed array of wrappers and
			// takes over its local reference. The elements follow the Java enum's declaration
			// order.
			return (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat));
		}

	}
}
