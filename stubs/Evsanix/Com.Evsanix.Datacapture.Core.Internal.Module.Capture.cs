// Stand-in for the camera barcode SDK binding (Com.Evsanix.Datacapture.Core.Internal.Module.Capture): types the generated bindings name and no part holds; no SDK behind them.
namespace Com.Evsanix.Datacapture.Core.Internal.Module.Capture
{
	public abstract class NativeRecognitionContextSettings : Java.Lang.Object
	{
	}
}
