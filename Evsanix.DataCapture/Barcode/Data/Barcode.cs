/*
 * Exposes a recognized barcode held by a Java object as read-only .NET properties and methods.
 * Each getter and method makes a fresh nonvirtual JNI call into the Java Barcode class and then
 * converts the result. Strings go through JNIEnv.GetString, objects through GetObject, lists
 * through JavaList, byte arrays through JNIEnv.GetArray, and primitives are returned directly.
 * Nothing is cached on the managed side, so every read crosses JNI again. Several Java getters
 * stay internal and are reached through the public convenience properties at the top of the class.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;
using Evsanix.DataCapture.Barcode.Additions;
using JObject = Java.Lang.Object;

namespace Evsanix.DataCapture.Barcode.Data
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='Barcode']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/data/Barcode", DoNotGenerateAcw=true)]
	public sealed class Barcode : JObject
	{
		/// <summary>
		/// Ties the wrapper to the Java class named here, and each call below looks up its method
		/// through this static object.
		/// </summary>
		internal new static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/data/Barcode", typeof (Barcode));
		
		/// <summary>
		/// Public names for the internal isColorInverted and isGs1DataCarrier getters; each read
		/// makes a new JNI call.
		/// </summary>
		public bool ColorInverted => IsColorInvertedInternal;
		public bool Gs1DataCarrier => IsGs1DataCarrierInternal;
		/// <summary>
		/// Fetches the Java composite flag object and hands it to
		/// CompositeFlagExtensions.GetCompositeFlag, which produces the public CompositeFlag value.
		/// </summary>
		public CompositeFlag CompositeFlag => CompositeFlagExtensions.GetCompositeFlag(CompositeFlagInternal());
		/// <summary>
		/// Calls getRawData on every access, so hold the result in a local variable when reading it
		/// repeatedly.
		/// </summary>
		public byte[] RawData => GetRawDataInternal();

		internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;
		public override JniPeerMembers JniPeerMembers => _members;
		protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;
		protected override System.Type ThresholdType => _members.ManagedPeerType;
		/// <summary>
		/// This is the only constructor, so a Barcode wrapper is always built around a Java
		/// reference that already exists.
		/// </summary>
		internal Barcode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='Barcode']/method[@name='getData' and count(parameter)=0]"
		public unsafe string Data {
			[global::Android.Runtime.Register ("getData", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getData.()Ljava/lang/String;";
				// The finally block is empty because this getter creates no argument references.
				// ForIdentifier in SymbologyDescription does create one and frees it in its
				// finally block.
				try {
					// Passing null as the argument array matches the empty parameter list of
					// getData.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// With TransferLocalRef, GetString releases the local reference after reading
					// the Java string, so no reference piles up per call.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
		

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='Barcode']/method[@name='getEncodingRanges' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Core.Common.Buffer.EncodingRange> EncodingRanges {
			[global::Android.Runtime.Register ("getEncodingRanges", "()Ljava/util/List;", "")]
			get {
				const string __id = "getEncodingRanges.()Ljava/util/List;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// Wraps the returned java.util.List as an IList of EncodingRange and takes
					// over its local reference.
					return global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Core.Common.Buffer.EncodingRange>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
		

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='Barcode']/method[@name='getFrameId' and count(parameter)=0]"
		public unsafe int FrameId {
			[global::Android.Runtime.Register ("getFrameId", "()I", "")]
			get {
				const string __id = "getFrameId.()I";
				try {
					// A primitive int result needs no reference release or conversion.
					return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				} finally {
				}
			}
		}
		

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='Barcode']/method[@name='isColorInverted' and count(parameter)=0]"
		internal unsafe bool IsColorInvertedInternal {
			[global::Android.Runtime.Register ("isColorInverted", "()Z", "")]
			get {
				const string __id = "isColorInverted.()Z";
				try {
					// Kept internal; read it through ColorInverted.
					return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
				} finally {
				}
			}
		}
		

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='Barcode']/method[@name='isGs1DataCarrier' and count(parameter)=0]"
		internal unsafe bool IsGs1DataCarrierInternal {
			[global::Android.Runtime.Register ("isGs1DataCarrier", "()Z", "")]
			get {
				const string __id = "isGs1DataCarrier.()Z";
				try {
					// Kept internal; read it through Gs1DataCarrier.
					return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
				} finally {
				}
			}
		}
		

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='Barcode']/method[@name='getLocation' and count(parameter)=0]"
		public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Quadrilateral Location {
			[global::Android.Runtime.Register ("getLocation", "()Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;", "")]
			get {
				const string __id = "getLocation.()Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// GetObject gives a managed Quadrilateral for the returned handle and takes
					// over the local reference.
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Quadrilateral> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
		

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='Barcode']/method[@name='getSymbolCount' and count(parameter)=0]"
		public unsafe int SymbolCount {
			[global::Android.Runtime.Register ("getSymbolCount", "()I", "")]
			get {
				const string __id = "getSymbolCount.()I";
				try {
					return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				} finally {
				}
			}
		}
		

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='Barcode']/method[@name='getSymbology' and count(parameter)=0]"
		public unsafe global::Evsanix.DataCapture.Barcode.Data.Symbology Symbology {
			[global::Android.Runtime.Register ("getSymbology", "()Lcom/evsanix/datacapture/barcode/data/Symbology;", "")]
			get {
				const string __id = "getSymbology.()Lcom/evsanix/datacapture/barcode/data/Symbology;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// GetObject reuses a managed peer if one is already registered for this Java
					// object, and otherwise creates one.
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Data.Symbology> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
		

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='Barcode']/method[@name='getCompositeFlag' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getCompositeFlag", "()Lcom/evsanix/datacapture/barcode/data/CompositeFlag;", "")]
		internal unsafe global::Evsanix.DataCapture.Barcode.Data.CompositeFlagInternal CompositeFlagInternal ()
		{
			const string __id = "getCompositeFlag.()Lcom/evsanix/datacapture/barcode/data/CompositeFlag;";
			try {
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// The result feeds the CompositeFlag property above instead of being exposed
				// directly.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Data.CompositeFlagInternal> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='Barcode']/method[@name='getRawData' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getRawData", "()[B", "")]
		internal unsafe byte[] GetRawDataInternal ()
		{
			const string __id = "getRawData.()[B";
			try {
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// GetArray builds a managed byte array from the Java byte[] and releases the local
				// reference. The cast is needed because GetArray returns Array.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}
		

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='Barcode']/method[@name='toJson' and count(parameter)=0]"
		[global::Android.Runtime.Register ("toJson", "()Ljava/lang/String;", "")]
		public unsafe string ToJson ()
		{
			const string __id = "toJson.()Ljava/lang/String;";
			try {
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Returns the Java side's JSON text for this barcode unchanged, with no parsing
				// here.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
	}
}
