// Stand-in for the camera barcode SDK binding (Com.Evsanix.Datacapture.Core.Internal.Sdk.Source): types the generated bindings name and no part holds; no SDK behind them.
using System;
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Source
{
	public abstract class NativeAndroidCamera : Java.Lang.Object
	{
		protected NativeAndroidCamera (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public abstract bool IsTorchAvailable { get; }
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeAbstractCamera AsAbstractCamera ();
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource AsFrameSource ();
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture ApplySettingsAsyncAndroid (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraSettings p0);
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture SwitchToDesiredStateAsyncAndroid (global::Evsanix.DataCapture.Core.Source.FrameSourceState p0);
		public abstract global::Evsanix.DataCapture.Core.Source.CameraPosition Position { get; }
		public abstract global::Evsanix.DataCapture.Core.Source.FrameSourceState CurrentState { get; }
		public abstract global::Evsanix.DataCapture.Core.Source.FrameSourceState DesiredState { get; }
		public abstract void AddListenerAsync (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener p0);
		public abstract void ApplyTorchStateAsync (global::Evsanix.DataCapture.Core.Source.TorchState p0);
		public abstract void OnFrameOutputAndroid (NativeCameraFrameData p0);
		public abstract void RemoveListenerAsync (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener p0);
		public abstract void SetDelegate (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate p0);
	}

	public class NativeBitmapInfo : Java.Lang.Object
	{
	}
}
