// Stand-in for the camera barcode SDK binding (Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder): types the generated bindings name and no part holds; no SDK behind them.
namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder
{
	public abstract class NativeCombinedViewfinder : Java.Lang.Object
	{
	}
}
