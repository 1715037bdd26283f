// Stand-in for the camera barcode SDK binding (Evsanix.DataCapture.Core.Common.Async): types the generated bindings name and no part holds; no SDK behind them.
using Android.Runtime;

namespace Evsanix.DataCapture.Core.Common.Async
{
	public interface ICallback : IJavaObject
	{
	}
}
