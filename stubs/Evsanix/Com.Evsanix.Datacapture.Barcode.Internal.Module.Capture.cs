// Stand-in for the camera barcode SDK binding (Com.Evsanix.Datacapture.Barcode.Internal.Module.Capture): types the generated bindings name and no part holds; no SDK behind them.
using System;
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Barcode.Internal.Module.Capture
{
	public abstract class NativeBarcodeCapture : Java.Lang.Object
	{
	}

	public abstract class NativeBarcodeCaptureSession : Java.Lang.Object
	{
	}

	public abstract class NativeBarcodeCaptureListener : Java.Lang.Object
	{
		protected NativeBarcodeCaptureListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public abstract void OnObservationStarted(NativeBarcodeCapture mode);
		public abstract void OnObservationStopped(NativeBarcodeCapture mode);
		public abstract void OnScan(NativeBarcodeCapture mode, NativeBarcodeCaptureSession session, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData data);
		public abstract void OnUpdate(NativeBarcodeCapture mode, NativeBarcodeCaptureSession session, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData data);
	}

	public abstract class NativeBarcodeCaptureSettings : Java.Lang.Object
	{
	}

	public abstract class NativeSymbologySettings : Java.Lang.Object
	{
	}
}
