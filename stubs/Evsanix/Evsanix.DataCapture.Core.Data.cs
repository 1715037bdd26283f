// Stand-in for the camera barcode SDK binding (Evsanix.DataCapture.Core.Data): types the generated bindings name and no part holds; no SDK behind them.
using Android.Runtime;

namespace Evsanix.DataCapture.Core.Data
{
	public interface IFrameData : IJavaObject
	{
	}

	public sealed class Range : Java.Lang.Object
	{
	}
}
