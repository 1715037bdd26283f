// Stand-in for the camera barcode SDK binding (Evsanix.DataCapture.Core.Common.Geometry): types the generated bindings name and no part holds; no SDK behind them.
namespace Evsanix.DataCapture.Core.Common.Geometry
{
	public sealed class Point : Java.Lang.Object
	{
	}

	public sealed class PointWithUnit : Java.Lang.Object
	{
	}

	public sealed class Rect : Java.Lang.Object
	{
	}

	public sealed class RectWithUnit : Java.Lang.Object
	{
	}

	public sealed class Size2 : Java.Lang.Object
	{
	}

	public sealed class SizeWithUnitAndAspect : Java.Lang.Object
	{
	}
}
