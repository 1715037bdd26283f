// Stand-in for the camera barcode SDK binding (Evsanix.DataCapture.Core.Common): types the generated bindings name and no part holds; no SDK behind them.
namespace Evsanix.DataCapture.Core.Common
{
	public sealed class ContextStatus : Java.Lang.Object
	{
	}
}
