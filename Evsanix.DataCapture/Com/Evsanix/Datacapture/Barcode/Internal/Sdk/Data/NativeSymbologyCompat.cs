/*
 * Wraps an abstract Java class that offers two static helpers: All returns the list of
 * symbologies, and SymbologyToString turns one symbology into a string, each through a static JNI
 * call that needs no instance. The companion invoker type is registered to the same Java class
 * name and gives the runtime a concrete type to create when it must wrap a Java object typed as
 * this abstract class. Managed subclasses create their Java counterpart through the public
 * parameterless constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Java.Util;
using Evsanix.DataCapture.Barcode.Data;
using System.Collections.Generic;

namespace Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Data {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.data']/class[@name='NativeSymbologyCompat']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/internal/sdk/data/NativeSymbologyCompat", DoNotGenerateAcw = true)]
	public abstract class NativeSymbologyCompat : global::Java.Lang.Object {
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

		protected NativeSymbologyCompat (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.data']/class[@name='NativeSymbologyCompat']/constructor[@name='NativeSymbologyCompat' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe NativeSymbologyCompat () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the Java object already exists and this managed peer is being
			// attached to it, so construction stops here instead of creating a second Java object.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// Allocates the Java object for the actual runtime type, which can be a managed
			// subclass, rather than for NativeSymbologyCompat itself.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// The handle is bound to this peer before FinishCreateInstance runs the Java
			// constructor, so any call back into managed code during construction finds this
			// object.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.data']/class[@name='NativeSymbologyCompat']/method[@name='all' and count(parameter)=0]"
		[Register ("all", "()Ljava/util/ArrayList;", "")]
		public static unsafe global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Barcode.Data.Symbology> All ()
		{
			const string __id = "all.()Ljava/util/ArrayList;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// A static call with no arguments; the returned ArrayList is exposed as an IList of
			// Symbology, and the ! does not check for null.
			return global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Barcode.Data.Symbology>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.data']/class[@name='NativeSymbologyCompat']/method[@name='symbologyToString' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.barcode.data.Symbology']]"
		[Register ("symbologyToString", "(Lcom/evsanix/datacapture/barcode/data/Symbology;)Ljava/lang/String;", "")]
		public static unsafe string SymbologyToString (global::Evsanix.DataCapture.Barcode.Data.Symbology symbology)
		{
			const string __id = "symbologyToString.(Lcom/evsanix/datacapture/barcode/data/Symbology;)Ljava/lang/String;";
			var __args = stackalloc JniArgumentValue [1];
			// A null symbology is passed to Java as IntPtr.Zero, even though the parameter is not
			// declared nullable.
			__args [0] = new JniArgumentValue ((symbology == null) ? IntPtr.Zero : ((global::Java.Lang.Object) symbology).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// GetString turns the returned java.lang.String into a .NET string and releases its
			// local reference; a null Java string gives null despite the !.
			return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evsanix/datacapture/barcode/internal/sdk/data/NativeSymbologyCompat", typeof (NativeSymbologyCompat));
	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/internal/sdk/data/NativeSymbologyCompat", DoNotGenerateAcw=true)]
	internal class NativeSymbologyCompatInvoker : NativeSymbologyCompat {
		/// <summary>
		/// Called by the runtime to wrap an existing handle; it only forwards to the protected base
		/// constructor.
		/// </summary>
		public NativeSymbologyCompatInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The new modifier hides the base table, so JniPeerMembers and ThresholdType report the
		/// invoker type while still naming the same Java class.
		/// </summary>
		internal static new readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evsanix/datacapture/barcode/internal/sdk/data/NativeSymbologyCompat", typeof (NativeSymbologyCompatInvoker));
	}
}
