// Stand-in for the camera barcode SDK binding (Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry): types the generated bindings name and no part holds; no SDK behind them.
namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry
{
	public abstract class NativeImageBuffer : Java.Lang.Object
	{
	}
}
