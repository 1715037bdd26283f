/*
 * Wraps a Java adapter that pairs native barcode-capture settings with a proxy cache. It lets .NET
 * read the enabled symbologies, enable a whole set or one symbology, and fetch per-symbology
 * settings. A new Java object is made by allocating it, attaching its handle, then running its
 * constructor. Every member caches its JNI method ID in a static field on first use and then calls
 * Java on this object's handle. Arguments are turned into Java handles first: a set becomes a
 * temporary local reference that is deleted afterwards, and a symbology is passed by its own
 * handle.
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
	/// Internal, sealed managed peer of an existing Java class, so the Android build emits no Java
	/// wrapper for it.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/capture/BarcodeCaptureSettingsProxyAdapter", DoNotGenerateAcw=true)]
	internal sealed class BarcodeCaptureSettingsProxyAdapter : global::Java.Lang.Object {

		/// <summary>
		/// Class handle from _members that all method-ID lookups in this type use.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// One shared table for all instances, matching the Java class used for the lookups.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Class whose own method bodies the nonvirtual branch calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type compared with GetType() in each member to pick virtual or nonvirtual
		/// dispatch.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java settings adapter reference; transfer says whether this object
		/// takes ownership of it.
		/// </summary>
		internal BarcodeCaptureSettingsProxyAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Created by the type initializer from the Java class name and this type, before any
		/// member runs.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/capture/BarcodeCaptureSettingsProxyAdapter", typeof (BarcodeCaptureSettingsProxyAdapter));

		/// <summary>
		/// Builds a new Java adapter from the native settings and the proxy cache. The base call
		/// leaves the handle at zero for the steps below.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCaptureSettings;Lcom/evsanix/datacapture/tools/internal/sdk/ProxyCache;)V", "")]
		public unsafe BarcodeCaptureSettingsProxyAdapter (global::Com.Evsanix.Datacapture.Barcode.Internal.Module.Capture.NativeBarcodeCaptureSettings _NativeBarcodeCaptureSettings, global::Com.Evsanix.Datacapture.Tools.Internal.Sdk.IProxyCache proxyCache)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object exists and only this peer is
			// being attached, so nothing new is created.
			if (Handle != IntPtr.Zero)
				return;

			var __args = stackalloc JniArgumentValue [2];
			// A null settings object is sent as a null reference; otherwise its handle is passed
			// after the cast to Java.Lang.Object.
			__args [0] = new JniArgumentValue ((_NativeBarcodeCaptureSettings == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _NativeBarcodeCaptureSettings).Handle);
			// The interface-typed cache must be a Java.Lang.Object for the cast to succeed. Null
			// passes as a null reference.
			__args [1] = new JniArgumentValue ((proxyCache == null) ? IntPtr.Zero : ((global::Java.Lang.Object) proxyCache).Handle);
			// Allocates the Java object for the constructor signature without running the
			// constructor.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCaptureSettings;Lcom/evsanix/datacapture/tools/internal/sdk/ProxyCache;)V", GetType (), __args);
			// The handle is attached before the constructor runs, because FinishCreateInstance
			// calls it on this object; the wrapper takes over the local reference.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor with the same arguments to finish the object.
			_members.InstanceMethods.FinishCreateInstance ("(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCaptureSettings;Lcom/evsanix/datacapture/tools/internal/sdk/ProxyCache;)V", this, __args);
		}


		/// <summary>
		/// ID of getEnabledSymbologies, zero until the first read.
		/// </summary>
		static IntPtr id_getEnabledSymbologies;
		/// <summary>
		/// The Java getter returns a java.util.Set, which is exposed here as an ICollection of
		/// Symbology.
		/// </summary>
		public unsafe global::System.Collections.Generic.ICollection<global::Evsanix.DataCapture.Barcode.Data.Symbology> EnabledSymbologies {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureSettingsProxyAdapter']/method[@name='getEnabledSymbologies' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getEnabledSymbologies", "()Ljava/util/Set;", "")]
			get {
				if (id_getEnabledSymbologies == IntPtr.Zero)
					id_getEnabledSymbologies = JNIEnv.GetMethodID (class_ref, "getEnabledSymbologies", "()Ljava/util/Set;");
				try {

					// JavaSet.FromJniHandle wraps the returned set and takes over its local
					// reference. A null Java set gives null.
					if (((object) this).GetType () == ThresholdType)
						return global::Android.Runtime.JavaSet<global::Evsanix.DataCapture.Barcode.Data.Symbology>.FromJniHandle (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getEnabledSymbologies), JniHandleOwnership.TransferLocalRef);
					else
						return global::Android.Runtime.JavaSet<global::Evsanix.DataCapture.Barcode.Data.Symbology>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object) this).Handle, ThresholdClass, id_getEnabledSymbologies), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached ID for enableSymbologies, looked up on the first call.
		/// </summary>
		static IntPtr id_enableSymbologies_Ljava_util_Set_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureSettingsProxyAdapter']/method[@name='enableSymbologies' and count(parameter)=1 and parameter[1][@type='java.util.Set']]"
		[global::Android.Runtime.Register ("enableSymbologies", "(Ljava/util/Set;)V", "")]
		public unsafe void EnableSymbologies (global::System.Collections.Generic.ICollection<global::Evsanix.DataCapture.Barcode.Data.Symbology> symbologies)
		{
			if (id_enableSymbologies_Ljava_util_Set_ == IntPtr.Zero)
				id_enableSymbologies_Ljava_util_Set_ = JNIEnv.GetMethodID (class_ref, "enableSymbologies", "(Ljava/util/Set;)V");
			// Turns the managed collection into a local reference to a Java Set. This happens
			// before the try block, so the finally deletes only a reference that was actually
			// created.
			IntPtr native_p0 = global::Android.Runtime.JavaSet<global::Evsanix.DataCapture.Barcode.Data.Symbology>.ToLocalJniHandle (symbologies);
			try {
				JValue* __args = stackalloc JValue [1];
				// The set handle is the single argument the "(Ljava/util/Set;)V" signature
				// expects.
				__args [0] = new JValue (native_p0);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_enableSymbologies_Ljava_util_Set_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_enableSymbologies_Ljava_util_Set_, __args);
			} finally {
				// Releases the temporary set reference whether the Java call returned or threw, so
				// repeated calls do not pile up local references.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached ID for enableSymbology, whose signature takes a Symbology object and a boolean.
		/// </summary>
		static IntPtr id_enableSymbology_Lcom_evsanix_datacapture_barcode_data_Symbology_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureSettingsProxyAdapter']/method[@name='enableSymbology' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.barcode.data.Symbology'] and parameter[2][@type='boolean']]"
		[global::Android.Runtime.Register ("enableSymbology", "(Lcom/evsanix/datacapture/barcode/data/Symbology;Z)V", "")]
		public unsafe void EnableSymbology (global::Evsanix.DataCapture.Barcode.Data.Symbology symbology, bool enabled)
		{
			if (id_enableSymbology_Lcom_evsanix_datacapture_barcode_data_Symbology_Z == IntPtr.Zero)
				id_enableSymbology_Lcom_evsanix_datacapture_barcode_data_Symbology_Z = JNIEnv.GetMethodID (class_ref, "enableSymbology", "(Lcom/evsanix/datacapture/barcode/data/Symbology;Z)V");
			try {
				JValue* __args = stackalloc JValue [2];
				// The symbology goes to Java as its object handle, and the flag goes as a JNI
				// boolean, in that order. For example, a symbology with enabled false becomes two
				// slots: the symbology's handle, then false.
				__args [0] = new JValue (symbology);
				__args [1] = new JValue (enabled);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_enableSymbology_Lcom_evsanix_datacapture_barcode_data_Symbology_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_enableSymbology_Lcom_evsanix_datacapture_barcode_data_Symbology_Z, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for getSymbologySettings, shared by all instances.
		/// </summary>
		static IntPtr id_getSymbologySettings_Lcom_evsanix_datacapture_barcode_data_Symbology_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureSettingsProxyAdapter']/method[@name='getSymbologySettings' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.barcode.data.Symbology']]"
		[global::Android.Runtime.Register ("getSymbologySettings", "(Lcom/evsanix/datacapture/barcode/data/Symbology;)Lcom/evsanix/datacapture/barcode/capture/SymbologySettings;", "")]
		public unsafe global::Evsanix.DataCapture.Barcode.Capture.SymbologySettings GetSymbologySettings (global::Evsanix.DataCapture.Barcode.Data.Symbology symbology)
		{
			if (id_getSymbologySettings_Lcom_evsanix_datacapture_barcode_data_Symbology_ == IntPtr.Zero)
				id_getSymbologySettings_Lcom_evsanix_datacapture_barcode_data_Symbology_ = JNIEnv.GetMethodID (class_ref, "getSymbologySettings", "(Lcom/evsanix/datacapture/barcode/data/Symbology;)Lcom/evsanix/datacapture/barcode/capture/SymbologySettings;");
			try {
				JValue* __args = stackalloc JValue [1];
				// The requested symbology is passed by its Java handle as the only argument.
				__args [0] = new JValue (symbology);

				// GetObject wraps the returned SymbologySettings and takes over its local
				// reference. A null Java result yields null.
				if (((object) this).GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Capture.SymbologySettings> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getSymbologySettings_Lcom_evsanix_datacapture_barcode_data_Symbology_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Capture.SymbologySettings> (JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object) this).Handle, ThresholdClass, id_getSymbologySettings_Lcom_evsanix_datacapture_barcode_data_Symbology_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}
}
