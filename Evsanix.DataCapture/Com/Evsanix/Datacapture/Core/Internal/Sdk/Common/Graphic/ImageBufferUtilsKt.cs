/*
 * Gives managed code the Java helper getFormat, which takes a NativeImageBuffer and returns an
 * ImageBufferFormat, and binds that Java enum as well. GetFormat is a static JNI call with one
 * object argument. On the enum side, Argb and Yuv read Java static fields on each access, and
 * ValueOf and Values call the Java enum's standard methods. WhenMappings is bound as a nested
 * class with only peer plumbing. Every Java object returned is wrapped with TransferLocalRef, so
 * its local reference is released once wrapped.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphic
{
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/common/graphic/ImageBufferUtilsKt", DoNotGenerateAcw=true)]
	public sealed partial class ImageBufferUtilsKt : global::Java.Lang.Object {
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Class lookup for the top-level helper. The nested WhenMappings and the enum each keep
		/// their own.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/common/graphic/ImageBufferUtilsKt", typeof (ImageBufferUtilsKt));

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
		/// Internal, because the helper is used only through its static GetFormat.
		/// </summary>
		internal ImageBufferUtilsKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		// Metadata.xml XPath method reference: path="/package[@name='com.evsanix.datacapture.core.internal.sdk.common.graphic']/class[@name='ImageBufferUtilsKt']/method[@name='getFormat' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.common.geometry.NativeImageBuffer']]"
		[Register ("getFormat", "(Lcom/evsanix/datacapture/core/internal/sdk/common/geometry/NativeImageBuffer;)Lcom/evsanix/datacapture/core/internal/sdk/common/graphic/ImageBufferFormat;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphic.ImageBufferFormat? GetFormat (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeImageBuffer? _this_format)
		{
			const string __id = "getFormat.(Lcom/evsanix/datacapture/core/internal/sdk/common/geometry/NativeImageBuffer;)Lcom/evsanix/datacapture/core/internal/sdk/common/graphic/ImageBufferFormat;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null buffer is not checked here; it is passed to Java as a null reference.
				__args [0] = new JniArgumentValue (_this_format == null ? IntPtr.Zero : ((global::Java.Lang.Object) _this_format).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The Java result is wrapped as an ImageBufferFormat peer, and the returned local
				// reference is handed over to that wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphic.ImageBufferFormat> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}


		[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/common/graphic/ImageBufferUtilsKt$WhenMappings", DoNotGenerateAcw=true)]
		public sealed partial class WhenMappings : global::Java.Lang.Object {
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// WhenMappings exposes no members of its own, so this lookup serves only the peer
			/// machinery.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/common/graphic/ImageBufferUtilsKt$WhenMappings", typeof (WhenMappings));

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}


			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			internal WhenMappings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		}
	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/common/graphic/ImageBufferFormat", DoNotGenerateAcw=true)]
	public sealed partial class ImageBufferFormat : global::Java.Lang.Enum {
		[Register ("ARGB")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphic.ImageBufferFormat Argb {
			get {
				const string __id = "ARGB.Lcom/evsanix/datacapture/core/internal/sdk/common/graphic/ImageBufferFormat;";
				// Reads the static field by JNI name and type. Argb and Yuv differ only in the
				// field name inside __id.
				var __v = _members.StaticFields.GetObjectValue (__id);
				var __rm = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphic.ImageBufferFormat> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				return __rm;
			}
		}

		[Register ("YUV")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphic.ImageBufferFormat Yuv {
			get {
				const string __id = "YUV.Lcom/evsanix/datacapture/core/internal/sdk/common/graphic/ImageBufferFormat;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				var __rm = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphic.ImageBufferFormat> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				return __rm;
			}
		}

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Lookup for the enum class. All static reads and calls on ImageBufferFormat use it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/common/graphic/ImageBufferFormat", typeof (ImageBufferFormat));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}


		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal ImageBufferFormat (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		// Metadata.xml XPath method reference: path="/package[@name='com.evsanix.datacapture.core.internal.sdk.common.graphic']/class[@name='ImageBufferFormat']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/common/graphic/ImageBufferFormat;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphic.ImageBufferFormat ValueOf (string? p0)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/common/graphic/ImageBufferFormat;";
			// Turns the managed name into a Java string local reference for the valueOf call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphic.ImageBufferFormat> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deleted in finally so the string reference is freed even when valueOf throws, as
				// a Java enum does for a name that is not one of its constants. ValueOf("YUV")
				// resolves the same Java constant that Yuv reads.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/package[@name='com.evsanix.datacapture.core.internal.sdk.common.graphic']/class[@name='ImageBufferFormat']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/evsanix/datacapture/core/internal/sdk/common/graphic/ImageBufferFormat;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphic.ImageBufferFormat[] Values ()
		{
			const string __id = "values.()[Lcom/evsanix/datacapture/core/internal/sdk/common/graphic/ImageBufferFormat;";
			try {
				// Java's values() returns the enum constants in declaration order. JNIEnv.GetArray
				// turns that Java array into a managed ImageBufferFormat[] and takes over the
				// array's local reference.
				return (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphic.ImageBufferFormat[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphic.ImageBufferFormat));
			} finally {
			}
		}
	}
}
