// Stand-in for the camera barcode SDK binding (Com.Evsanix.Datacapture.Core.Internal.Sdk.Time): types the generated bindings name and no part holds; no SDK behind them.
namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Time
{
	public sealed class TimeInterval : Java.Lang.Object
	{
		public static TimeInterval Seconds (float seconds) => null;
		public float AsSeconds () => 0;
	}
}
