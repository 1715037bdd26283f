// Stand-in for the camera barcode SDK binding (Evsanix.DataCapture.Core.UI.Animation): types the generated bindings name and no part holds; no SDK behind them.
using System;
using Android.Runtime;

namespace Evsanix.DataCapture.Core.UI.Animation
{
	public abstract class FloatPropertyCompat : Java.Lang.Object
	{
		protected FloatPropertyCompat (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public abstract float GetValue (Java.Lang.Object p0);
		public abstract void SetValue (Java.Lang.Object p0, float p1);
	}
}
