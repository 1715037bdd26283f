// Stand-in for the camera barcode SDK binding (Com.Evsanix.Internal.Sdk.Bar): types the generated bindings name and no part holds; no SDK behind them.
namespace Com.Evsanix.Internal.Sdk.Bar
{
	public class Callable : Java.Lang.Object
	{
	}

	public class HandlerThread : Java.Lang.Object
	{
	}
}
