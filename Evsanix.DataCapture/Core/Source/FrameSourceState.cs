using System;
using Android.Runtime;

using Java.Interop;

namespace Evsanix.DataCapture.Core.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@abstract='true' and @deprecated='not deprecated' and @extends='java.lang.Enum' and @final='true' and @name='FrameSourceState']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/source/FrameSourceState", DoNotGenerateAcw=true)]
	public sealed class FrameSourceState : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@abstract='true' and @deprecated='not deprecated' and @extends='java.lang.Enum' and @final='true' and @name='FrameSourceState']/field[@name='OFF']"
		[Register ("OFF")]
		public static global::Evsanix.DataCapture.Core.Source.FrameSourceState Off {
			// Each read calls into Java and returns a fresh wrapper for the same constant, so
			// compare with Equals rather than reference equality.
			get {
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.FrameSourceState> (_members.StaticFields.GetObjectValue ("OFF.Lcom/evsanix/datacapture/core/source/FrameSourceState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@abstract='true' and @deprecated='not deprecated' and @extends='java.lang.Enum' and @final='true' and @name='FrameSourceState']/field[@name='ON']"
		[Register ("ON")]
		public static global::Evsanix.DataCapture.Core.Source.FrameSourceState On {
			get {
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.FrameSourceState> (_members.StaticFields.GetObjectValue ("ON.Lcom/evsanix/datacapture/core/source/FrameSourceState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@abstract='true' and @deprecated='not deprecated' and @extends='java.lang.Enum' and @final='true' and @name='FrameSourceState']/field[@name='STARTING']"
		[Register ("STARTING")]
		public static global::Evsanix.DataCapture.Core.Source.FrameSourceState Starting {
			// The key string must match the Java field name and signature exactly, or the lookup
			// fails at runtime rather than at build time.
			get {
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.FrameSourceState> (_members.StaticFields.GetObjectValue ("STARTING.Lcom/evsanix/datacapture/core/source/FrameSourceState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@abstract='true' and @deprecated='not deprecated' and @extends='java.lang.Enum' and @final='true' and @name='FrameSourceState']/field[@name='STOPPING']"
		[Register ("STOPPING")]
		public static global::Evsanix.DataCapture.Core.Source.FrameSourceState Stopping {
			get {
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.FrameSourceState> (_members.StaticFields.GetObjectValue ("STOPPING.Lcom/evsanix/datacapture/core/source/FrameSourceState;").Handle, JniHandleOwnership.TransferLocalRef);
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
		/// states is fixed by the Java enum.
		/// </summary>
		internal FrameSourceState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@abstract='true' and @deprecated='not deprecated' and @extends='java.lang.Enum' and @final='true' and @name='FrameSourceState']/method[@deprecated='not deprecated' and @name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/FrameSourceState;", "")]
		internal static unsafe global::Evsanix.DataCapture.Core.Source.FrameSourceState ValueOf (string name)
		{
			// The Java string is a local reference created here and released in the finally block,
			// whether valueOf returns or throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				// One argument slot on the stack matches the single String parameter in the
				// valueOf signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Java valueOf throws for a name that is not a constant; that surfaces as a Java
				// exception, not a null result.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/FrameSourceState;", __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.FrameSourceState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@abstract='true' and @deprecated='not deprecated' and @extends='java.lang.Enum' and @final='true' and @name='FrameSourceState']/method[@deprecated='not deprecated' and @name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/evsanix/datacapture/core/source/FrameSourceState;", "")]
		internal static unsafe global::Evsanix.DataCapture.Core.Source.FrameSourceState[] Values ()
		{
			// values returns a new Java array each call; GetArray copies it into a managed array
			// and frees the local reference.
			return (global::Evsanix.DataCapture.Core.Source.FrameSourceState[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/evsanix/datacapture/core/source/FrameSourceState;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Evsanix.DataCapture.Core.Source.FrameSourceState));
		}

		internal static readonly JniPeerMembers _members =  new XAPeerMembers ("com/evsanix/datacapture/core/source/FrameSourceState", typeof (FrameSourceState));
	}
}
