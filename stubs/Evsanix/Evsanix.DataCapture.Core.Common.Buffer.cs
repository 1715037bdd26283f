// Stand-in for the camera barcode SDK binding (Evsanix.DataCapture.Core.Common.Buffer): types the generated bindings name and no part holds; no SDK behind them.
namespace Evsanix.DataCapture.Core.Common.Buffer
{
	public sealed class EncodingRange : Java.Lang.Object
	{
	}
}
