/*
 * Describes a barcode symbology backed by a Java SymbologyDescription object and offers lookups
 * that return such descriptions. Each lookup exists twice. The outer class has static methods that
 * call Java static methods without an instance. The nested Companion wrapper has instance methods
 * that call the same-named Java methods on a Companion object. The instance getters each make a
 * nonvirtual JNI call and convert the result, and the boolean getters stay internal behind
 * Available and ColorInvertible. Methods that take a string create a Java string first and delete
 * that local reference in finally.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Data;
using Java.Interop;
using JObject = Java.Lang.Object;

namespace Evsanix.DataCapture.Barcode.Data
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='SymbologyDescription']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/data/SymbologyDescription", DoNotGenerateAcw=true)]
	public sealed class SymbologyDescription : JObject
	{
		// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='SymbologyDescription.Companion']"
		[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/data/SymbologyDescription$Companion", DoNotGenerateAcw=true)]
		internal sealed class Companion : JObject
		{
			/// <summary>
			/// Companion maps to its own Java class, SymbologyDescription$Companion, so it needs
			/// peer members separate from the outer class's _members.
			/// </summary>
			internal new static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/data/SymbologyDescription$Companion", typeof (SymbologyDescription.Companion));

			internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

			public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

			protected override System.IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

			protected override global::System.Type ThresholdType => _members.ManagedPeerType;

			/// <summary>
			/// The only Companion constructor, so a Companion wrapper is always made around an
			/// existing Java Companion reference.
			/// </summary>
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer)
				: base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='SymbologyDescription.Companion']/method[@name='all' and count(parameter)=0]"
			[global::Android.Runtime.Register ("all", "()Ljava/util/List;", "")]
			public unsafe global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Barcode.Data.SymbologyDescription> All ()
			{
				// __id joins the Java method name to its JNI signature. It must match the Java
				// declaration exactly, or the method lookup fails.
				const string __id = "all.()Ljava/util/List;";
				try {
					// Instance call on the Companion object, with null for the empty argument
					// list.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// JavaList.FromJniHandle wraps the returned java.util.List and takes over its
					// local reference.
					return global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Barcode.Data.SymbologyDescription>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='SymbologyDescription.Companion']/method[@name='create' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.barcode.data.Symbology']]"
			[global::Android.Runtime.Register ("create", "(Lcom/evsanix/datacapture/barcode/data/Symbology;)Lcom/evsanix/datacapture/barcode/data/SymbologyDescription;", "")]
			public unsafe global::Evsanix.DataCapture.Barcode.Data.SymbologyDescription? Create (global::Evsanix.DataCapture.Barcode.Data.Symbology? symbology)
			{
				const string __id = "create.(Lcom/evsanix/datacapture/barcode/data/Symbology;)Lcom/evsanix/datacapture/barcode/data/SymbologyDescription;";
				var __args = stackalloc JniArgumentValue [1];
				// A null symbology is passed as IntPtr.Zero, which Java receives as null.
				__args [0] = new JniArgumentValue ((symbology == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) symbology).Handle);
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					// GetObject returns null for a null handle, which fits the nullable return
					// type.
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Data.SymbologyDescription> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='SymbologyDescription.Companion']/method[@name='forIdentifier' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("forIdentifier", "(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/data/SymbologyDescription;", "")]
			public unsafe global::Evsanix.DataCapture.Barcode.Data.SymbologyDescription? ForIdentifier (string? identifier)
			{
				// NewString makes a Java string and this method owns its local reference. It is
				// created before the try, so if creation fails there is nothing to delete.
				IntPtr native_identifier = JNIEnv.NewString (identifier);
				const string __id = "forIdentifier.(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/data/SymbologyDescription;";
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_identifier);
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Data.SymbologyDescription> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Runs whether or not the call throws, so each call frees the Java string it
					// created.
					JNIEnv.DeleteLocalRef (native_identifier);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='SymbologyDescription.Companion']/method[@name='symbologyFromIdentifier' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::System.Obsolete ("deprecated")]
			[global::Android.Runtime.Register ("symbologyFromIdentifier", "(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/data/Symbology;", "")]
			public unsafe global::Evsanix.DataCapture.Barcode.Data.Symbology? SymbologyFromIdentifier (string? identifier)
			{
				// Same string handling as ForIdentifier, but the Java method returns only a
				// Symbology instead of a full description. The Obsolete attribute marks it
				// deprecated for callers.
				IntPtr native_identifier = JNIEnv.NewString (identifier);
				const string __id = "symbologyFromIdentifier.(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/data/Symbology;";
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_identifier);
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Data.Symbology> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_identifier);
				}
			}
		}

		/// <summary>
		/// Returns the list from AllInternal typed as ICollection, which works because
		/// IList&lt;T&gt; extends ICollection&lt;T&gt;. The object itself is the same list.
		/// </summary>
		public static global::System.Collections.Generic.ICollection<global::Evsanix.DataCapture.Barcode.Data.SymbologyDescription> All ()
		{
			return AllInternal();
		}
		
		/// <summary>
		/// Public names for the internal isAvailable and isColorInvertible getters; each read
		/// crosses JNI.
		/// </summary>
		public bool Available => IsAvailableInternal;
		public bool ColorInvertible => IsColorInvertibleInternal;

		/// <summary>
		/// Peer members for the outer Java class. Static and instance calls in this class go to
		/// SymbologyDescription itself, not to Companion.
		/// </summary>
		internal new static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/data/SymbologyDescription", typeof (SymbologyDescription));
		
		internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		protected override System.IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		protected override global::System.Type ThresholdType => _members.ManagedPeerType;

		/// <summary>
		/// Wraps an existing Java SymbologyDescription without creating a new Java object.
		/// </summary>
		internal SymbologyDescription (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='SymbologyDescription']/constructor[@name='SymbologyDescription' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.barcode.internal.sdk.data.NativeSymbologyDescription']]"
		[global::Android.Runtime.Register (".ctor", "(Lcom/evsanix/datacapture/barcode/internal/sdk/data/NativeSymbologyDescription;)V", "")]
		internal unsafe SymbologyDescription (global::Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Data.NativeSymbologyDescription impl) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java peer is already attached to this instance, no second Java object is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			// A constructor signature has no method name in front, only the parameter list and a V
			// return.
			const string __id = "(Lcom/evsanix/datacapture/barcode/internal/sdk/data/NativeSymbologyDescription;)V";
			var __args = stackalloc JniArgumentValue [1];
			// impl is declared non-nullable, but null still maps to IntPtr.Zero. The cast to
			// Java.Lang.Object throws InvalidCastException for an implementation not derived from
			// it.
			__args [0] = new JniArgumentValue (impl == null ? IntPtr.Zero : ((global::Java.Lang.Object) impl).Handle);
			// Create the Java object, attach its handle while taking over the local reference,
			// then finish construction. The order must be kept because FinishCreateInstance works
			// on the attached handle.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Receives the same __args, so the Java constructor runs with impl.
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='SymbologyDescription']/method[@name='getActiveSymbolCountRange' and count(parameter)=0]"
		public unsafe global::Evsanix.DataCapture.Core.Data.Range ActiveSymbolCountRange {
			[global::Android.Runtime.Register ("getActiveSymbolCountRange", "()Lcom/evsanix/datacapture/core/data/Range;", "")]
			get {
				const string __id = "getActiveSymbolCountRange.()Lcom/evsanix/datacapture/core/data/Range;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// Wraps the returned Java Range and takes over the local reference. A null
					// handle yields null.
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Data.Range> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='SymbologyDescription']/method[@name='getDefaultSymbolCountRange' and count(parameter)=0]"
		public unsafe global::Evsanix.DataCapture.Core.Data.Range DefaultSymbolCountRange {
			[global::Android.Runtime.Register ("getDefaultSymbolCountRange", "()Lcom/evsanix/datacapture/core/data/Range;", "")]
			get {
				const string __id = "getDefaultSymbolCountRange.()Lcom/evsanix/datacapture/core/data/Range;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// Same conversion as ActiveSymbolCountRange, but it calls the separate
					// getDefaultSymbolCountRange method.
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Data.Range> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='SymbologyDescription']/method[@name='getIdentifier' and count(parameter)=0]"
		public unsafe string Identifier {
			[global::Android.Runtime.Register ("getIdentifier", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getIdentifier.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// GetString reads the Java string and releases the local reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='SymbologyDescription']/method[@name='isAvailable' and count(parameter)=0]"
		internal unsafe bool IsAvailableInternal {
			[global::Android.Runtime.Register ("isAvailable", "()Z", "")]
			get {
				const string __id = "isAvailable.()Z";
				try {
					// Kept internal; read it through Available.
					return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='SymbologyDescription']/method[@name='isColorInvertible' and count(parameter)=0]"
		internal unsafe bool IsColorInvertibleInternal {
			[global::Android.Runtime.Register ("isColorInvertible", "()Z", "")]
			get {
				const string __id = "isColorInvertible.()Z";
				try {
					// Kept internal; read it through ColorInvertible.
					return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='SymbologyDescription']/method[@name='getReadableName' and count(parameter)=0]"
		public unsafe string ReadableName {
			[global::Android.Runtime.Register ("getReadableName", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getReadableName.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='SymbologyDescription']/method[@name='getSupportedExtensions' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.ICollection<string> SupportedExtensions {
			[global::Android.Runtime.Register ("getSupportedExtensions", "()Ljava/util/Set;", "")]
			get {
				const string __id = "getSupportedExtensions.()Ljava/util/Set;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// Wraps the returned java.util.Set as a collection of strings. As a Java Set
					// it holds no duplicate entries.
					return global::Android.Runtime.JavaSet<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='SymbologyDescription']/method[@name='getSymbology' and count(parameter)=0]"
		public unsafe global::Evsanix.DataCapture.Barcode.Data.Symbology Symbology {
			[global::Android.Runtime.Register ("getSymbology", "()Lcom/evsanix/datacapture/barcode/data/Symbology;", "")]
			get {
				const string __id = "getSymbology.()Lcom/evsanix/datacapture/barcode/data/Symbology;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// Resolved against this class's _members, so it calls
					// SymbologyDescription.getSymbology and not the getter of the same name on
					// Barcode.
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Data.Symbology> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='SymbologyDescription']/method[@name='all' and count(parameter)=0]"
		[global::Android.Runtime.Register ("all", "()Ljava/util/List;", "")]
		internal static unsafe global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Barcode.Data.SymbologyDescription> AllInternal ()
		{
			const string __id = "all.()Ljava/util/List;";
			try {
				// Static Java call, so no instance is passed, only the method ID and no arguments.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Wrapped as an IList here; the public All method hands it out as an ICollection.
				return global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Barcode.Data.SymbologyDescription>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='SymbologyDescription']/method[@name='create' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.barcode.data.Symbology']]"
		[global::Android.Runtime.Register ("create", "(Lcom/evsanix/datacapture/barcode/data/Symbology;)Lcom/evsanix/datacapture/barcode/data/SymbologyDescription;", "")]
		public static unsafe global::Evsanix.DataCapture.Barcode.Data.SymbologyDescription? Create (global::Evsanix.DataCapture.Barcode.Data.Symbology? symbology)
		{
			const string __id = "create.(Lcom/evsanix/datacapture/barcode/data/Symbology;)Lcom/evsanix/datacapture/barcode/data/SymbologyDescription;";
			var __args = stackalloc JniArgumentValue [1];
			// A null symbology becomes Java null, and GetObject maps a null result to null.
			__args [0] = new JniArgumentValue ((symbology == null) ? IntPtr.Zero : ((global::Java.Lang.Object) symbology).Handle);
			try {
				// StaticMethods calls Java's static create on SymbologyDescription, unlike
				// Companion.Create, which needs a Companion instance.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Data.SymbologyDescription> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='SymbologyDescription']/method[@name='forIdentifier' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("forIdentifier", "(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/data/SymbologyDescription;", "")]
		public static unsafe global::Evsanix.DataCapture.Barcode.Data.SymbologyDescription? ForIdentifier (string? identifier)
		{
			// The identifier is copied into a new Java string whose local reference this method
			// owns until finally.
			IntPtr native_identifier = JNIEnv.NewString (identifier);
			const string __id = "forIdentifier.(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/data/SymbologyDescription;";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_identifier);
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Data.SymbologyDescription> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Freed in finally, so the local reference is released even if the lookup throws.
				JNIEnv.DeleteLocalRef (native_identifier);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='SymbologyDescription']/method[@name='toJson' and count(parameter)=0]"
		[global::Android.Runtime.Register ("toJson", "()Ljava/lang/String;", "")]
		public unsafe string ToJson ()
		{
			const string __id = "toJson.()Ljava/lang/String;";
			try {
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Returns the Java side's JSON text for this description unchanged.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}
}
