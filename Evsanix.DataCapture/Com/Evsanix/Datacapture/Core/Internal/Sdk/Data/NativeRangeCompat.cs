/*
 * Binds the abstract Java class NativeRangeCompat, which offers two static helpers around the
 * Range type: Create builds a Range from three short values, and IsValid checks one. Both pack
 * their arguments into a stack-allocated JNI array, call the Java static method and convert the
 * result, so range rules are defined entirely in Java. NativeRangeCompatInvoker is the concrete
 * peer the runtime can use for Java instances of this abstract class, and it adds no members.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Data {
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/data/NativeRangeCompat", DoNotGenerateAcw=true)]
	public abstract class NativeRangeCompat : global::Java.Lang.Object {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.data']/class[@name='NativeRangeCompat']/constructor[@name='NativeRangeCompat' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe NativeRangeCompat () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when this peer is being attached to a Java object that already
			// exists.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.data']/class[@name='NativeRangeCompat']/method[@name='create' and count(parameter)=3 and parameter[1][@type='short'] and parameter[2][@type='short'] and parameter[3][@type='short']]"
		[Register ("create", "(SSS)Lcom/evsanix/datacapture/core/data/Range;", "")]
		public static unsafe global::Evsanix.DataCapture.Core.Data.Range Create (short min, short max, short step)
		{
			// The slots follow the (SSS) signature order, so Create(0, 100, 5) sends min 0, max
			// 100 and step 5 as the first, second and third short.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (min);
			__args [1] = new JniArgumentValue (max);
			__args [2] = new JniArgumentValue (step);
			// Resolves the static call by name and signature through _members, which looks up the
			// Java class and method.
			var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(SSS)Lcom/evsanix/datacapture/core/data/Range;", __args);
			// The Java result arrives as a local reference, and TransferLocalRef lets the Range
			// peer take it over.
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Data.Range> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.data']/class[@name='NativeRangeCompat']/method[@name='isValid' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.data.Range']]"
		[Register ("isValid", "(Lcom/evsanix/datacapture/core/data/Range;)Z", "")]
		public static unsafe bool IsValid (global::Evsanix.DataCapture.Core.Data.Range? range)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null range is sent as a Java null reference, and the answer for it comes from
			// Java's isValid.
			__args [0] = new JniArgumentValue ((object) range == null ? IntPtr.Zero : ((global::Java.Lang.Object) range).Handle);
			var __rm = _members.StaticMethods.InvokeBooleanMethod ("isValid.(Lcom/evsanix/datacapture/core/data/Range;)Z", __args);
			return __rm;
		}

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

		/// <summary>
		/// Wraps an existing Java object; NativeRangeCompatInvoker is constructed through this
		/// path.
		/// </summary>
		protected NativeRangeCompat (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/data/NativeRangeCompat", typeof (NativeRangeCompat));
	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/data/NativeRangeCompat", DoNotGenerateAcw=true)]
	internal class NativeRangeCompatInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeRangeCompat {

		/// <summary>
		/// The runtime uses this to wrap a Java NativeRangeCompat, because the abstract base cannot
		/// be instantiated.
		/// </summary>
		public NativeRangeCompatInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/data/NativeRangeCompat", typeof (NativeRangeCompatInvoker));
	}
}
