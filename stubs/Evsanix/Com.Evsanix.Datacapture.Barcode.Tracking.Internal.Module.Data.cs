// Stand-in for the camera barcode SDK binding (Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Data): types the generated bindings name and no part holds; no SDK behind them.
namespace Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.Data
{
	public abstract class NativeTrackedBarcode : Java.Lang.Object
	{
	}
}
