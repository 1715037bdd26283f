using System;
using Android.Runtime;

using Java.Interop;

namespace Evsanix.DataCapture.Core.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@abstract='true' and @deprecated='not deprecated' and @extends='java.lang.Enum' and @final='true' and @name='TorchState']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/source/TorchState", DoNotGenerateAcw=true)]
	public sealed class TorchState : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@abstract='true' and @deprecated='not deprecated' and @extends='java.lang.Enum' and @final='true' and @name='TorchState']/field[@name='AUTO']"
		[Register ("AUTO")]
		public static global::Evsanix.DataCapture.Core.Source.TorchState Auto {
			// Each read fetches the Java static field AUTO and wraps it, so compare instances with
			// Equals rather than reference equality.
			get {
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.TorchState> (_members.StaticFields.GetObjectValue ("AUTO.Lcom/evsanix/datacapture/core/source/TorchState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@abstract='true' and @deprecated='not deprecated' and @extends='java.lang.Enum' and @final='true' and @name='TorchState']/field[@name='OFF']"
		[Register ("OFF")]
		public static global::Evsanix.DataCapture.Core.Source.TorchState Off {
			// The field key joins the Java field name with its JNI type signature; renaming either
			// side breaks the lookup at runtime.
			get {
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.TorchState> (_members.StaticFields.GetObjectValue ("OFF.Lcom/evsanix/datacapture/core/source/TorchState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@abstract='true' and @deprecated='not deprecated' and @extends='java.lang.Enum' and @final='true' and @name='TorchState']/field[@name='ON']"
		[Register ("ON")]
		public static global::Evsanix.DataCapture.Core.Source.TorchState On {
			// TransferLocalRef hands the local reference from the field read to the wrapper, which
			// then owns and releases it.
			get {
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.TorchState> (_members.StaticFields.GetObjectValue ("ON.Lcom/evsanix/datacapture/core/source/TorchState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Raw JNI class handle shared by all members of this binding, taken from the peer members
		/// created once per type.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the base class where managed overrides stop, so
		/// virtual calls resolve against this Java class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Only the runtime creates instances, wrapping an existing Java enum constant; there is no
		/// public way to build a new torch state.
		/// </summary>
		internal TorchState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal static readonly JniPeerMembers _members =  new XAPeerMembers ("com/evsanix/datacapture/core/source/TorchState", typeof (TorchState));
	}
}
