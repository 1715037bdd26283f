/*
 * Turns a SizeWithAspect into a JSON string by calling the static Java method toJson through JNI.
 * ToJson uses the static method table of _members and needs no instance. Instance separately
 * exposes the Java INSTANCE singleton field.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Common.Geometry {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='SizeWithAspectSerializer']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/common/geometry/SizeWithAspectSerializer", DoNotGenerateAcw=true)]
	public sealed class SizeWithAspectSerializer : global::Java.Lang.Object {


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='SizeWithAspectSerializer']/field[@name='INSTANCE']"
		[Register ("INSTANCE")]
		public static global::Evsanix.DataCapture.Core.Common.Geometry.SizeWithAspectSerializer Instance {
			get {
				// Each access reads INSTANCE through JNI again and wraps the returned local
				// reference.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.SizeWithAspectSerializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/evsanix/datacapture/core/common/geometry/SizeWithAspectSerializer;").Handle, JniHandleOwnership.TransferLocalRef);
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

		internal SizeWithAspectSerializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		
		#pragma warning disable 0169

		#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='SizeWithAspectSerializer']/method[@name='toJson' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.SizeWithAspect']]"
		[Register ("toJson", "(Lcom/evsanix/datacapture/core/common/geometry/SizeWithAspect;)Ljava/lang/String;", "")]
		public static unsafe string ToJson (global::Evsanix.DataCapture.Core.Common.Geometry.SizeWithAspect? sizeWithAspect)
		{
			// The method name and JNI signature, joined by a dot, must match the Java toJson
			// exactly for the lookup to succeed.
			const string __id = "toJson.(Lcom/evsanix/datacapture/core/common/geometry/SizeWithAspect;)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null sizeWithAspect becomes a zero handle, so Java receives null and decides the
			// result.
			__args [0] = new JniArgumentValue ((sizeWithAspect == null) ? IntPtr.Zero : ((global::Java.Lang.Object) sizeWithAspect).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// Takes over and releases the returned string's local reference while building the
			// managed string.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
		/// <summary>
		/// Holds the JNI class name used to find INSTANCE and toJson. Renaming the Java class
		/// requires changing this string.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/geometry/SizeWithAspectSerializer", typeof (global::Evsanix.DataCapture.Core.Common.Geometry.SizeWithAspectSerializer));
	}
}
