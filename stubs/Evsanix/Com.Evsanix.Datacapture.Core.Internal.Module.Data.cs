// Stand-in for the camera barcode SDK binding (Com.Evsanix.Datacapture.Core.Internal.Module.Data): types the generated bindings name and no part holds; no SDK behind them.
using System;
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Data
{
	public abstract class NativeDataDecodingFactory : Java.Lang.Object
	{
		protected NativeDataDecodingFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
