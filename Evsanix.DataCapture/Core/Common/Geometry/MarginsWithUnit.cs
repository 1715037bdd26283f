/*
 * Wraps a Java value object that holds four FloatWithUnit margins: left, top, right and bottom.
 * The public constructor builds the Java object through JNI and binds it to this peer. Each
 * property then calls the matching Java getter, so no values are stored on the managed side.
 * Equals, GetHashCode and ToString forward to the Java equals, hashCode and toString, so
 * comparison and text follow whatever the Java class defines.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Common.Geometry {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='MarginsWithUnit']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/common/geometry/MarginsWithUnit", DoNotGenerateAcw=true)]
	public sealed class MarginsWithUnit : global::Java.Lang.Object {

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
		/// Wraps a MarginsWithUnit that already exists on the Java side, such as one returned by
		/// MarginsWithUnitUtilsKt.MarginsWithUnit, instead of creating a new Java object.
		/// </summary>
		internal MarginsWithUnit (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		
		#pragma warning disable 0169

		#pragma warning restore 0169
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='MarginsWithUnit']/constructor[@name='MarginsWithUnit' and count(parameter)=4 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.FloatWithUnit'] and parameter[2][@type='com.evsanix.datacapture.core.common.geometry.FloatWithUnit'] and parameter[3][@type='com.evsanix.datacapture.core.common.geometry.FloatWithUnit'] and parameter[4][@type='com.evsanix.datacapture.core.common.geometry.FloatWithUnit']]"
		[Register (".ctor", "(Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;)V", "")]
		public unsafe MarginsWithUnit (global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit? left, global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit? top, global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit? right, global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit? bottom) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call above leaves the handle at zero, so this check normally passes. If a
			// handle is already present, returning early keeps that Java object instead of
			// creating a second one.
			if (Handle != IntPtr.Zero)
				return;

			// The signature takes four FloatWithUnit values and returns void. The slots in __args
			// below must follow its order: left, top, right, bottom.
			const string __id = "(Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;)V";
			try {
				// Holds one slot per constructor parameter. The memory is on the stack, so it is
				// only valid until this constructor returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// A null margin becomes a zero handle, that is, Java null. Whether the Java
				// constructor accepts null is decided on the Java side.
				__args [0] = new JniArgumentValue ((left == null) ? IntPtr.Zero : ((global::Java.Lang.Object) left).Handle);
				__args [1] = new JniArgumentValue ((top == null) ? IntPtr.Zero : ((global::Java.Lang.Object) top).Handle);
				__args [2] = new JniArgumentValue ((right == null) ? IntPtr.Zero : ((global::Java.Lang.Object) right).Handle);
				__args [3] = new JniArgumentValue ((bottom == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bottom).Handle);
				// Creates the Java object for the runtime type of this and returns a local
				// reference to it.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// The handle must be bound before FinishCreateInstance, which receives this and
				// works through its handle. The peer takes over the local reference.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction with the same id and arguments that were used to start
				// it.
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
			}
		}

		public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit Bottom {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='MarginsWithUnit']/method[@name='getBottom' and count(parameter)=0]"
			[Register ("getBottom", "()Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;", "")]
			get {
				// Calls the Java getBottom on every read; nothing is cached here. Store the result
				// in a local when it is needed more than once.
				const string __id = "getBottom.()Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;";
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit Left {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='MarginsWithUnit']/method[@name='getLeft' and count(parameter)=0]"
			[Register ("getLeft", "()Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;", "")]
			get {
				// Same pattern as Bottom: one JNI call per read, and the returned local reference
				// is given to the wrapper.
				const string __id = "getLeft.()Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;";
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit Right {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='MarginsWithUnit']/method[@name='getRight' and count(parameter)=0]"
			[Register ("getRight", "()Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;", "")]
			get {
				// Nonvirtual dispatch calls getRight as MarginsWithUnit declares it. That matches
				// here because the class is sealed.
				const string __id = "getRight.()Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;";
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit Top {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='MarginsWithUnit']/method[@name='getTop' and count(parameter)=0]"
			[Register ("getTop", "()Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;", "")]
			get {
				// Like the other getters, this crosses JNI on each access and wraps the returned
				// FloatWithUnit.
				const string __id = "getTop.()Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;";
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='MarginsWithUnit']/method[@name='equals' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[Register ("equals", "(Ljava/lang/Object;)Z", "")]
		public sealed override unsafe bool Equals (global::Java.Lang.Object? obj)
		{
			// Only a Java.Lang.Object peer can be compared, because its Java handle is what gets
			// passed. Equality is whatever the Java equals decides.
			const string __id = "equals.(Ljava/lang/Object;)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null obj is sent as Java null, so the Java equals handles the null case.
			__args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
			// A managed equality check therefore always needs one JNI round trip.
			return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='MarginsWithUnit']/method[@name='hashCode' and count(parameter)=0]"
		[Register ("hashCode", "()I", "")]
		public sealed override unsafe int GetHashCode ()
		{
			// Taken from the Java hashCode, so it stays consistent with the Java equals used by
			// Equals above.
			const string __id = "hashCode.()I";
			return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.geometry']/class[@name='MarginsWithUnit']/method[@name='toString' and count(parameter)=0]"
		[Register ("toString", "()Ljava/lang/String;", "")]
		public sealed override unsafe string ToString ()
		{
			// The text comes from the Java toString. Any change to its format happens on the Java
			// side.
			const string __id = "toString.()Ljava/lang/String;";
			return JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
		/// <summary>
		/// Shared by the constructor and every member. The JNI class name here must match the Java
		/// class exactly.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/geometry/MarginsWithUnit", typeof (global::Evsanix.DataCapture.Core.Common.Geometry.MarginsWithUnit));
	}
}
