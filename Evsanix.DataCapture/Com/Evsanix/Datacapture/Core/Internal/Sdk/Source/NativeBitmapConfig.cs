using System;
using Android.Runtime;
using Java.Interop;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.Source;
using Com.Evsanix.Datacapture.Core.Internal.Module.Source;
using Math = System.Math;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeBitmapConfig']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/source/NativeBitmapConfig", DoNotGenerateAcw=true)]
	public sealed class NativeBitmapConfig : global::Java.Lang.Enum {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeBitmapConfig']/field[@name='ARGB_8888']"
		[Register ("ARGB_8888")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeBitmapConfig Argb8888 {
			get {
				// Each read fetches the Java static field again and wraps the reference it
				// returns. Compare results by value, not by whether they are the same wrapper.
				return Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeBitmapConfig>(_members.StaticFields.GetObjectValue("ARGB_8888.Lcom/evsanix/datacapture/core/internal/sdk/source/NativeBitmapConfig;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The property getters read this table only when they are called, so it being declared
		/// after them is safe.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/source/NativeBitmapConfig", typeof (NativeBitmapConfig));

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

		// This is a non-standard constructor. It appears that constructors are generally missing from the binding metadata and code generator support for
		// that appears pretty limited at the moment.
		// 
		// This means that you may have to resort to JNI code to create instances of Java types if .NET convenience delegation
		// methods (e.g. the constructor replacement methods) are not provided.
		// 
		// PLEASE NOTE that it is okay to remove this constructor and use it only as a mechanism to prevent linker warnings when
		// the constructor is not preserved because it is not directly used and contains no transitive code uses that the linker can check.
		internal NativeBitmapConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeBitmapConfig']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/source/NativeBitmapConfig;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeBitmapConfig ValueOf (string name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/source/NativeBitmapConfig;";
			// This local string reference is freed in the finally block even when valueOf throws
			// on an unknown name.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The result is null only if Java returns null. A name that is not valid throws in
				// Java instead.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeBitmapConfig> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeBitmapConfig']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lcom/evsanix/datacapture/core/internal/sdk/source/NativeBitmapConfig;", "")]
		public static new unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeBitmapConfig[] Values ()
		{
			const string __id = "values.()[Lcom/evsanix/datacapture/core/internal/sdk/source/NativeBitmapConfig;";
			try {
				// The returned array follows the Java declaration order, and the converter takes
				// over the local array reference.
				return (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeBitmapConfig[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeBitmapConfig));
			} finally {
			}
		}

	}
}
