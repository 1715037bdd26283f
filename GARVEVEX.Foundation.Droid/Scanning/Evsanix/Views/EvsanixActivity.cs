using Android.App;
using Android.OS;
using Android.Widget;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Scanning.Evsanix.Events;
using GARVEVEX.Foundation.Scanning.Evsanix.Services;
using GARVEVEX.Foundation.Scanning.Interfaces;
using Evsanix.DataCapture.Barcode.Capture;
using Evsanix.DataCapture.Core.Data;
using Evsanix.DataCapture.Core.UI;

namespace GARVEVEX.Foundation.Scanning.Evsanix.Views
{
    /// <summary>
    /// The full-screen camera reader that ReadAsync opens: the first barcode read ends the scan
    /// and closes it; back cancels the read.
    /// </summary>
    [Activity(Label = "Scan", NoHistory = true)]
    public class EvsanixActivity : Activity, IBarcodeCaptureListener
    {
        private EvsanixScanningService scanningService;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            scanningService = Resolver.Resolve<IScanningService>() as EvsanixScanningService;
            // Without a context the SDK is not licensed (Activate failed or was never called), so
            // the camera has nothing to show and reads nothing.
            if (scanningService.DataCaptureContext == null)
            {
                Finish();
                return;
            }
            var layout = new RelativeLayout(this);
            layout.AddView(scanningService.SetupView(DataCaptureView.Create(this, scanningService.DataCaptureContext)));
            scanningService.OnScanDone += OnScanDone;
            scanningService.RegisterBarcodeCaptureListener(this);
        }

        private void OnScanDone(object sender, ScanDoneEventArgs e)
        {
            if (e.CloseView)
                RunOnUiThread(Finish);
        }

        public override void OnBackPressed()
        {
            scanningService.FinishScanning();
        }

        protected override void OnDestroy()
        {
            scanningService.OnScanDone -= OnScanDone;
            scanningService.UnregisterBarcodeCaptureListener(this);
            scanningService.ShutdownScanner();
            base.OnDestroy();
        }

        public void OnBarcodeScanned(BarcodeCapture barcodeCapture, BarcodeCaptureSession session, IFrameData frameData)
        {
            scanningService.HandleBarcodeScanned(session);
        }

        public void OnObservationStarted(BarcodeCapture barcodeCapture)
        {
        }

        public void OnObservationStopped(BarcodeCapture barcodeCapture)
        {
        }

        public void OnSessionUpdated(BarcodeCapture barcodeCapture, BarcodeCaptureSession session, IFrameData frameData)
        {
        }
    }
}
