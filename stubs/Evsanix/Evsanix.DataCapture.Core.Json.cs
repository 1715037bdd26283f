// Stand-in for the camera barcode SDK binding (Evsanix.DataCapture.Core.Json): types the generated bindings name and no part holds; no SDK behind them.
namespace Evsanix.DataCapture.Core.Json
{
	public sealed class JsonValue : Java.Lang.Object
	{
	}
}
