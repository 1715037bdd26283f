/*
 * Wraps a Java adapter object built from a native barcode-capture object and a proxy cache, and
 * exposes its enabled flag and point of interest as .NET properties. Both properties work the same
 * way. On first use an accessor looks up the JNI method ID and caches it in a static field. It
 * then calls the Java getter or setter on this object's handle and converts any result. The static
 * _members table binds the type to its Java class and supplies the class handle used for those
 * lookups and for the nonvirtual calls. The handle is set by a constructor, so every accessor
 * depends on construction having finished.
 */
using System;
using System.Runtime.CompilerServices;

using Android.Runtime;
using Java.Interop;

using Com.Evsanix.Datacapture.Barcode.Internal.Module.Capture;
using Com.Evsanix.Datacapture.Tools.Internal.Sdk;

namespace Evsanix.DataCapture.Barcode.Capture {
	/// <summary>
	/// Managed peer of the Java class named in the attribute. DoNotGenerateAcw tells the Android
	/// build not to emit a Java callable wrapper, because the Java class already exists on the Java
	/// side.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/capture/BarcodeCaptureProxyAdapter", DoNotGenerateAcw=true)]
	internal sealed class BarcodeCaptureProxyAdapter : global::Java.Lang.Object {

		/// <summary>
		/// JNI class reference taken from _members. Every GetMethodID lookup in this type is made
		/// against it, so the method names and signatures below must exist on that Java class or
		/// the lookup fails.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the one static member table instead of a per-instance one, so runtime member
		/// resolution for any instance goes to the same Java class as the lookups here.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// The Java class whose own method bodies are called by the nonvirtual branch of each
		/// accessor.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The bound managed type; each accessor compares it with GetType() to choose between
		/// virtual and nonvirtual dispatch.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object. The transfer value says whether this wrapper takes over
		/// the given reference or leaves it with the caller.
		/// </summary>
		internal BarcodeCaptureProxyAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Created in the type initializer before any other member of the type runs. It ties this
		/// managed type to the Java class through its JNI name, and class_ref, ThresholdClass and
		/// ThresholdType are all read from it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/capture/BarcodeCaptureProxyAdapter", typeof (BarcodeCaptureProxyAdapter));

		/// <summary>
		/// Creates a new Java object through its two-argument constructor. The base call starts
		/// with no handle so the steps below can attach one.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCapture;Lcom/evsanix/datacapture/tools/internal/sdk/ProxyCache;)V", "")]
		public unsafe BarcodeCaptureProxyAdapter (global::Com.Evsanix.Datacapture.Barcode.Internal.Module.Capture.NativeBarcodeCapture _NativeBarcodeCapture, global::Com.Evsanix.Datacapture.Tools.Internal.Sdk.IProxyCache proxyCache)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle here means a Java object already exists and this peer is being
			// attached to it, so creating a second one is skipped.
			if (Handle != IntPtr.Zero)
				return;

			var __args = stackalloc JniArgumentValue [2];
			// A null argument reaches Java as a null reference. A non-null argument must be a
			// Java.Lang.Object, or the cast throws InvalidCastException before any Java object is
			// created.
			__args [0] = new JniArgumentValue ((_NativeBarcodeCapture == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _NativeBarcodeCapture).Handle);
			__args [1] = new JniArgumentValue ((proxyCache == null) ? IntPtr.Zero : ((global::Java.Lang.Object) proxyCache).Handle);
			// Allocates the Java instance for this constructor signature and the runtime type,
			// without running the constructor body yet.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCapture;Lcom/evsanix/datacapture/tools/internal/sdk/ProxyCache;)V", GetType (), __args);
			// The handle must be set before FinishCreateInstance, because running the Java
			// constructor on this object needs it. TransferLocalRef lets the wrapper take over the
			// local reference returned by the allocation.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor with the same two arguments, which completes the object so
			// the property accessors can be used.
			_members.InstanceMethods.FinishCreateInstance ("(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCapture;Lcom/evsanix/datacapture/tools/internal/sdk/ProxyCache;)V", this, __args);
		}


		/// <summary>
		/// Both IDs start at zero and are filled on first access, so later calls skip the lookup.
		/// Two threads accessing at the same time may both do the lookup, and each stores a usable
		/// ID.
		/// </summary>
		static IntPtr id_isEnabled;
		static IntPtr id_setEnabled_Z;
		/// <summary>
		/// Maps to the Java isEnabled/setEnabled pair. "()Z" means no arguments and a boolean
		/// result; "(Z)V" means one boolean argument and no result.
		/// </summary>
		public unsafe bool Enabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureProxyAdapter']/method[@name='isEnabled' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isEnabled", "()Z", "")]
			get {
				if (id_isEnabled == IntPtr.Zero)
					id_isEnabled = JNIEnv.GetMethodID (class_ref, "isEnabled", "()Z");
				try {

					// If the runtime type is exactly the bound type, the call is virtual. Any
					// other type calls ThresholdClass's method directly, so the Java body runs
					// instead of an override that would route back into managed code.
					if (((object) this).GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_isEnabled);
					else
						return JNIEnv.CallNonvirtualBooleanMethod(((global::Java.Lang.Object) this).Handle, ThresholdClass, id_isEnabled);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureProxyAdapter']/method[@name='setEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[global::Android.Runtime.Register ("setEnabled", "(Z)V", "")]
			set {
				if (id_setEnabled_Z == IntPtr.Zero)
					id_setEnabled_Z = JNIEnv.GetMethodID (class_ref, "setEnabled", "(Z)V");
				try {
					JValue* __args = stackalloc JValue [1];
					// The bool is packed into the single JNI argument slot that the "(Z)V"
					// signature expects.
					__args [0] = new JValue (value);
					if (((object) this).GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setEnabled_Z, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_setEnabled_Z, __args);
				} finally {
				}
			}
		}

		static IntPtr id_getPointOfInterest;
		static IntPtr id_setPointOfInterest_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_;
		/// <summary>
		/// Maps to getPointOfInterest/setPointOfInterest on the Java object. Values cross the
		/// boundary as Java PointWithUnit objects, not as copies of managed data.
		/// </summary>
		public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit PointOfInterest {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureProxyAdapter']/method[@name='getPointOfInterest' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getPointOfInterest", "()Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;", "")]
			get {
				if (id_getPointOfInterest == IntPtr.Zero)
					id_getPointOfInterest = JNIEnv.GetMethodID (class_ref, "getPointOfInterest", "()Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;");
				try {

					// GetObject takes over the local reference returned by the call and gives back
					// a managed PointWithUnit wrapper, or null when Java returns null.
					if (((object) this).GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getPointOfInterest), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit> (JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object) this).Handle, ThresholdClass, id_getPointOfInterest), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureProxyAdapter']/method[@name='setPointOfInterest' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.PointWithUnit']]"
			[global::Android.Runtime.Register ("setPointOfInterest", "(Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V", "")]
			set {
				if (id_setPointOfInterest_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ == IntPtr.Zero)
					id_setPointOfInterest_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ = JNIEnv.GetMethodID (class_ref, "setPointOfInterest", "(Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V");
				try {
					JValue* __args = stackalloc JValue [1];
					// The point is passed to setPointOfInterest as its Java object handle.
					__args [0] = new JValue (value);
					if (((object) this).GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setPointOfInterest_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_setPointOfInterest_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_, __args);
				} finally {
				}
			}
		}
	}
}
