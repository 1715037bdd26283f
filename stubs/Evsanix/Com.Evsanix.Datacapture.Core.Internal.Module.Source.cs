// Stand-in for the camera barcode SDK binding (Com.Evsanix.Datacapture.Core.Internal.Module.Source): types the generated bindings name and no part holds; no SDK behind them.
using System;
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Source
{
	public abstract class NativeAbstractCamera : Java.Lang.Object
	{
		protected NativeAbstractCamera (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public abstract NativeFrameSource AsFrameSource ();
	}

	public abstract class NativeCameraDelegateSettings : Java.Lang.Object
	{
	}

	public class NativeFocusSettings : Java.Lang.Object
	{
	}

	public abstract class NativeFrameSource : Java.Lang.Object
	{
	}

	public sealed class NativeNoiseReduction : Java.Lang.Enum
	{
		NativeNoiseReduction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	public sealed class NativeTonemapCurve : Java.Lang.Enum
	{
		NativeTonemapCurve (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
