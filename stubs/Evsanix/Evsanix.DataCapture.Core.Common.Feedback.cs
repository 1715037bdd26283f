// Stand-in for the camera barcode SDK binding (Evsanix.DataCapture.Core.Common.Feedback): types the generated bindings name and no part holds; no SDK behind them.
namespace Evsanix.DataCapture.Core.Common.Feedback
{
	public sealed class Feedback : Java.Lang.Object
	{
	}

	public sealed class Sound : Java.Lang.Object
	{
	}

	public sealed class Vibration : Java.Lang.Object
	{
	}
}
