// Stand-in for the camera barcode SDK binding (Evsanix.DataCapture.Core.Area): types the generated bindings name and no part holds; no SDK behind them.
using Android.Runtime;

namespace Evsanix.DataCapture.Core.Area
{
	public interface ILocationSelection : IJavaObject
	{
	}
}
