/*
 * Converts barcode objects between two families of Java types through a Java singleton, forwarding
 * every call over JNI to the Java method named in that call's id string. The single-object
 * overloads pass the argument's handle, or IntPtr.Zero for null, and then wrap the returned local
 * reference in a managed peer. The collection overloads first marshal the managed list, set or
 * dictionary into a JNI local reference, call the method and wrap the result, and then release the
 * argument reference in a finally block. Callers get the instance from Instance and then call a
 * conversion; every member resolves its Java field or method through the shared _members table.
 */
using Android.Runtime;
using Com.Evsanix.Datacapture.Barcode.Internal.Module.Capture;
using Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Data;
using Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Data;
using Java.Interop;
using Java.Lang;
using Java.Util;
using Evsanix.DataCapture.Barcode.Capture;
using Evsanix.DataCapture.Barcode.Data;
using Evsanix.DataCapture.Barcode.Tracking.Data;
using System;
using System.Collections.Generic;
using System.Runtime.Versioning;

#nullable enable

namespace Com.Evsanix.Datacapture.Barcode.Internal.Sdk {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk']/class[@name='BarcodeNativeTypeFactory']"
	[Register ("com/evsanix/datacapture/barcode/internal/sdk/BarcodeNativeTypeFactory", DoNotGenerateAcw=true)]
	public sealed class BarcodeNativeTypeFactory : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk']/class[@name='BarcodeNativeTypeFactory']/field[@name='INSTANCE']"
		[Register ("INSTANCE")]
		public static global::Com.Evsanix.Datacapture.Barcode.Internal.Sdk.BarcodeNativeTypeFactory Instance {
			get {
				// Reads the static INSTANCE field of the Java class on every access and returns
				// the managed peer for that handle. TransferLocalRef lets GetObject take over the
				// local reference that the field read created, so callers have nothing to free.
				// The trailing ! only silences the nullable warning and does not check for null.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Internal.Sdk.BarcodeNativeTypeFactory> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/evsanix/datacapture/barcode/internal/sdk/BarcodeNativeTypeFactory;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Exposes the JNI class handle held by _members, hiding the base member of the same name
		/// so that code in this assembly resolves to this Java class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		/// <summary>
		/// Points the base Java.Lang.Object at this type's member table, so method and field
		/// lookups by id resolve against this Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, reports which Java class and managed type this wrapper
		/// binds, so the runtime can compare them with the actual type of the wrapped object.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object from its JNI handle, and the transfer value says whether
		/// the wrapper takes ownership of that reference. As the only constructor it is internal,
		/// so code outside the assembly cannot create instances and must use Instance.
		/// </summary>
		internal BarcodeNativeTypeFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk']/class[@name='BarcodeNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.barcode.internal.module.capture.NativeBarcodeCapture']]"
		[Register ("convert", "(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCapture;)Lcom/evsanix/datacapture/barcode/capture/BarcodeCapture;", "")]
		public unsafe global::Evsanix.DataCapture.Barcode.Capture.BarcodeCapture Convert (global::Com.Evsanix.Datacapture.Barcode.Internal.Module.Capture.NativeBarcodeCapture? source)
		{
			// The id joins the Java method name with its JNI signature, here one
			// NativeBarcodeCapture parameter returning a BarcodeCapture. _members looks the method
			// up by this exact text, so it must match the Java declaration or the call fails at
			// run time.
			const string __id = "convert.(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCapture;)Lcom/evsanix/datacapture/barcode/capture/BarcodeCapture;";
			// A one-slot argument buffer on the stack, which is why the method is unsafe; it lives
			// only for this call.
			var __args = stackalloc JniArgumentValue [1];
			// A null source is sent as IntPtr.Zero, which the Java method receives as null.
			// Otherwise the existing handle is lent, and no new reference is created.
			__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
			// The nonvirtual invocation runs this class's convert implementation directly on this
			// instance's handle. The result is a JNI local reference to the returned object.
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			// GetObject returns the managed peer for the returned handle and, with
			// TransferLocalRef, takes ownership of the local reference. The ! performs no check,
			// so a null Java result still reaches the caller as null.
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Capture.BarcodeCapture> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk']/class[@name='BarcodeNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.barcode.internal.module.capture.NativeBarcodeCaptureSettings']]"
		[Register ("convert", "(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCaptureSettings;)Lcom/evsanix/datacapture/barcode/capture/BarcodeCaptureSettings;", "")]
		public unsafe global::Evsanix.DataCapture.Barcode.Capture.BarcodeCaptureSettings Convert (global::Com.Evsanix.Datacapture.Barcode.Internal.Module.Capture.NativeBarcodeCaptureSettings? source)
		{
			// Follows the same steps as the NativeBarcodeCapture overload, for capture settings.
			// Each overload takes a different reference type, so a bare null argument is ambiguous
			// at compile time and needs a cast to choose one.
			const string __id = "convert.(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeBarcodeCaptureSettings;)Lcom/evsanix/datacapture/barcode/capture/BarcodeCaptureSettings;";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Capture.BarcodeCaptureSettings> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk']/class[@name='BarcodeNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.barcode.internal.module.capture.NativeSymbologySettings']]"
		[Register ("convert", "(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeSymbologySettings;)Lcom/evsanix/datacapture/barcode/capture/SymbologySettings;", "")]
		public unsafe global::Evsanix.DataCapture.Barcode.Capture.SymbologySettings Convert (global::Com.Evsanix.Datacapture.Barcode.Internal.Module.Capture.NativeSymbologySettings? source)
		{
			// Symbology settings variant; only the id string and the parameter and result types
			// differ from the overloads above.
			const string __id = "convert.(Lcom/evsanix/datacapture/barcode/internal/module/capture/NativeSymbologySettings;)Lcom/evsanix/datacapture/barcode/capture/SymbologySettings;";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Capture.SymbologySettings> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk']/class[@name='BarcodeNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.barcode.internal.sdk.data.NativeBarcode']]"
		[Register ("convert", "(Lcom/evsanix/datacapture/barcode/internal/sdk/data/NativeBarcode;)Lcom/evsanix/datacapture/barcode/data/Barcode;", "")]
		public unsafe global::Evsanix.DataCapture.Barcode.Data.Barcode Convert (global::Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Data.NativeBarcode? source)
		{
			// Converts one NativeBarcode into a Barcode, with the same null and ownership handling
			// as the overloads above.
			const string __id = "convert.(Lcom/evsanix/datacapture/barcode/internal/sdk/data/NativeBarcode;)Lcom/evsanix/datacapture/barcode/data/Barcode;";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Data.Barcode> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk']/class[@name='BarcodeNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.barcode.internal.sdk.data.NativeLocalizedOnlyBarcode']]"
		[Register ("convert", "(Lcom/evsanix/datacapture/barcode/internal/sdk/data/NativeLocalizedOnlyBarcode;)Lcom/evsanix/datacapture/barcode/data/LocalizedOnlyBarcode;", "")]
		public unsafe global::Evsanix.DataCapture.Barcode.Data.LocalizedOnlyBarcode Convert (global::Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Data.NativeLocalizedOnlyBarcode? source)
		{
			// Localized-only variant, which maps NativeLocalizedOnlyBarcode to
			// LocalizedOnlyBarcode.
			const string __id = "convert.(Lcom/evsanix/datacapture/barcode/internal/sdk/data/NativeLocalizedOnlyBarcode;)Lcom/evsanix/datacapture/barcode/data/LocalizedOnlyBarcode;";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Data.LocalizedOnlyBarcode> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk']/class[@name='BarcodeNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.barcode.tracking.data.TrackedBarcode']]"
		[Register ("convert", "(Lcom/evsanix/datacapture/barcode/tracking/data/TrackedBarcode;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/data/NativeTrackedBarcode;", "")]
		public unsafe global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Data.NativeTrackedBarcode Convert (global::Evsanix.DataCapture.Barcode.Tracking.Data.TrackedBarcode? source)
		{
			// The direction is reversed here: a TrackedBarcode goes in and the internal
			// NativeTrackedBarcode comes out, as the signature shows.
			const string __id = "convert.(Lcom/evsanix/datacapture/barcode/tracking/data/TrackedBarcode;)Lcom/evsanix/datacapture/barcode/tracking/internal/module/data/NativeTrackedBarcode;";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Data.NativeTrackedBarcode> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk']/class[@name='BarcodeNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.barcode.tracking.internal.module.data.NativeTrackedBarcode']]"
		[Register ("convert", "(Lcom/evsanix/datacapture/barcode/tracking/internal/module/data/NativeTrackedBarcode;)Lcom/evsanix/datacapture/barcode/tracking/data/TrackedBarcode;", "")]
		public unsafe global::Evsanix.DataCapture.Barcode.Tracking.Data.TrackedBarcode Convert (global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Data.NativeTrackedBarcode? source)
		{
			// Inverse of the overload above, turning a NativeTrackedBarcode back into a
			// TrackedBarcode.
			const string __id = "convert.(Lcom/evsanix/datacapture/barcode/tracking/internal/module/data/NativeTrackedBarcode;)Lcom/evsanix/datacapture/barcode/tracking/data/TrackedBarcode;";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Tracking.Data.TrackedBarcode> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk']/class[@name='BarcodeNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='java.util.HashMap&lt;java.lang.Integer, com.evsanix.datacapture.barcode.tracking.internal.module.data.NativeTrackedBarcode&gt;']]"
		[Register ("convert", "(Ljava/util/HashMap;)Ljava/util/Map;", "")]
		public unsafe IDictionary<global::Java.Lang.Integer, global::Evsanix.DataCapture.Barcode.Tracking.Data.TrackedBarcode> Convert (IDictionary<global::Java.Lang.Integer, global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Data.NativeTrackedBarcode>? source)
		{
			// The JNI signature takes a java.util.HashMap and returns a java.util.Map, so the
			// managed dictionary has to become a Java map before the call.
			const string __id = "convert.(Ljava/util/HashMap;)Ljava/util/Map;";
			// ToLocalJniHandle gives a JNI local reference to a Java map representing the
			// dictionary, or IntPtr.Zero for a null dictionary. This method owns that reference
			// and must delete it.
			IntPtr native_source = global::Android.Runtime.JavaDictionary<global::Java.Lang.Integer, global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Data.NativeTrackedBarcode>.ToLocalJniHandle (source);
			// The try/finally releases the argument reference even if the Java call throws. Leaked
			// local references pile up in the thread's JNI local reference table until the native
			// frame returns.
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_source);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			// FromJniHandle exposes the returned Java map as an IDictionary with Integer keys and
			// TrackedBarcode values, taking ownership of the result's local reference.
			return global::Android.Runtime.JavaDictionary<global::Java.Lang.Integer, global::Evsanix.DataCapture.Barcode.Tracking.Data.TrackedBarcode>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Deletes only the argument reference; the reference to the returned map already
				// belongs to FromJniHandle.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_source);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk']/class[@name='BarcodeNativeTypeFactory']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='java.util.Set&lt;java.lang.Short&gt;']]"
		[Register ("convert", "(Ljava/util/Set;)Ljava/util/HashSet;", "")]
		public unsafe global::Java.Util.HashSet? Convert (global::System.Collections.Generic.ICollection<global::Java.Lang.Short>? source)
		{
			// Takes a managed collection of Java Short values, sends it to Java as a Set, and
			// returns a java.util.HashSet.
			const string __id = "convert.(Ljava/util/Set;)Ljava/util/HashSet;";
			// Same ownership rule as the dictionary overload: the set reference created here is
			// freed in the finally block.
			IntPtr native_source = global::Android.Runtime.JavaSet<global::Java.Lang.Short>.ToLocalJniHandle (source);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_source);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// Unlike most conversions here, the result is declared nullable and has no !, so a
				// null Java result comes back as null and callers must check for it.
				return global::Java.Lang.Object.GetObject<global::Java.Util.HashSet> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_source);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk']/class[@name='BarcodeNativeTypeFactory']/method[@name='convertNativeBarcode' and count(parameter)=1 and parameter[1][@type='java.util.ArrayList&lt;com.evsanix.datacapture.barcode.internal.sdk.data.NativeBarcode&gt;']]"
		[Register ("convertNativeBarcode", "(Ljava/util/ArrayList;)Ljava/util/List;", "")]
		public unsafe IList<global::Evsanix.DataCapture.Barcode.Data.Barcode> ConvertNativeBarcode (IList<global::Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Data.NativeBarcode>? source)
		{
			// Converts a whole list in one JNI call; the Java method receives an ArrayList built
			// from the managed list and returns a java.util.List.
			const string __id = "convertNativeBarcode.(Ljava/util/ArrayList;)Ljava/util/List;";
			// Marshals the managed list into a Java list local reference, or IntPtr.Zero when
			// source is null.
			IntPtr native_source = global::Android.Runtime.JavaList<global::Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Data.NativeBarcode>.ToLocalJniHandle (source);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_source);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			// Exposes the returned Java list as an IList of Barcode and takes over its local
			// reference.
			return global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Barcode.Data.Barcode>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Frees the argument list reference whether the call returned or threw.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_source);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk']/class[@name='BarcodeNativeTypeFactory']/method[@name='convertNativeLocalizedOnlyBarcode' and count(parameter)=1 and parameter[1][@type='java.util.ArrayList&lt;com.evsanix.datacapture.barcode.internal.sdk.data.NativeLocalizedOnlyBarcode&gt;']]"
		[Register ("convertNativeLocalizedOnlyBarcode", "(Ljava/util/ArrayList;)Ljava/util/List;", "")]
		public unsafe IList<global::Evsanix.DataCapture.Barcode.Data.LocalizedOnlyBarcode> ConvertNativeLocalizedOnlyBarcode (IList<global::Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Data.NativeLocalizedOnlyBarcode>? source)
		{
			// Same list conversion as ConvertNativeBarcode, for NativeLocalizedOnlyBarcode
			// elements.
			const string __id = "convertNativeLocalizedOnlyBarcode.(Ljava/util/ArrayList;)Ljava/util/List;";
			IntPtr native_source = global::Android.Runtime.JavaList<global::Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Data.NativeLocalizedOnlyBarcode>.ToLocalJniHandle (source);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_source);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			return global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Barcode.Data.LocalizedOnlyBarcode>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_source);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk']/class[@name='BarcodeNativeTypeFactory']/method[@name='convertNativeTrackedBarcode' and count(parameter)=1 and parameter[1][@type='java.util.ArrayList&lt;com.evsanix.datacapture.barcode.tracking.internal.module.data.NativeTrackedBarcode&gt;']]"
		[Register ("convertNativeTrackedBarcode", "(Ljava/util/ArrayList;)Ljava/util/List;", "")]
		public unsafe IList<global::Evsanix.DataCapture.Barcode.Tracking.Data.TrackedBarcode> ConvertNativeTrackedBarcode (IList<global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Data.NativeTrackedBarcode>? source)
		{
			// Same list conversion again, turning NativeTrackedBarcode elements into
			// TrackedBarcode.
			const string __id = "convertNativeTrackedBarcode.(Ljava/util/ArrayList;)Ljava/util/List;";
			IntPtr native_source = global::Android.Runtime.JavaList<global::Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Data.NativeTrackedBarcode>.ToLocalJniHandle (source);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_source);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			return global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Barcode.Tracking.Data.TrackedBarcode>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_source);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk']/class[@name='BarcodeNativeTypeFactory']/method[@name='convertSymbologySetToHashSet' and count(parameter)=1 and parameter[1][@type='java.util.Set&lt;com.evsanix.datacapture.barcode.data.Symbology&gt;']]"
		[Register ("convertSymbologySetToHashSet", "(Ljava/util/Set;)Ljava/util/HashSet;", "")]
		public unsafe global::Java.Util.HashSet? ConvertSymbologySetToHashSet (global::System.Collections.Generic.ICollection<global::Evsanix.DataCapture.Barcode.Data.Symbology>? src)
		{
			// Sends a managed collection of Symbology values to Java as a Set and gets back a
			// java.util.HashSet; the parameter here is named src, not source.
			const string __id = "convertSymbologySetToHashSet.(Ljava/util/Set;)Ljava/util/HashSet;";
			IntPtr native_src = global::Android.Runtime.JavaSet<global::Evsanix.DataCapture.Barcode.Data.Symbology>.ToLocalJniHandle (src);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_src);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// The result is nullable with no !, as in the Short set overload, so a null result
				// reaches the caller unchanged.
				return global::Java.Lang.Object.GetObject<global::Java.Util.HashSet> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases the set reference built from src, including when the Java call throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_src);
			}
		}

		/// <summary>
		/// Binds this managed type to its Java class name, and every property and method here looks
		/// up its Java member through it by id string. The name must match the Register attribute
		/// on the class.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evsanix/datacapture/barcode/internal/sdk/BarcodeNativeTypeFactory", typeof (BarcodeNativeTypeFactory));
	}
}
