// Stand-in for the camera barcode SDK binding (Com.Evsanix.Datacapture.Core.Internal.Sdk.Json): types the generated bindings name and no part holds; no SDK behind them.
namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Json
{
	public abstract class NativeJsonValue : Java.Lang.Object
	{
	}
}
