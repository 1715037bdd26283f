// Stand-in for the camera barcode SDK binding (Com.Evsanix.Datacapture.Core.Internal.Sdk.Area): types the generated bindings name and no part holds; no SDK behind them.
namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Area
{
	public abstract class NativeNoLocationSelection : Java.Lang.Object
	{
	}

	public abstract class NativeRectangularLocationSelection : Java.Lang.Object
	{
	}
}
