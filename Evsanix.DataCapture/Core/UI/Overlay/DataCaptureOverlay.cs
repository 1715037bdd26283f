/*
 * Wraps a Java object that implements the overlay interface so managed code can hold it as an
 * IDataCaptureOverlay. The constructor checks the object's type, then keeps a global reference to
 * its concrete Java class, which Dispose releases before the object itself. Objects come in
 * through GetObject, which reuses or creates the managed peer.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Evsanix.DataCapture.Core.Capture;

namespace Evsanix.DataCapture.Core.UI.Overlay {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.overlay']/interface[@name='DataCaptureOverlay']"
	[Register ("com/evsanix/datacapture/core/ui/overlay/DataCaptureOverlay", DoNotGenerateAcw=true)]
	internal class IDataCaptureOverlayInvoker : global::Java.Lang.Object, IDataCaptureOverlay {

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/overlay/DataCaptureOverlay", typeof (IDataCaptureOverlayInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		IntPtr class_ref;

		public static IDataCaptureOverlay GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IDataCaptureOverlay> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor. It throws InvalidCastException naming the actual Java
		/// class when the handle's object does not implement the overlay interface.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.evsanix.datacapture.core.ui.overlay.DataCaptureOverlay"));
			return handle;
		}

		/// <summary>
		/// Zeroes class_ref after deleting it, so a repeated Dispose does not delete it twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IDataCaptureOverlayInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference is promoted to a global one and then freed, leaving only
			// the global reference, which this wrapper owns.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}
	}
}
