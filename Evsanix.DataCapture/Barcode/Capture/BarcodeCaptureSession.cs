/*
 * Gives .NET access to a Java barcode-capture session. It exposes the frame sequence id, the newly
 * localized and newly recognized barcodes, a reset call and a JSON dump. The only constructor
 * takes an existing JNI reference, so an instance always wraps a Java session that already exists.
 * Each member caches its JNI method ID in a static field on first use, calls the Java method on
 * this object's handle, then converts the result. A long is returned as it is, lists are wrapped
 * with JavaList, and strings are converted with JNIEnv.GetString.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Barcode.Capture {
	/// <summary>
	/// Public and sealed. The Java class named here is reached only through the JNI calls in this
	/// type.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/capture/BarcodeCaptureSession", DoNotGenerateAcw=true)]
	public sealed class BarcodeCaptureSession : global::Java.Lang.Object {

		/// <summary>
		/// Class handle used for each method-ID lookup below. It comes from _members, so it is
		/// ready once the type initializer has run.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the shared static table, so all instances resolve members against one Java
		/// class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// ThresholdType and ThresholdClass form the pair that each member checks. A runtime type
		/// equal to ThresholdType calls Java virtually; any other type calls ThresholdClass's
		/// implementation directly.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java session reference obtained elsewhere. transfer decides whether this object
		/// now owns that reference.
		/// </summary>
		internal BarcodeCaptureSession (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Built in the type initializer from the Java class name and this type. It is the source
		/// of class_ref, ThresholdClass and ThresholdType.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/capture/BarcodeCaptureSession", typeof (BarcodeCaptureSession));

		/// <summary>
		/// Zero until the first FrameSequenceId read looks the method up. After that the ID is
		/// reused for every session instance.
		/// </summary>
		static IntPtr id_getFrameSequenceId;
		public unsafe long FrameSequenceId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureSession']/method[@name='getFrameSequenceId' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getFrameSequenceId", "()J", "")]
			get {
				if (id_getFrameSequenceId == IntPtr.Zero)
					id_getFrameSequenceId = JNIEnv.GetMethodID (class_ref, "getFrameSequenceId", "()J");
				try {

					// The "()J" signature returns a Java long, which maps straight to a .NET long
					// with no conversion or reference to release.
					if (((object) this).GetType () == ThresholdType)
						return JNIEnv.CallLongMethod (((global::Java.Lang.Object) this).Handle, id_getFrameSequenceId);
					else
						return JNIEnv.CallNonvirtualLongMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_getFrameSequenceId);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached ID for getNewlyLocalizedBarcodes, shared by all sessions and filled on the first
		/// read.
		/// </summary>
		static IntPtr id_getNewlyLocalizedBarcodes;
		public unsafe global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Barcode.Data.LocalizedOnlyBarcode> NewlyLocalizedBarcodes {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureSession']/method[@name='getNewlyLocalizedBarcodes' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getNewlyLocalizedBarcodes", "()Ljava/util/List;", "")]
			get {
				if (id_getNewlyLocalizedBarcodes == IntPtr.Zero)
					id_getNewlyLocalizedBarcodes = JNIEnv.GetMethodID (class_ref, "getNewlyLocalizedBarcodes", "()Ljava/util/List;");
				try {

					// FromJniHandle wraps the returned java.util.List as an IList of
					// LocalizedOnlyBarcode and takes over the local reference, so nothing needs
					// deleting here. A null Java list gives null.
					if (((object) this).GetType () == ThresholdType)
						return global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Barcode.Data.LocalizedOnlyBarcode>.FromJniHandle (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getNewlyLocalizedBarcodes), JniHandleOwnership.TransferLocalRef);
					else
						return global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Barcode.Data.LocalizedOnlyBarcode>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object) this).Handle, ThresholdClass, id_getNewlyLocalizedBarcodes), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached ID for getNewlyRecognizedBarcodes, filled on the first read of
		/// NewlyRecognizedBarcodes.
		/// </summary>
		static IntPtr id_getNewlyRecognizedBarcodes;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureSession']/method[@name='getNewlyRecognizedBarcodes' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Barcode.Data.Barcode> NewlyRecognizedBarcodes {
			[global::Android.Runtime.Register ("getNewlyRecognizedBarcodes", "()Ljava/util/List;", "")]
			get {
				if (id_getNewlyRecognizedBarcodes == IntPtr.Zero)
					id_getNewlyRecognizedBarcodes = JNIEnv.GetMethodID (class_ref, "getNewlyRecognizedBarcodes", "()Ljava/util/List;");
				try {

					// The Java signature returns a raw java.util.List. The element type Barcode is
					// set only by the generic argument given to JavaList on the managed side.
					if (((object) this).GetType () == ThresholdType)
						return global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Barcode.Data.Barcode>.FromJniHandle (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getNewlyRecognizedBarcodes), JniHandleOwnership.TransferLocalRef);
					else
						return global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Barcode.Data.Barcode>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object) this).Handle, ThresholdClass, id_getNewlyRecognizedBarcodes), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached ID for the Java reset method, shared across instances.
		/// </summary>
		static IntPtr id_reset;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureSession']/method[@name='reset' and count(parameter)=0]"
		[global::Android.Runtime.Register ("reset", "()V", "")]
		public unsafe void Reset ()
		{
			if (id_reset == IntPtr.Zero)
				id_reset = JNIEnv.GetMethodID (class_ref, "reset", "()V");
			try {

				// Calls reset with no arguments and no result. What it clears is decided by the
				// Java implementation.
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_reset);
				else
					JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_reset);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for toJson, looked up on the first ToJson call.
		/// </summary>
		static IntPtr id_toJson;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.capture']/class[@name='BarcodeCaptureSession']/method[@name='toJson' and count(parameter)=0]"
		[global::Android.Runtime.Register ("toJson", "()Ljava/lang/String;", "")]
		public unsafe string ToJson ()
		{
			if (id_toJson == IntPtr.Zero)
				id_toJson = JNIEnv.GetMethodID (class_ref, "toJson", "()Ljava/lang/String;");
			try {

				// GetString turns the returned java.lang.String into a .NET string and releases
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
