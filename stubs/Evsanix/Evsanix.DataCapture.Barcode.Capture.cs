// Stand-in for the camera barcode SDK binding (Evsanix.DataCapture.Barcode.Capture): types the generated bindings name and no part holds; no SDK behind them.
using System.Threading.Tasks;
using Android.Runtime;
using Evsanix.DataCapture.Core.Capture;
using Evsanix.DataCapture.Core.Source;

namespace Evsanix.DataCapture.Barcode.Capture
{
	public sealed class BarcodeCapture : Java.Lang.Object
	{
		public static CameraSettings RecommendedCameraSettings => null;

		public static BarcodeCapture Create (DataCaptureContext dataCaptureContext, BarcodeCaptureSettings settings) => null;

		public bool Enabled { get; set; }

		public void AddListener (IBarcodeCaptureListener listener)
		{
		}

		public void RemoveListener (IBarcodeCaptureListener listener)
		{
		}

		public Task ApplySettingsAsync (BarcodeCaptureSettings settings) => Task.CompletedTask;
	}

	public interface IBarcodeCaptureListener : IJavaObject
	{
	}
}
