using System;
using Android.Runtime;
using Java.Interop;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.Source;
using Com.Evsanix.Datacapture.Core.Internal.Module.Source;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeByteOrder']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/source/NativeByteOrder", DoNotGenerateAcw=true)]
	public sealed class NativeByteOrder : global::Java.Lang.Enum {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeByteOrder']/field[@name='BIG_ENDIAN']"
		[Register ("BIG_ENDIAN")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeByteOrder BigEndian {
			get {
				// Every read makes a new JNI field fetch and returns a wrapper. Compare values
				// with Equals rather than caching assumptions about the wrapper.
				return Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeByteOrder>(_members.StaticFields.GetObjectValue("BIG_ENDIAN.Lcom/evsanix/datacapture/core/internal/sdk/source/NativeByteOrder;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeByteOrder']/field[@name='LITTLE_ENDIAN']"
		[Register ("LITTLE_ENDIAN")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeByteOrder LittleEndian {
			get {
				return Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeByteOrder>(_members.StaticFields.GetObjectValue("LITTLE_ENDIAN.Lcom/evsanix/datacapture/core/internal/sdk/source/NativeByteOrder;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// This is declared after the static properties, but they only read it when they are
		/// called, so static initialisation order does not matter here.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/source/NativeByteOrder", typeof (NativeByteOrder));

		internal static IntPtr class_ref {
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

		// This is a non-standard constructor. It appears that constructors are generally missing from the binding metadata and code generator support for
		// that appears pretty limited at the moment.
		// 
		// This means that you may have to resort to JNI code to create instances of Java types if .NET convenience delegation
		// methods (e.g. the constructor replacement methods) are not provided.
		// 
		// PLEASE NOTE that it is okay to remove this constructor and use it only as a mechanism to prevent linker warnings when
		// the constructor is not preserved because it is not directly used and contains no transitive code uses that the linker can check.
		internal NativeByteOrder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeByteOrder']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/source/NativeByteOrder;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeByteOrder ValueOf (string name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/source/NativeByteOrder;";
			// The managed name is turned into a Java string local reference, which the finally
			// block releases whether or not valueOf throws. A null name becomes a null Java
			// string.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// If the name matches no constant, the Java valueOf throws, and that surfaces here
				// as a managed exception.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeByteOrder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeByteOrder']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lcom/evsanix/datacapture/core/internal/sdk/source/NativeByteOrder;", "")]
		public static new unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeByteOrder[] Values ()
		{
			const string __id = "values.()[Lcom/evsanix/datacapture/core/internal/sdk/source/NativeByteOrder;";
			try {
				// `new` hides Java.Lang.Enum.Values. The array comes back in the Java declaration
				// order, with the local array reference handed to the converter.
				return (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeByteOrder[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeByteOrder));
			} finally {
			}
		}

	}
}
