// Stand-in for the camera barcode SDK binding (Evsanix.DataCapture.Core.Capture): types the generated bindings name and no part holds; no SDK behind them.
using System;
using Android.Runtime;

namespace Evsanix.DataCapture.Core.Capture
{
	public sealed class DataCaptureContextBuilder : Java.Lang.Object
	{
		public DataCaptureContextBuilder FrameworkName (string frameworkName) => null;
		public DataCaptureContext Build () => null;
	}

	public sealed class DataCaptureContextSettings : Java.Lang.Object
	{
	}

	public interface IDataCaptureContextFrameListener : IJavaObject
	{
	}

	public interface IDataCaptureContextListener : IJavaObject
	{
	}

	public interface IDataCaptureMode : IJavaObject
	{
	}

	public sealed class IDataCaptureContextListenerImplementor : Java.Lang.Object, IDataCaptureContextListener
	{
		readonly object sender;

		public IDataCaptureContextListenerImplementor (object sender)
		{
			this.sender = sender;
		}
	}

	public sealed class IDataCaptureContextFrameListenerImplementor : Java.Lang.Object, IDataCaptureContextFrameListener
	{
		readonly object sender;

		public EventHandler<FrameProcessingStartedEventArgs> OnFrameProcessingStartedHandler;
		public EventHandler<FrameProcessingFinishedEventArgs> OnFrameProcessingFinishedHandler;
		public EventHandler<FrameObservationStartedEventArgs> OnObservationStartedHandler;
		public EventHandler<FrameObservationStoppedEventArgs> OnObservationStoppedHandler;

		public IDataCaptureContextFrameListenerImplementor (object sender)
		{
			this.sender = sender;
		}

		internal static bool __IsEmpty (IDataCaptureContextFrameListenerImplementor value)
		{
			return value.OnFrameProcessingStartedHandler == null && value.OnFrameProcessingFinishedHandler == null
				&& value.OnObservationStartedHandler == null && value.OnObservationStoppedHandler == null;
		}
	}

	public class FrameProcessingStartedEventArgs : EventArgs
	{
	}

	public class FrameProcessingFinishedEventArgs : EventArgs
	{
	}

	public class FrameObservationStartedEventArgs : EventArgs
	{
	}

	public class FrameObservationStoppedEventArgs : EventArgs
	{
	}
}
