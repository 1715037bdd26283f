// Stand-in for the camera barcode SDK binding (Evsanix.DataCapture.Core.UI.Control): types the generated bindings name and no part holds; no SDK behind them.
using Android.Runtime;

namespace Evsanix.DataCapture.Core.UI.Control
{
	public interface IControl : IJavaObject
	{
	}
}
