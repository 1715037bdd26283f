// Stand-in for the camera barcode SDK binding (Evsanix.DataCapture.Barcode.Tracking.Capture): types the generated bindings name and no part holds; no SDK behind them.
using Android.Runtime;

namespace Evsanix.DataCapture.Barcode.Tracking.Capture
{
	public sealed class BarcodeTracking : Java.Lang.Object
	{
	}

	public sealed class BarcodeTrackingSession : Java.Lang.Object
	{
	}

	public interface IBarcodeTrackingListener : IJavaObject
	{
	}
}
