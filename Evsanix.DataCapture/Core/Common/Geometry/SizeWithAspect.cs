/*
 * Wraps a Java value object that pairs a FloatWithUnit size with a float aspect. The public
 * constructor creates the Java object through JNI and binds it to this peer. Aspect and Size then
 * read those values back through the Java getters on every access. Equals, GetHashCode and
 * ToString forward to Java, so comparison and text follow the Java class, and
 * SizeWithAspectSerializer can turn an instance into JSON.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Common.Geometry {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='SizeWithAspect']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/common/geometry/SizeWithAspect", DoNotGenerateAcw=true)]
	public sealed class SizeWithAspect : global::Java.Lang.Object {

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
		/// Wraps an existing Java SizeWithAspect, for example one handed back from Java, without
		/// creating a new Java object.
		/// </summary>
		internal SizeWithAspect (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		
		#pragma warning disable 0169

		#pragma warning restore 0169
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='SizeWithAspect']/constructor[@name='SizeWithAspect' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.FloatWithUnit'] and parameter[2][@type='float']]"
		[Register (".ctor", "(Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;F)V", "")]
		public unsafe SizeWithAspect (global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit? size, float aspect) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call sets no handle, so this check normally passes. If a handle is already
			// present, returning keeps that Java object instead of creating another.
			if (Handle != IntPtr.Zero)
				return;

			// The signature is one FloatWithUnit and one float, returning void. The argument slots
			// below must follow this order.
			const string __id = "(Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;F)V";
			try {
				// Two stack slots, valid only while this constructor runs.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null size is sent as Java null, and the Java constructor decides whether that
				// is accepted.
				__args [0] = new JniArgumentValue ((size == null) ? IntPtr.Zero : ((global::Java.Lang.Object) size).Handle);
				// The aspect is passed unchanged as a JNI float. For example, 1.5f arrives as 1.5,
				// with no check on range or sign here.
				__args [1] = new JniArgumentValue (aspect);
				// Creates the Java object for the runtime type of this and returns a local
				// reference to it.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// Binds that reference to this peer before FinishCreateInstance, which needs the
				// handle to be set.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Finishes construction with the same id and arguments.
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
			}
		}

		public unsafe float Aspect {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='SizeWithAspect']/method[@name='getAspect' and count(parameter)=0]"
			[Register ("getAspect", "()F", "")]
			get {
				// Returns the float from the Java getAspect through one JNI call on every read,
				// with no managed copy kept.
				const string __id = "getAspect.()F";
				return _members.InstanceMethods.InvokeNonvirtualSingleMethod (__id, this, null);
			}
		}

		public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit Size {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='SizeWithAspect']/method[@name='getSize' and count(parameter)=0]"
			[Register ("getSize", "()Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;", "")]
			get {
				// Wraps the FloatWithUnit returned by getSize and takes over its local reference.
				// Each read calls Java again.
				const string __id = "getSize.()Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;";
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='SizeWithAspect']/method[@name='equals' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[Register ("equals", "(Ljava/lang/Object;)Z", "")]
		public sealed override unsafe bool Equals (global::Java.Lang.Object? obj)
		{
			// The argument must be a Java.Lang.Object peer, because its Java handle is what gets
			// compared.
			const string __id = "equals.(Ljava/lang/Object;)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null obj is sent as Java null, so the Java equals decides the result.
			__args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
			// Uses nonvirtual dispatch to the Java equals of SizeWithAspect. That is valid because
			// the class is sealed.
			return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='SizeWithAspect']/method[@name='hashCode' and count(parameter)=0]"
		[Register ("hashCode", "()I", "")]
		public sealed override unsafe int GetHashCode ()
		{
			// Comes from the Java hashCode, so it agrees with the Java equals behind Equals.
			const string __id = "hashCode.()I";
			return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='SizeWithAspect']/method[@name='toString' and count(parameter)=0]"
		[Register ("toString", "()Ljava/lang/String;", "")]
		public sealed override unsafe string ToString ()
		{
			// Returns the Java toString text as a managed string and releases its local reference.
			const string __id = "toString.()Ljava/lang/String;";
			return JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
		/// <summary>
		/// The single JNI class and method table used by the constructor and by every member of
		/// this type.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/geometry/SizeWithAspect", typeof (global::Evsanix.DataCapture.Core.Common.Geometry.SizeWithAspect));
	}
}
