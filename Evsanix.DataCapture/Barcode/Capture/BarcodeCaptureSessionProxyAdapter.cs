/*
 * Wraps a Java adapter that pairs a native barcode-capture session with a proxy cache, and exposes
 * the session's frame sequence id, newly localized and newly recognized barcodes, reset and JSON
 * output. Instances either wrap an existing Java reference or create a new Java object through the
 * two-argument constructor. In the second case the Java object is allocated, its handle attached,
 * and only then its constructor run. Each member then follows one pattern: cache the JNI method ID
 * in a static field on first use, call the Java method on this object's handle, and convert the
 * result to a .NET value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Android.Runtime;
using Java.Interop;

using Com.Evsanix.Datacapture.Barcode.Internal.Module.Capture;
using Com.Evsanix.Datacapture.Tools.Internal.Sdk;

namespace Evsanix.DataCapture.Barcode.Capture {
	/// <summary>
	/// Internal and sealed managed peer. The Java class in the attribute already exists, so no Java
	/// callable wrapper is produced for it.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/capture/BarcodeCaptureSessionProxyAdapter", DoNotGenerateAcw=true)]
	internal sealed class BarcodeCaptureSessionProxyAdapter : global::Java.Lang.Object {

		/// <summary>
		/// Class handle from _members. Each GetMethodID below resolves its method name and
		/// signature against it.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Shared member table; every instance reports the same Java class to the runtime.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Target class of the nonvirtual calls, used when the runtime type is not ThresholdType.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type from _members that each member compares with GetType() before choosing how
		/// to call Java.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java reference that already exists instead of creating one. transfer states who
		/// owns that reference afterwards.
		/// </summary>
		internal BarcodeCaptureSessionProxyAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Static table keyed by the Java class's JNI name and this type. The type initializer
		/// creates it before any member here runs.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/capture/BarcodeCaptureSessionProxyAdapter", typeof (BarcodeCaptureSessionProxyAdapter));

		/// <summary>
		/// Creates a new Java adapter around the given session and proxy cache. The base call
		/// leaves the handle at zero so the steps below can set it.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCaptureSession;Lcom/evsanix/datacapture/tools/internal/sdk/ProxyCache;)V", "")]
		public unsafe BarcodeCaptureSessionProxyAdapter (global::Com.Evsanix.Datacapture.Barcode.Internal.Module.Capture.NativeBarcodeCaptureSession _NativeBarcodeCaptureSession, global::Com.Evsanix.Datacapture.Tools.Internal.Sdk.IProxyCache proxyCache)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a handle is already present, which happens when the Java side
			// created the object and this peer is only being attached.
			if (Handle != IntPtr.Zero)
				return;

			var __args = stackalloc JniArgumentValue [2];
			// A null session becomes a null Java reference. A non-null one is passed by its handle
			// after the cast to Java.Lang.Object.
			__args [0] = new JniArgumentValue ((_NativeBarcodeCaptureSession == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _NativeBarcodeCaptureSession).Handle);
			// The proxy cache is typed as an interface, so it must be backed by a Java.Lang.Object
			// for this cast to succeed; null is passed as a null reference.
			__args [1] = new JniArgumentValue ((proxyCache == null) ? IntPtr.Zero : ((global::Java.Lang.Object) proxyCache).Handle);
			// Allocates the Java object for the constructor signature and runtime type. The
			// constructor itself has not run yet.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCaptureSession;Lcom/evsanix/datacapture/tools/internal/sdk/ProxyCache;)V", GetType (), __args);
			// Attaching the handle first lets FinishCreateInstance run the constructor on this
			// very object. TransferLocalRef hands the allocation's local reference to the wrapper.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor with the same argument array, leaving the adapter ready
			// for use.
			_members.InstanceMethods.FinishCreateInstance ("(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCaptureSession;Lcom/evsanix/datacapture/tools/internal/sdk/ProxyCache;)V", this, __args);
		}


		/// <summary>
		/// ID of getFrameSequenceId. It is zero until the first read, and a concurrent first read
		/// only repeats the lookup.
		/// </summary>
		static IntPtr id_getFrameSequenceId;
		public unsafe long FrameSequenceId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureSessionProxyAdapter']/method[@name='getFrameSequenceId' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getFrameSequenceId", "()J", "")]
			get {
				if (id_getFrameSequenceId == IntPtr.Zero)
					id_getFrameSequenceId = JNIEnv.GetMethodID (class_ref, "getFrameSequenceId", "()J");
				try {

					// Virtual call when the runtime type is exactly this type; otherwise
					// ThresholdClass's method runs directly, so a managed override cannot
					// intercept and recurse. "()J" returns a long, used as is.
					if (((object) this).GetType () == ThresholdType)
						return JNIEnv.CallLongMethod (((global::Java.Lang.Object) this).Handle, id_getFrameSequenceId);
					else
						return JNIEnv.CallNonvirtualLongMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_getFrameSequenceId);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached ID for getNewlyLocalizedBarcodes, shared by all adapter instances.
		/// </summary>
		static IntPtr id_getNewlyLocalizedBarcodes;
		public unsafe global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Barcode.Data.LocalizedOnlyBarcode> NewlyLocalizedBarcodes {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureSessionProxyAdapter']/method[@name='getNewlyLocalizedBarcodes' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getNewlyLocalizedBarcodes", "()Ljava/util/List;", "")]
			get {
				if (id_getNewlyLocalizedBarcodes == IntPtr.Zero)
					id_getNewlyLocalizedBarcodes = JNIEnv.GetMethodID (class_ref, "getNewlyLocalizedBarcodes", "()Ljava/util/List;");
				try {

					// The returned java.util.List is wrapped as an IList of LocalizedOnlyBarcode,
					// and the wrapper takes over the local reference. A null list gives null.
					if (((object) this).GetType () == ThresholdType)
						return global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Barcode.Data.LocalizedOnlyBarcode>.FromJniHandle (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getNewlyLocalizedBarcodes), JniHandleOwnership.TransferLocalRef);
					else
						return global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Barcode.Data.LocalizedOnlyBarcode>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object) this).Handle, ThresholdClass, id_getNewlyLocalizedBarcodes), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached ID for getNewlyRecognizedBarcodes, filled on the first read.
		/// </summary>
		static IntPtr id_getNewlyRecognizedBarcodes;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureSessionProxyAdapter']/method[@name='getNewlyRecognizedBarcodes' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Barcode.Data.Barcode> NewlyRecognizedBarcodes {
			[global::Android.Runtime.Register ("getNewlyRecognizedBarcodes", "()Ljava/util/List;", "")]
			get {
				if (id_getNewlyRecognizedBarcodes == IntPtr.Zero)
					id_getNewlyRecognizedBarcodes = JNIEnv.GetMethodID (class_ref, "getNewlyRecognizedBarcodes", "()Ljava/util/List;");
				try {

					// Same wrapping as for localized barcodes, with Barcode as the managed element
					// type.
					if (((object) this).GetType () == ThresholdType)
						return global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Barcode.Data.Barcode>.FromJniHandle (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getNewlyRecognizedBarcodes), JniHandleOwnership.TransferLocalRef);
					else
						return global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Barcode.Data.Barcode>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object) this).Handle, ThresholdClass, id_getNewlyRecognizedBarcodes), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached ID for reset, shared across instances.
		/// </summary>
		static IntPtr id_reset;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureSessionProxyAdapter']/method[@name='reset' and count(parameter)=0]"
		[global::Android.Runtime.Register ("reset", "()V", "")]
		public unsafe void Reset ()
		{
			if (id_reset == IntPtr.Zero)
				id_reset = JNIEnv.GetMethodID (class_ref, "reset", "()V");
			try {

				// Calls reset with no arguments or result; any state it clears belongs to the Java
				// object.
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_reset);
				else
					JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_reset);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for toJson, filled on the first call.
		/// </summary>
		static IntPtr id_toJson;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureSessionProxyAdapter']/method[@name='toJson' and count(parameter)=0]"
		[global::Android.Runtime.Register ("toJson", "()Ljava/lang/String;", "")]
		public unsafe string ToJson ()
		{
			if (id_toJson == IntPtr.Zero)
				id_toJson = JNIEnv.GetMethodID (class_ref, "toJson", "()Ljava/lang/String;");
			try {

				// The Java string is converted to a .NET string and its local reference is
				// released by GetString. A null result yields null.
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_toJson), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object) this).Handle, ThresholdClass, id_toJson), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
