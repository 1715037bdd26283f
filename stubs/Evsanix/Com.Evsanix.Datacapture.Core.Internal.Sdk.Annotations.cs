// Stand-in for the camera barcode SDK binding (Com.Evsanix.Datacapture.Core.Internal.Sdk.Annotations): types the generated bindings name and no part holds; no SDK behind them.
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Annotations
{
	public interface IMockable : IJavaObject
	{
		Java.Lang.Class AnnotationType ();
	}
}
