using System;
using Android.Runtime;

using Java.Interop;

namespace Evsanix.DataCapture.Core.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@abstract='true' and @deprecated='not deprecated' and @extends='java.lang.Enum' and @final='true' and @name='VideoResolution']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/source/VideoResolution", DoNotGenerateAcw=true)]
	public sealed class VideoResolution : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@abstract='true' and @deprecated='not deprecated' and @extends='java.lang.Enum' and @final='true' and @name='VideoResolution']/field[@name='AUTO']"
		[Register ("AUTO")]
		public static global::Evsanix.DataCapture.Core.Source.VideoResolution Auto {
			// Each read fetches the Java static field and wraps it, so compare instances with
			// Equals rather than reference equality.
			get {
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.VideoResolution> (_members.StaticFields.GetObjectValue ("AUTO.Lcom/evsanix/datacapture/core/source/VideoResolution;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@abstract='true' and @deprecated='not deprecated' and @extends='java.lang.Enum' and @final='true' and @name='VideoResolution']/field[@name='FULL_HD']"
		[Register ("FULL_HD")]
		public static global::Evsanix.DataCapture.Core.Source.VideoResolution FullHd {
			// The field key joins the Java field name FULL_HD with its JNI type signature;
			// renaming either side breaks the lookup at runtime.
			get {
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.VideoResolution> (_members.StaticFields.GetObjectValue ("FULL_HD.Lcom/evsanix/datacapture/core/source/VideoResolution;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@abstract='true' and @deprecated='not deprecated' and @extends='java.lang.Enum' and @final='true' and @name='VideoResolution']/field[@name='HD']"
		[Register ("HD")]
		public static global::Evsanix.DataCapture.Core.Source.VideoResolution Hd {
			get {
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.VideoResolution> (_members.StaticFields.GetObjectValue ("HD.Lcom/evsanix/datacapture/core/source/VideoResolution;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@abstract='true' and @deprecated='not deprecated' and @extends='java.lang.Enum' and @final='true' and @name='VideoResolution']/field[@name='UHD4K']"
		[Register ("UHD4K")]
		public static global::Evsanix.DataCapture.Core.Source.VideoResolution Uhd4k {
			// The .NET name Uhd4k maps to the Java constant UHD4K through the Register attribute
			// and the field key, both of which must stay in step.
			get {
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.VideoResolution> (_members.StaticFields.GetObjectValue ("UHD4K.Lcom/evsanix/datacapture/core/source/VideoResolution;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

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
		/// Only the runtime creates instances, wrapping existing Java enum constants, so the set of
		/// resolutions is fixed by the Java enum.
		/// </summary>
		internal VideoResolution (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@abstract='true' and @deprecated='not deprecated' and @extends='java.lang.Enum' and @final='true' and @name='VideoResolution']/method[@deprecated='not deprecated' and @name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/VideoResolution;", "")]
		internal static unsafe global::Evsanix.DataCapture.Core.Source.VideoResolution ValueOf (string name)
		{
			// The Java string is a local reference released in the finally block, whether valueOf
			// returns or throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Java valueOf throws for an unknown name, so callers must pass an exact constant
				// name such as FULL_HD.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/VideoResolution;", __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.VideoResolution> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@abstract='true' and @deprecated='not deprecated' and @extends='java.lang.Enum' and @final='true' and @name='VideoResolution']/method[@deprecated='not deprecated' and @name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/evsanix/datacapture/core/source/VideoResolution;", "")]
		public static unsafe global::Evsanix.DataCapture.Core.Source.VideoResolution[] GetValues ()
		{
			// Public, unlike the internal Values on FrameSourceState; it returns a new managed
			// copy of the Java values array, so changes to it never reach Java.
			return (global::Evsanix.DataCapture.Core.Source.VideoResolution[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/evsanix/datacapture/core/source/VideoResolution;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Evsanix.DataCapture.Core.Source.VideoResolution));
		}
		internal static readonly JniPeerMembers _members =  new XAPeerMembers ("com/evsanix/datacapture/core/source/VideoResolution", typeof (VideoResolution));
	}
}
