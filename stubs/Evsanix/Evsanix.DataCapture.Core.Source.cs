// Stand-in for the camera barcode SDK binding (Evsanix.DataCapture.Core.Source): types the generated bindings name and no part holds; no SDK behind them.
using System;
using Android.Runtime;

namespace Evsanix.DataCapture.Core.Source
{
	public interface IFrameSource : IJavaObject
	{
	}

	public interface IFrameSourceListener : IJavaObject
	{
	}

	public interface ITorchListener : IJavaObject
	{
		void OnTorchStateChanged (TorchState state);
	}

	public class FrameOutputEventArgs : EventArgs
	{
		public FrameOutputEventArgs (IFrameSource source, Evsanix.DataCapture.Core.Data.IFrameData frame)
		{
			Source = source;
			Frame = frame;
		}

		public IFrameSource Source { get; }
		public Evsanix.DataCapture.Core.Data.IFrameData Frame { get; }
	}

	public class ObservationStartedEventArgs : EventArgs
	{
		public ObservationStartedEventArgs (IFrameSource source)
		{
			Source = source;
		}

		public IFrameSource Source { get; }
	}
}
