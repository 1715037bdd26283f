// Stand-in for the camera barcode SDK binding (Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Overlay): types the generated bindings name and no part holds; no SDK behind them.
using System;
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Overlay
{
	public abstract class NativeDataCaptureOverlay : Java.Lang.Object
	{
	}

	public abstract class ViewBasedDataCaptureOverlay : Android.Views.View
	{
		protected ViewBasedDataCaptureOverlay (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
