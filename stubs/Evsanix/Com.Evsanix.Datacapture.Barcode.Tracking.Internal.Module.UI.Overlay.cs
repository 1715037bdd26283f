// Stand-in for the camera barcode SDK binding (Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay): types the generated bindings name and no part holds; no SDK behind them.
namespace Com.Evsanix.Datacapture.Barcode.Tracking.Internal.Module.UI.Overlay
{
	public abstract class NativeBarcodeTrackingAdvancedOverlay : Java.Lang.Object
	{
	}

	public abstract class NativeBarcodeTrackingBasicOverlay : Java.Lang.Object
	{
	}
}
