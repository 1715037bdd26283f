// Stand-in for the camera barcode SDK binding (Com.Evsanix.Datacapture.Tools.Internal.Sdk): types the generated bindings name and no part holds; no SDK behind them.
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Tools.Internal.Sdk
{
	public interface IProxyCache : IJavaObject
	{
	}
}
