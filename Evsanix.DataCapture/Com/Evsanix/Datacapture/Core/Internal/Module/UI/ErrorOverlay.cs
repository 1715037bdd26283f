/*
 * Wraps the Java ErrorOverlay view, a FrameLayout, so managed code can construct it and call its
 * two overloads of a. Each call packs its arguments into a stack-allocated JNI argument array and
 * invokes the Java method through the static _members table, which ties the Java class name to
 * this type. Managed references become their JNI handles, with null passed as a zero handle. A
 * managed string is copied into a temporary Java string that is released after the call.
 */
using System;
using Android.Runtime;
using Android.Util;
using Android.Content;
using Java.Lang;
using Evsanix.DataCapture.Core.Common;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='ErrorOverlay']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/ErrorOverlay", DoNotGenerateAcw=true)]
	public sealed class ErrorOverlay : global::Android.Widget.FrameLayout {

		/// <summary>
		/// Raw JNI class handle, read from the same peer-member table as the overrides below.
		/// </summary>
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
		/// The runtime uses this to wrap an existing Java object; transfer says whether this
		/// wrapper takes over the JNI reference.
		/// </summary>
		internal ErrorOverlay (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='ErrorOverlay']/constructor[@name='ErrorOverlay' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;II)V", "")]
		public unsafe ErrorOverlay (global::Android.Content.Context p0, global::Android.Util.IAttributeSet p1, int p2, int p3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when the Java object exists and only its managed peer is
			// being made, so no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			var __a = stackalloc global::Java.Interop.JniArgumentValue [4];
			__a [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__a [1] = new global::Java.Interop.JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__a [2] = new global::Java.Interop.JniArgumentValue (p2);
			__a [3] = new global::Java.Interop.JniArgumentValue (p3);
			// Allocates the Java object for the four-argument constructor, attaches it to this
			// wrapper by taking over its local reference, then runs the Java constructor; the
			// handle must be set before FinishCreateInstance so the constructor acts on this peer.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;II)V", GetType (), __a);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;II)V", this, __a);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='ErrorOverlay']/method[@name='a' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.ContextStatus']]"
		[global::Android.Runtime.Register ("a", "(Lcom/evsanix/datacapture/core/common/ContextStatus;)V", "")]
		public unsafe void A (global::Evsanix.DataCapture.Core.Common.ContextStatus p0)
		{
			var __a = stackalloc global::Java.Interop.JniArgumentValue [1];
			__a [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Nonvirtual dispatch calls the Java method declared on ErrorOverlay itself, looked up
			// by name and JNI signature.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("a.(Lcom/evsanix/datacapture/core/common/ContextStatus;)V", this, __a);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='ErrorOverlay']/method[@name='a' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("a", "(Ljava/lang/String;)V", "")]
		public unsafe void A (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				var __a = stackalloc global::Java.Interop.JniArgumentValue [1];
				__a [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("a.(Ljava/lang/String;)V", this, __a);
			} finally {
				// Runs even if the Java call throws, so the temporary string's local reference is
				// not leaked.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/ErrorOverlay", typeof (ErrorOverlay));
	}
}
