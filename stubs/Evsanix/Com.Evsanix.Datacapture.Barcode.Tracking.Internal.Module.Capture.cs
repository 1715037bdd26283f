// Stand-in for the camera barcode SDK binding (Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture): types the generated bindings name and no part holds; no SDK behind them.
using System;
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Capture
{
	public abstract class NativeBarcodeTrackingSettings : Java.Lang.Object
	{
	}

	public abstract class NativeBarcodeTracking : Java.Lang.Object
	{
	}

	public abstract class NativeBarcodeTrackingListener : Java.Lang.Object
	{
		protected NativeBarcodeTrackingListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public abstract void OnObservationStarted (NativeBarcodeTracking mode);
		public abstract void OnObservationStopped (NativeBarcodeTracking mode);
		public abstract void OnSessionUpdated (NativeBarcodeTracking mode, NativeBarcodeTrackingSession session, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData data);
	}

	public abstract class NativeBarcodeTrackingSession : Java.Lang.Object
	{
	}
}
