/*
 * Hosts the library's camera preview inside an Android layout and forwards its scans to the shared
 * scanning service. The constructor builds a DataCaptureView from the service's context and lets
 * the service configure it, which also initializes the scanner. Start and Resume register this
 * view as the service's one capture listener and turn the camera on. Stop and Pause undo both. A
 * flag keeps repeated calls from doing the work twice.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Scanning.Enums;
using GARVEVEX.Foundation.Scanning.Interfaces;
using GARVEVEX.Foundation.Scanning.Models;
using GARVEVEX.Foundation.Scanning.Evsanix.Services;
using GARVEVEX.Foundation.Ui.Controls.Interfaces;
using Evsanix.DataCapture.Barcode.Capture;
using Evsanix.DataCapture.Core.Data;
using Evsanix.DataCapture.Core.UI;

namespace GARVEVEX.Foundation.Scanning.Evsanix.Controls
{
    /// <summary>
    /// Embedded camera view. It acts as the single capture listener while started and relies on the
    /// resolved service being the Evsanix one.
    /// </summary>
    public sealed class EvsanixView : RelativeLayout, IEmbeddedScanView, IBarcodeCaptureListener
    {
        public ScanningViewFinderType ViewFinderType { get; set; }

        public event EventHandler<ScanningEventArgs> BarcodeScanEvent;

        public EvsanixView(Context context) : base(context)
        {
            Logger.Debug("Init, context: " + (context != null ? "OK" : "NULL"));

            // The service field is set by its initializer before this body runs, and its
            // DataCaptureContext is only created once Activate has succeeded.
            DataCaptureView view = DataCaptureView.Create(context, scanningService.DataCaptureContext);
            Initialize(view);
            AddView(view);
        }

        private void Initialize(DataCaptureView view) => scanningService.SetupView(view);

        #region Embedded view methods

        public void Pause()
        {
            Logger.Debug("Pause scanning");
            StopScanning();
        }

        public void Resume()
        {
            Logger.Debug("Resume scanning");
            StartScanning();
        }

        public void Start()
        {
            Logger.Debug("Start scanning");
            StartScanning();
        }

        public void Stop()
        {
            Logger.Debug("Stop scanning");
            StopScanning();
        }

        private bool scanningStarted;

        private void StartScanning()
        {
            // This guard makes Start and Resume idempotent, so a Resume after Start neither
            // registers twice nor restarts the camera.
            if (scanningStarted) return;
            scanningService.RegisterBarcodeCaptureListener(this);
            scanningService.StartScanning();
            scanningStarted = true;
        }

        private void StopScanning()
        {
            // Pause and Stop both end here; without a prior start, nothing is unregistered or shut
            // down.
            if (!scanningStarted) return;
            scanningService.UnregisterBarcodeCaptureListener(this);
            scanningService.ShutdownScanner();
            scanningStarted = false;
        }

        #endregion

        #region Barcode capture listener interface

        public void OnBarcodeScanned(BarcodeCapture barcodeCapture, BarcodeCaptureSession session,
            IFrameData frameData)
        {
            // Passing isFromEmbeddedView true sends each barcode down the service's per-barcode
            // path, so a scan here never calls FinishScanning and never closes a view.
            scanningService.HandleBarcodeScanned(session, isFromEmbeddedView: true);
        }

        public void OnObservationStarted(BarcodeCapture barcodeCapture)
        {
        }

        public void OnObservationStopped(BarcodeCapture barcodeCapture)
        {
        }

        public void OnSessionUpdated(BarcodeCapture barcodeCapture, BarcodeCaptureSession session,
            IFrameData frameData)
        {
        }

        #endregion

        #region Private fields and properties

        protected override void Dispose(bool disposing)
        {
            // The service removes a listener only if it is the one currently registered, so
            // disposing a view that another view replaced leaves that other listener in place.
            scanningService.UnregisterBarcodeCaptureListener(this);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Null if the registered service is not the Evsanix one, so the constructor would then
        /// fail.
        /// </summary>
        private readonly EvsanixScanningService scanningService =
            Resolver.Resolve<IScanningService>() as EvsanixScanningService;

        private readonly ILoggerService Logger = new PrefixLoggerProxy(typeof(EvsanixView));

        /// <summary>
        /// A zero Handle means the Java peer of this view has been released.
        /// </summary>
        public bool IsDisposed => Handle == System.IntPtr.Zero;

        #endregion
    }
}
