/*
 * Drives camera barcode capture through the library. Activate creates the DataCaptureContext from
 * a license key, and InitializeScanner builds the camera and BarcodeCapture once from shared
 * settings. Views call SetupView to attach an overlay, and a single listener slot decides who
 * receives captures. HandleBarcodeScanned turns recognized barcodes into results that either
 * complete the pending ReadAsync task or are published as scan events on the main thread.
 * FinishScanning disables capture, raises OnScanDone and completes any pending read, with a Cancel
 * result when none was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.Content;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Scanning.Interfaces;
using GARVEVEX.Foundation.Scanning.Models;
using GARVEVEX.Foundation.Scanning.Evsanix.Events;
using GARVEVEX.Foundation.Scanning.Evsanix.Utils;
using GARVEVEX.Foundation.Scanning.Evsanix.Views;
using GARVEVEX.Foundation.Scanning.Services;
using GARVEVEX.Foundation.Ui.Core.Utils;
using Evsanix.DataCapture.Barcode.Capture;
using Evsanix.DataCapture.Barcode.Data;
using Evsanix.DataCapture.Barcode.UI.Overlay;
using Evsanix.DataCapture.Core.Capture;
using Evsanix.DataCapture.Core.Common.Geometry;
using Evsanix.DataCapture.Core.Source;
using Evsanix.DataCapture.Core.UI;
using Evsanix.DataCapture.Core.UI.Viewfinder;
using Xamarin.Forms.Internals;
using Symbology = Evsanix.DataCapture.Barcode.Data.Symbology;

namespace GARVEVEX.Foundation.Scanning.Evsanix.Services
{
    /// <summary>
    /// Evsanix camera scanning service. Activate must succeed before any scanner use, because the
    /// DataCaptureContext it creates is used by InitializeScanner and by each view.
    /// </summary>
    public sealed class EvsanixScanningService : AbstractScanningService, IEvsanixScanningService
    {
        #region Public properties

        public override string ServiceName => "Evsanix";

        public override bool SupportsEmbeddedView => true;

        public int DuplicateBarcodeFilterTimePeriodInMs
        {
            get => _duplicateBarcodeFilterTimePeriodInMs;
            // The setter also rewrites the duplicate filter in the shared settings; the default of
            // 2000 becomes a TimeSpan of two seconds.
            set
            {
                _duplicateBarcodeFilterTimePeriodInMs = value;
                _settings.CodeDuplicateFilter = TimeSpan.FromMilliseconds(_duplicateBarcodeFilterTimePeriodInMs);
            }
        }

        internal DataCaptureContext DataCaptureContext { get; private set; }

        #endregion

        #region Internal events 

        internal event EventHandler<ScanDoneEventArgs> OnScanDone;

        #endregion

        #region Private properties

        /// <summary>
        /// The Activity registered in the resolver serves as the context from which ReadAsync
        /// starts the scanning activity.
        /// </summary>
        private Context GetAppContext() => Resolver.Resolve<Android.App.Activity>();

        #endregion

        #region Public methods

        public override bool Activate(string licenseKey)
        {
            // Activation happens once, so later calls return false even with a valid key. An empty
            // key or an exception from ForLicenseKey also yields false.
            if (_isActivated) return false;
            if (string.IsNullOrEmpty(licenseKey))
            {
                Logger.Warning("Missing licence key!");
                return false;
            }
            try
            {
                DataCaptureContext = DataCaptureContext.ForLicenseKey(licenseKey);
                Logger.Debug("Activated");
                // The assignment stores true and returns it, so the service is marked activated
                // only after the context exists.
                return _isActivated = true;
            }
            catch { }

            return false;
        }

        public override void ConnectScanner()
        {
            EnableScanner(true);
        }

        public override void DisconnectScanner()
        {
            EnableScanner(false);
        }

        public override bool EnableScanner(bool enable)
        {
            // Only a real state change initializes the scanner and publishes the state event; the
            // method returns true in every case.
            if (enable != _isEnabled)
            {
                _isEnabled = enable;
                // InitializeScanner returns at once after its first run, so re-enabling does not
                // rebuild the capture.
                if (enable) InitializeScanner();
                Logger.Debug("Changing scanner state to: " + (_isEnabled ? "enabled" : "disabled"));

                PublishScanningServiceStateChangedEvent(new ScanningServiceStateChangedEventArgs(enable));
            }

            return true;
        }

        public override bool HasPhysicalScanner() => false;

        public override bool IsEnabled() => _isEnabled;

        public override void ShutdownScanner()
        {
            // Before InitializeScanner has created the capture, there is nothing to stop. The
            // camera switch is started but not awaited.
            if (_barcodeCapture == null) return;
            _barcodeCapture.Enabled = false;
            _camera?.SwitchToDesiredStateAsync(FrameSourceState.Off);
        }

        #endregion

        #region Internal methods

        internal void StartScanning()
        {
            // This uses the same guard as ShutdownScanner. When no default camera was found, only
            // the capture is enabled.
            if (_barcodeCapture == null) return;
            _barcodeCapture.Enabled = true;
            _camera?.SwitchToDesiredStateAsync(FrameSourceState.On);
        }

        #endregion

        #region Private methods

        public override void InitializeScanner()
        {
            // The flag makes this a one-time setup; SetupView and SetSymbologyConfig call it so
            // the capture exists before they use it.
            if (_initialized) return;

            _camera = Camera.GetDefaultCamera();
            // Without a default camera, the capture is still created, but no frame source is
            // attached.
            if (_camera != null)
            {
                // Use the recommended camera settings for the BarcodeCapture mode.
                _camera.ApplySettingsAsync(BarcodeCapture.RecommendedCameraSettings);
                DataCaptureContext.SetFrameSourceAsync(_camera);
            }

            _settings.EnableSymbologies(EnabledSymbologies.ToList());
            EnabledSymbologies.ForEach(s => Logger.Debug($"Enabled symbology: {s}"));

            _settings.CodeDuplicateFilter = TimeSpan.FromMilliseconds(DuplicateBarcodeFilterTimePeriodInMs);

            // This needs the DataCaptureContext from Activate, and builds the capture with the
            // settings configured just above.
            _barcodeCapture = BarcodeCapture.Create(DataCaptureContext, _settings);

            _initialized = true;
        }

        public override void Read(Action<BarcodeResult> onRead)
        {
            ReadAsync().ContinueWith(t => onRead(t.Result));
        }

        public override async Task<BarcodeResult> ReadAsync()
        {
            Logger.Debug("Read async");

            // A new completion source replaces any earlier one, so only the latest read is
            // completed by FinishScanning or HandleBarcodeScanned.
            _readBarcodeTask = new TaskCompletionSource<BarcodeResult>();
            var activityContext = GetAppContext();
            activityContext.StartActivity(typeof(EvsanixActivity));

            StartScanning();

            // ConfigureAwait(false) lets the logging and the return continue off the caller's
            // context.
            var result = await _readBarcodeTask.Task.ConfigureAwait(false);
            LogBarcodeResult(result);
            return result;
        }

        internal DataCaptureView SetupView(DataCaptureView view)
        {
            FloatWithUnit FwU(float value) => new FloatWithUnit(value, MeasureUnit.Fraction);

            // Makes sure _barcodeCapture exists before the overlay is created from it.
            InitializeScanner();

            // The horizontal margins go in the first and third positions and the vertical ones in
            // the second and fourth. As fractions of 0.05 and 0.45, they leave a scan area of 90%
            // of the width and 10% of the height.
            view.ScanAreaMargins = new MarginsWithUnit(FwU(MARGINS_HORIZONTAL), FwU(MARGINS_VERTICAL),
                FwU(MARGINS_HORIZONTAL), FwU(MARGINS_VERTICAL));

            var overlay = BarcodeCaptureOverlay.Create(_barcodeCapture, view);
            // The Rectangular type picks a rectangular viewfinder; every other value falls back to
            // a laser line.
            overlay.Viewfinder = ViewFinderType == Enums.ScanningViewFinderType.Rectangular
                ? (IViewfinder)RectangularViewfinder.Create()
                : LaserlineViewfinder.Create();

            return view;
        }

        internal void UnregisterBarcodeCaptureListener(IBarcodeCaptureListener barcodeCaptureListener)
        {
            // Only the currently registered listener can be removed; a call with any other
            // listener, or with none registered, does nothing.
            if (_barcodeCaptureListener == null || _barcodeCaptureListener != barcodeCaptureListener) return;
            Logger.Debug("Unregistering listener");
            _barcodeCapture.RemoveListener(barcodeCaptureListener);
            _barcodeCaptureListener = null;
        }

        internal void RegisterBarcodeCaptureListener(IBarcodeCaptureListener barcodeCaptureListener)
        {
            // There is one listener slot. Registering the current listener again does nothing, and
            // a different listener first removes the previous one from the capture.
            if (_barcodeCaptureListener == barcodeCaptureListener) return;
            if (_barcodeCaptureListener != null)
            {
                UnregisterBarcodeCaptureListener(_barcodeCaptureListener);
            }

            Logger.Debug("Registering listener");
            _barcodeCapture.AddListener(_barcodeCaptureListener = barcodeCaptureListener);
        }

        internal void PublishBarcodeScanEvent(BarcodeResult barcodeResult)
        {
            // The event is raised on the main thread through ThreadUtil.
            ThreadUtil.BeginInvokeOnMainThread(() =>
            {
                PublishBarcodeScanEvent(new ScanningEventArgs(barcodeResult));
            });
        }

        internal BarcodeResult CreateBarcodeResult(Barcode barcode)
        {
            // The library symbology is mapped to the app model, and its library name is also kept
            // as a string in the result.
            var sym = _symMap.GetSymbology(barcode.Symbology);
            return CreateBarcodeResult(barcode.Data, sym, barcode.Symbology.ToString());
        }

        public override SymbologyConfig GetSymbologyConfig()
        {
            try
            {
                // The config starts from the symbology map, marks the currently enabled
                // symbologies and adds the last length filters. Any failure falls back to the base
                // configuration.
                var symConfig = new SymbologyConfig(_symMap);
                var enabled = _symMap.GetSymbologies(EnabledSymbologies);
                symConfig.SetEnabled(enabled);
                AddLastLengthFilters(symConfig);

                return symConfig;
            }
            catch (Exception e)
            {
                Logger.Error(e, "GetSymbologyConfig failed");
                return base.GetSymbologyConfig();
            }
        }

        public override void SetSymbologyConfig(SymbologyConfig symConfig)
        {
            try
            {
                if (symConfig == null) return;
                if (!_initialized)
                {
                    InitializeScanner();
                    Logger.Information("Set config requires initialization");
                }

                // Once a config with length filters arrives, this flag stays set, so later configs
                // keep updating native filters even without filters of their own.
                if (symConfig.HasLengthFilters) _lengthFiltersInUse = true;
                LogEnabledSymbologies(symConfig);

                var allowedAndEnabled = new List<Symbology>();
                var enabled = symConfig.GetEnabledSymbologies();
                var enabledCodes = _symMap.GetCodes(enabled).ToList();
                // When the enabled symbologies map to no library codes, every allowed code is
                // enabled; for example, a config with nothing enabled turns on all seventeen
                // allowed codes.
                if (!enabledCodes.Any()) enabledCodes = AllowedSymbologies.ToList();

                // Each mapped code is visited: allowed codes are switched on or off to match the
                // request, while requested codes outside the allowed list are only logged.
                // Requesting Qr plus an unlisted code enables Qr, disables the other allowed codes
                // and logs a warning for the unlisted one.
                _symMap.GetCodes().ForEach(code =>
                {
                    var isEnabled = enabledCodes.Contains(code);
                    if (AllowedSymbologies.Contains(code))
                    {
                        Logger.Debug($"Code: {code,-25}  enabled: {isEnabled}");
                        _settings.EnableSymbology(code, isEnabled);
                        if (isEnabled) allowedAndEnabled.Add(code);
                    }
                    else if (isEnabled)
                    {
                        var sym = _symMap.GetSymbology(code);
                        Logger.Warning($"Symbology {sym} ({code}) is unlicensed and cannot be enabled");
                    }
                });

                // EnabledSymbologies is static, so the new list is seen by every instance and by
                // later GetSymbologyConfig calls.
                EnabledSymbologies = allowedAndEnabled;

                SetNativeLengthFilters(symConfig, enabled);
                UpdateLengthFilters(symConfig, _symMap);

                // The updated settings are applied to the capture without awaiting.
                _barcodeCapture.ApplySettingsAsync(_settings);
            }
            catch (Exception e)
            {
                LogSetConfigException(e);
            }
        }

        /// <summary>
        /// For each symbology with a native length filter, a valid span on an enabled symbology
        /// replaces its active symbol counts. Otherwise, the counts recorded before the first
        /// change are restored, if any were recorded.
        /// </summary>
        private void SetNativeLengthFilters(SymbologyConfig symConfig, IEnumerable<Models.Symbology> enabled)
        {
            if (!_lengthFiltersInUse) return;

            var enabledSet = new HashSet<Models.Symbology>(enabled);
            foreach (var sym in _symMap.GetAllSymbologies())
            {
                if (!_symMap.HasNativeLengthFilter(sym)) continue;
                var span = symConfig.GetLengthFilter(sym);
                if (span?.IsValid == true && enabledSet.Contains(sym))
                {
                    // Native filtering counts symbols, so the span bounds are passed as symbol
                    // counts rather than character lengths.
                    UpdateActiveSymbolCounts(sym, Sequence(span).ToList());
                    Logger.Warning($"Evsanix native length filter on {sym} is based on symbol count, not char count.");
                }
                else
                {
                    if (!_defaultSymbolCountMap.ContainsKey(sym)) continue;
                    UpdateActiveSymbolCounts(sym, _defaultSymbolCountMap[sym]);
                }
            }
        }

        private void UpdateActiveSymbolCounts(Models.Symbology sym, ICollection<short> symbolCounts)
        {
            var code = _symMap.GetCode(sym);
            var symSettings = _settings.GetSymbologySettings(code);
            // The first change records the library's original counts, which later restores put
            // back.
            if (!_defaultSymbolCountMap.ContainsKey(sym))
            {
                _defaultSymbolCountMap.Add(sym, symSettings.ActiveSymbolCounts);
            }

            symSettings.ActiveSymbolCounts = symbolCounts;
        }

        /// <summary>
        /// Yields each value from Min to Max as a short; a span of 8 to 12 gives 8, 9, 10, 11 and
        /// 12.
        /// </summary>
        private IEnumerable<short> Sequence(LengthSpan span)
        {
            for (short i = (short)span.Min; i <= (short)span.Max; ++i)
            {
                yield return i;
            }
        }

        internal void FinishScanning(BarcodeResult barcodeResult = null, bool closeView = true)
        {
            // Capture is disabled before the scan-done event is raised and the read is completed.
            _barcodeCapture.Enabled = false;

            OnScanDone?.Invoke(this, new ScanDoneEventArgs() { CloseView = closeView});

            // With no result, the pending read completes as Cancel. TrySetResult returns false on
            // an already completed source instead of throwing, and clearing the field keeps later
            // scans from reaching it.
            _readBarcodeTask?.TrySetResult(barcodeResult ?? new BarcodeResult(Enums.BarcodeStatus.Cancel));
            _readBarcodeTask = null;
        }

        private readonly EvsanixSymbologyMap _symMap = new EvsanixSymbologyMap();
        private readonly BarcodeCaptureSettings _settings = BarcodeCaptureSettings.Create();
        private int _duplicateBarcodeFilterTimePeriodInMs = 2000;

        /// <summary>
        /// Holds the original symbol counts per symbology, filled on first change and used to
        /// restore them.
        /// </summary>
        private Dictionary<Models.Symbology, ICollection<short>> _defaultSymbolCountMap = new Dictionary<Models.Symbology, ICollection<short>>();

        private bool _isActivated;
        private Camera _camera;
        private BarcodeCapture _barcodeCapture;
        private IBarcodeCaptureListener _barcodeCaptureListener;
        private TaskCompletionSource<BarcodeResult> _readBarcodeTask;
        private bool _isEnabled;
        private bool _initialized;
        private bool _lengthFiltersInUse;

        internal void HandleBarcodeScanned(BarcodeCaptureSession session, bool isFromEmbeddedView = false)
        {
            Logger.Debug("OnBarcodeScanned");

            // Returns when the session or its newly recognized list is null or empty: a null
            // anywhere makes the negation null, and the ?? turns that into true.
            if (!session?.NewlyRecognizedBarcodes?.Any() ?? true) return;

            Logger.Debug($"Number of newly recognized barcodes: {session.NewlyRecognizedBarcodes.Count()}");

            // A single read from the scanning activity takes only the first barcode and finishes,
            // closing the view. Continuous scanning and the embedded view handle each barcode
            // instead.
            if (!ContinuousScanning && !isFromEmbeddedView)
            {
                var barcode = session.NewlyRecognizedBarcodes.First();
                FinishScanning(CreateBarcodeResult(barcode));
            }
            else
            {
                foreach (var barcode in session.NewlyRecognizedBarcodes)
                {
                    var barcodeResult = CreateBarcodeResult(barcode);
                    // A pending read takes the first barcode and the rest are published; with
                    // three barcodes and a pending read, the first completes the read and two
                    // become scan events.
                    if (_readBarcodeTask != null)
                    {
                        _readBarcodeTask?.TrySetResult(barcodeResult);
                        _readBarcodeTask = null;
                    }
                    else
                    {
                        PublishBarcodeScanEvent(barcodeResult);
                    }

                }

            }
        }

        #endregion

        #region Internal fields

        /// <summary>
        /// Reflects the public static read-only properties of the library's Symbology type. The
        /// LINQ query is deferred, so it runs again each time the sequence is enumerated.
        /// </summary>
        internal static readonly IEnumerable<Symbology> AllSymbologies = typeof(Symbology).GetProperties(
                BindingFlags.Public | BindingFlags.Static)
            .Where(p => p.CanRead && !p.CanWrite)
            .Select(p => p.GetValue(null)).Cast<Symbology>();

        #endregion

        #region Internal Properties

        /// <summary>
        /// This list is static and shared by all instances; SetSymbologyConfig enables only codes
        /// that appear in it.
        /// </summary>
        internal static IEnumerable<Symbology> AllowedSymbologies = new List<Symbology>
        {
            Symbology.Aztec,
            Symbology.Codabar,
            Symbology.Code128,
            Symbology.Code39,
            Symbology.Code93,
            Symbology.DataMatrix,
            Symbology.Ean13Upca,
            Symbology.Ean8,
            Symbology.Gs1Databar,
            Symbology.Gs1DatabarExpanded,
            Symbology.Gs1DatabarLimited,
            Symbology.InterleavedTwoOfFive,
            Symbology.MicroQr,
            Symbology.MsiPlessey,
            Symbology.Pdf417,
            Symbology.Qr,
            Symbology.Upce
        };

        /// <summary>
        /// Starts as the same list instance as AllowedSymbologies and is replaced by
        /// SetSymbologyConfig.
        /// </summary>
        internal static IEnumerable<Symbology> EnabledSymbologies = AllowedSymbologies;

        #endregion

        #region private constants

        private const float MARGINS_HORIZONTAL = 0.05f;
        private const float MARGINS_VERTICAL = 0.45f;

        #endregion
    }
}
