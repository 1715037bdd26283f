// Stand-in for the camera barcode SDK binding (Evsanix.DataCapture.Core.UI.Viewfinder): types the generated bindings name and no part holds; no SDK behind them.
using Android.Runtime;

namespace Evsanix.DataCapture.Core.UI.Viewfinder
{
	public interface IViewfinder : IJavaObject
	{
	}

	public sealed class RectangularViewfinder : Java.Lang.Object, IViewfinder
	{
		public static RectangularViewfinder Create () => null;
	}

	public sealed class LaserlineViewfinder : Java.Lang.Object, IViewfinder
	{
		public static LaserlineViewfinder Create () => null;
	}
}
