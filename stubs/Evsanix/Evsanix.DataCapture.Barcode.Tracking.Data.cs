// Stand-in for the camera barcode SDK binding (Evsanix.DataCapture.Barcode.Tracking.Data): types the generated bindings name and no part holds; no SDK behind them.
namespace Evsanix.DataCapture.Barcode.Tracking.Data
{
	public sealed class TrackedBarcode : Java.Lang.Object
	{
	}
}
