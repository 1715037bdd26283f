// Stand-in for the camera barcode SDK binding (Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Data): types the generated bindings name and no part holds; no SDK behind them.
namespace Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Data
{
	public abstract class NativeBarcode : Java.Lang.Object
	{
	}

	public abstract class NativeLocalizedOnlyBarcode : Java.Lang.Object
	{
	}

	public abstract class NativeSymbologyDescription : Java.Lang.Object
	{
	}
}
