// Stand-in for the camera barcode SDK binding (Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics): types the generated bindings name and no part holds; no SDK behind them.
namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics
{
	public sealed class NativeColor : Java.Lang.Object
	{
	}

	public abstract class NativeTextureBinding : Java.Lang.Object
	{
	}
}
