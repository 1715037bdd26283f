/*
 * Wraps a Java adapter that pairs native symbology settings with a proxy cache, and exposes one
 * symbology's settings to .NET. These are its active symbol counts, color-inverted and enabled
 * flags, enabled extensions, the symbology itself, per-extension switches and JSON output. A new
 * Java object is created in three steps: allocate it, attach its handle, then run its constructor.
 * Each member caches its JNI method ID in a static field on first use and calls Java on this
 * object's handle. Managed sets and strings are first turned into temporary Java local references.
 * Each one is deleted in a finally block once the call returns or throws.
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
	/// Internal and sealed managed peer of an existing Java class, so no Java wrapper is produced
	/// for it.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/capture/SymbologySettingsProxyAdapter", DoNotGenerateAcw=true)]
	internal sealed class SymbologySettingsProxyAdapter : global::Java.Lang.Object {

		/// <summary>
		/// Class handle from _members, used for each method-ID lookup in this type.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Shared member table, so all instances resolve members against the same Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Class whose own implementation the nonvirtual branch invokes.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type checked against GetType() in every member before each Java call.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer decides whether this object owns it
		/// afterwards.
		/// </summary>
		internal SymbologySettingsProxyAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Created by the type initializer, so class_ref, ThresholdClass and ThresholdType are
		/// usable from the first member call.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/capture/SymbologySettingsProxyAdapter", typeof (SymbologySettingsProxyAdapter));

		/// <summary>
		/// Creates a new Java adapter for the given native symbology settings and proxy cache. The
		/// base call leaves the handle at zero so the steps below set it.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeSymbologySettings;Lcom/evsanix/datacapture/tools/internal/sdk/ProxyCache;)V", "")]
		public unsafe SymbologySettingsProxyAdapter (global::Com.Evsanix.Datacapture.Barcode.Internal.Module.Capture.NativeSymbologySettings _NativeSymbologySettings, global::Com.Evsanix.Datacapture.Tools.Internal.Sdk.IProxyCache proxyCache)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when the Java object already exists and this peer is only being
			// attached, so no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			var __args = stackalloc JniArgumentValue [2];
			// A null settings argument is sent as a null Java reference; a non-null one is passed
			// by its handle after the cast to Java.Lang.Object.
			__args [0] = new JniArgumentValue ((_NativeSymbologySettings == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _NativeSymbologySettings).Handle);
			// The interface-typed cache must be backed by a Java.Lang.Object, or the cast throws
			// before anything is allocated. Null passes as a null reference.
			__args [1] = new JniArgumentValue ((proxyCache == null) ? IntPtr.Zero : ((global::Java.Lang.Object) proxyCache).Handle);
			// Allocates the Java object for this constructor signature; its constructor has not
			// run yet.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeSymbologySettings;Lcom/evsanix/datacapture/tools/internal/sdk/ProxyCache;)V", GetType (), __args);
			// Setting the handle first is required, because FinishCreateInstance runs the
			// constructor on this object. TransferLocalRef gives the allocation's local reference
			// to the wrapper.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor with the same argument array, which completes the adapter.
			_members.InstanceMethods.FinishCreateInstance ("(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeSymbologySettings;Lcom/evsanix/datacapture/tools/internal/sdk/ProxyCache;)V", this, __args);
		}


		/// <summary>
		/// The getter and setter of ActiveSymbolCounts each cache their own ID, so reading and
		/// writing look up separately on first use.
		/// </summary>
		static IntPtr id_getActiveSymbolCounts;
		static IntPtr id_setActiveSymbolCounts_Ljava_util_Set_;
		/// <summary>
		/// Symbol counts cross JNI as a java.util.Set of java.lang.Short objects, not as .NET
		/// shorts, so callers build the collection from Java.Lang.Short values.
		/// </summary>
		public unsafe global::System.Collections.Generic.ICollection<global::Java.Lang.Short> ActiveSymbolCounts {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='SymbologySettingsProxyAdapter']/method[@name='getActiveSymbolCounts' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getActiveSymbolCounts", "()Ljava/util/Set;", "")]
			get {
				if (id_getActiveSymbolCounts == IntPtr.Zero)
					id_getActiveSymbolCounts = JNIEnv.GetMethodID (class_ref, "getActiveSymbolCounts", "()Ljava/util/Set;");
				try {

					// FromJniHandle wraps the returned set as an ICollection of Short and takes
					// over its local reference. A null Java set gives null.
					if (((object) this).GetType () == ThresholdType)
						return global::Android.Runtime.JavaSet<global::Java.Lang.Short>.FromJniHandle (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getActiveSymbolCounts), JniHandleOwnership.TransferLocalRef);
					else
						return global::Android.Runtime.JavaSet<global::Java.Lang.Short>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object) this).Handle, ThresholdClass, id_getActiveSymbolCounts), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='SymbologySettingsProxyAdapter']/method[@name='setActiveSymbolCounts' and count(parameter)=1 and parameter[1][@type='java.util.Set']]"
			[global::Android.Runtime.Register ("setActiveSymbolCounts", "(Ljava/util/Set;)V", "")]
			set {
				if (id_setActiveSymbolCounts_Ljava_util_Set_ == IntPtr.Zero)
					id_setActiveSymbolCounts_Ljava_util_Set_ = JNIEnv.GetMethodID (class_ref, "setActiveSymbolCounts", "(Ljava/util/Set;)V");
				// Converts the assigned collection into a local reference to a Java Set before the
				// try block, so the finally only deletes a reference that was created. For
				// example, assigning a collection holding Short values 8 and 10 produces one set
				// handle, which is passed as the single argument and then deleted.
				IntPtr native_value = global::Android.Runtime.JavaSet<global::Java.Lang.Short>.ToLocalJniHandle (value);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_value);
					if (((object) this).GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setActiveSymbolCounts_Ljava_util_Set_, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_setActiveSymbolCounts_Ljava_util_Set_, __args);
				} finally {
					// Deletes the temporary set reference whether setActiveSymbolCounts returned
					// or threw, so repeated assignments do not pile up local references.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Separate cached IDs for isColorInvertedEnabled and setColorInvertedEnabled.
		/// </summary>
		static IntPtr id_isColorInvertedEnabled;
		static IntPtr id_setColorInvertedEnabled_Z;
		public unsafe bool ColorInvertedEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='SymbologySettingsProxyAdapter']/method[@name='isColorInvertedEnabled' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isColorInvertedEnabled", "()Z", "")]
			get {
				if (id_isColorInvertedEnabled == IntPtr.Zero)
					id_isColorInvertedEnabled = JNIEnv.GetMethodID (class_ref, "isColorInvertedEnabled", "()Z");
				try {

					// Virtual call when the runtime type is exactly this type; otherwise
					// ThresholdClass's own method runs. "()Z" returns a boolean, used as is.
					if (((object) this).GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_isColorInvertedEnabled);
					else
						return JNIEnv.CallNonvirtualBooleanMethod(((global::Java.Lang.Object) this).Handle, ThresholdClass, id_isColorInvertedEnabled);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='SymbologySettingsProxyAdapter']/method[@name='setColorInvertedEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[global::Android.Runtime.Register ("setColorInvertedEnabled", "(Z)V", "")]
			set {
				if (id_setColorInvertedEnabled_Z == IntPtr.Zero)
					id_setColorInvertedEnabled_Z = JNIEnv.GetMethodID (class_ref, "setColorInvertedEnabled", "(Z)V");
				try {
					JValue* __args = stackalloc JValue [1];
					// The new flag fills the one boolean slot of the "(Z)V" signature.
					__args [0] = new JValue (value);
					if (((object) this).GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setColorInvertedEnabled_Z, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_setColorInvertedEnabled_Z, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached IDs for isEnabled and setEnabled. They are separate from any other class's fields
		/// of the same name, because they are static members of this type.
		/// </summary>
		static IntPtr id_isEnabled;
		static IntPtr id_setEnabled_Z;
		public unsafe bool Enabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='SymbologySettingsProxyAdapter']/method[@name='isEnabled' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isEnabled", "()Z", "")]
			get {
				if (id_isEnabled == IntPtr.Zero)
					id_isEnabled = JNIEnv.GetMethodID (class_ref, "isEnabled", "()Z");
				try {

					// Reads the symbology's enabled flag from Java with no arguments.
					if (((object) this).GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_isEnabled);
					else
						return JNIEnv.CallNonvirtualBooleanMethod(((global::Java.Lang.Object) this).Handle, ThresholdClass, id_isEnabled);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='SymbologySettingsProxyAdapter']/method[@name='setEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[global::Android.Runtime.Register ("setEnabled", "(Z)V", "")]
			set {
				if (id_setEnabled_Z == IntPtr.Zero)
					id_setEnabled_Z = JNIEnv.GetMethodID (class_ref, "setEnabled", "(Z)V");
				try {
					JValue* __args = stackalloc JValue [1];
					// The flag is passed as a single JNI boolean to setEnabled.
					__args [0] = new JValue (value);
					if (((object) this).GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setEnabled_Z, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_setEnabled_Z, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// ID of getEnabledExtensions, zero until the first read.
		/// </summary>
		static IntPtr id_getEnabledExtensions;
		public unsafe global::System.Collections.Generic.ICollection<string> EnabledExtensions {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='SymbologySettingsProxyAdapter']/method[@name='getEnabledExtensions' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getEnabledExtensions", "()Ljava/util/Set;", "")]
			get {
				if (id_getEnabledExtensions == IntPtr.Zero)
					id_getEnabledExtensions = JNIEnv.GetMethodID (class_ref, "getEnabledExtensions", "()Ljava/util/Set;");
				try {

					// The returned java.util.Set is wrapped as an ICollection of string, and the
					// wrapper takes over the local reference. A null Java set gives null.
					if (((object) this).GetType () == ThresholdType)
						return global::Android.Runtime.JavaSet<string>.FromJniHandle (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getEnabledExtensions), JniHandleOwnership.TransferLocalRef);
					else
						return global::Android.Runtime.JavaSet<string>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object) this).Handle, ThresholdClass, id_getEnabledExtensions), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached ID for getSymbology, shared by all instances.
		/// </summary>
		static IntPtr id_getSymbology;
		public unsafe global::Evsanix.DataCapture.Barcode.Data.Symbology Symbology {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='SymbologySettingsProxyAdapter']/method[@name='getSymbology' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getSymbology", "()Lcom/evsanix/datacapture/barcode/data/Symbology;", "")]
			get {
				if (id_getSymbology == IntPtr.Zero)
					id_getSymbology = JNIEnv.GetMethodID (class_ref, "getSymbology", "()Lcom/evsanix/datacapture/barcode/data/Symbology;");
				try {

					// GetObject wraps the returned Symbology and takes over its local reference. A
					// null Java result yields null.
					if (((object) this).GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Data.Symbology> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getSymbology), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Data.Symbology> (JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object) this).Handle, ThresholdClass, id_getSymbology), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached ID for isExtensionEnabled, which takes a Java string and returns a boolean.
		/// </summary>
		static IntPtr id_isExtensionEnabled_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='SymbologySettingsProxyAdapter']/method[@name='isExtensionEnabled' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("isExtensionEnabled", "(Ljava/lang/String;)Z", "")]
		public unsafe bool IsExtensionEnabled (string @extension)
		{
			if (id_isExtensionEnabled_Ljava_lang_String_ == IntPtr.Zero)
				id_isExtensionEnabled_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "isExtensionEnabled", "(Ljava/lang/String;)Z");
			// Creates a Java string for the extension name as a local reference. It is made before
			// the try block, so the finally deletes only a reference that exists.
			IntPtr native_p0 = JNIEnv.NewString (@extension);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				bool __result;
				if (((object) this).GetType () == ThresholdType)
					__result = JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_isExtensionEnabled_Ljava_lang_String_, __args);
				else
					__result = JNIEnv.CallNonvirtualBooleanMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_isExtensionEnabled_Ljava_lang_String_, __args);
				// The result was stored in __result by whichever branch ran. The string reference
				// is still released by the finally after this return.
				return __result;
			} finally {
				// Frees the temporary Java string whether the call returned or threw.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached ID for setExtensionEnabled, whose signature takes a string and a boolean in that
		/// order.
		/// </summary>
		static IntPtr id_setExtensionEnabled_Ljava_lang_String_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='SymbologySettingsProxyAdapter']/method[@name='setExtensionEnabled' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[global::Android.Runtime.Register ("setExtensionEnabled", "(Ljava/lang/String;Z)V", "")]
		public unsafe void SetExtensionEnabled (string @extension, bool enabled)
		{
			if (id_setExtensionEnabled_Ljava_lang_String_Z == IntPtr.Zero)
				id_setExtensionEnabled_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "setExtensionEnabled", "(Ljava/lang/String;Z)V");
			IntPtr native_p0 = JNIEnv.NewString (@extension);
			try {
				JValue* __args = stackalloc JValue [2];
				// Argument order follows "(Ljava/lang/String;Z)V": the extension name's string
				// handle first, then the flag. For example, enabling an extension sends its string
				// handle and true.
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (enabled);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setExtensionEnabled_Ljava_lang_String_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_setExtensionEnabled_Ljava_lang_String_Z, __args);
			} finally {
				// Releases the temporary Java string once the call is done, including when it
				// throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached ID for toJson, filled on the first call.
		/// </summary>
		static IntPtr id_toJson;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='SymbologySettingsProxyAdapter']/method[@name='toJson' and count(parameter)=0]"
		[global::Android.Runtime.Register ("toJson", "()Ljava/lang/String;", "")]
		public unsafe string ToJson ()
		{
			if (id_toJson == IntPtr.Zero)
				id_toJson = JNIEnv.GetMethodID (class_ref, "toJson", "()Ljava/lang/String;");
			try {

				// GetString converts the returned java.lang.String to a .NET string and releases
				// the local reference. A null Java string yields null.
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_toJson), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object) this).Handle, ThresholdClass, id_toJson), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
