// Stand-in for the camera barcode SDK binding (Evsanix.DataCapture.Barcode.Tracking.UI.Overlay): types the generated bindings name and no part holds; no SDK behind them.
using Android.Runtime;

namespace Evsanix.DataCapture.Barcode.Tracking.UI.Overlay
{
	public interface IBarcodeTrackingAdvancedOverlayListener : IJavaObject
	{
	}
}
