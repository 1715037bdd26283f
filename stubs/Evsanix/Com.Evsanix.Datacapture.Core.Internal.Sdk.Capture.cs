// Stand-in for the camera barcode SDK binding (Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture): types the generated bindings name and no part holds; no SDK behind them.
using System;
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture
{
	public abstract class NativeDataCaptureContext : Java.Lang.Object
	{
		protected NativeDataCaptureContext (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Module.Capture.NativeRecognitionContextSettings Settings { get; }
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource FrameSource { get; }
		public abstract NativeFeatureAvailability GetFeatureAvailability (NativeLicensedFeature p0);
		public abstract NativeFrameOfReference FrameOfReference { get; }
		public abstract NativeLicenseInfo LicenseInfo { get; }
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture AddModeAsyncWrapped (NativeDataCaptureMode p0);
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture RemoveAllModesAsyncWrapped ();
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture RemoveModeAsyncWrapped (NativeDataCaptureMode p0);
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture SetFrameSourceAsyncWrapped (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource p0);
		public abstract void AddFrameListenerAsync (NativeDataCaptureContextFrameListener p0);
		public abstract void AddListenerAsync (NativeDataCaptureContextListener p0, int p1);
		public abstract void ApplySettings (NativeDataCaptureContextSettings p0);
		public abstract void DisposeAsync ();
		public abstract void RemoveFrameListenerAsync (NativeDataCaptureContextFrameListener p0);
		public abstract void RemoveListenerAsync (NativeDataCaptureContextListener p0);
		public abstract void SetCurrentContextStatusCode (Java.Util.EnumSet p0);
		public abstract void SetFrameOfReferenceViewSizeAndOrientation (global::Evsanix.DataCapture.Core.Common.Geometry.SizeWithUnit p0, float p1, int p2);
	}

	public abstract class NativeDataCaptureContextFrameListener : Java.Lang.Object
	{
	}

	public abstract class NativeDataCaptureContextListener : Java.Lang.Object
	{
	}

	public abstract class NativeDataCaptureMode : Java.Lang.Object
	{
	}

	public sealed class NativeFrameOfReference : Java.Lang.Enum
	{
		NativeFrameOfReference (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	public abstract class NativeLicenseInfo : Java.Lang.Object
	{
	}

	public sealed class NativeLicensedFeature : Java.Lang.Enum
	{
		NativeLicensedFeature (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	public abstract class NativeServerEndpoint : Java.Lang.Object
	{
	}
}
