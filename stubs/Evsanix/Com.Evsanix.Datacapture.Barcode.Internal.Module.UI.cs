// Stand-in for the camera barcode SDK binding (Com.Evsanix.Datacapture.Barcode.Internal.Module.UI): types the generated bindings name and no part holds; no SDK behind them.
namespace Com.Evsanix.Datacapture.Barcode.Internal.Module.UI
{
	public abstract class NativeBarcodeCaptureOverlay : Java.Lang.Object
	{
	}
}
