// Stand-in for the camera barcode SDK binding (Com.Evsanix.Datacapture.Core.Internal.Module.Https): types the generated bindings name and no part holds; no SDK behind them.
namespace Com.Evsanix.Datacapture.Core.Internal.Module.Https
{
	public abstract class NativeHttpsSession : Java.Lang.Object
	{
	}

	public abstract class NativeHttpsSessionConfiguration : Java.Lang.Object
	{
	}

	public abstract class NativeHttpsTask : Java.Lang.Object
	{
	}
}
