using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Scanning.Enums;
using GARVEVEX.Foundation.Scanning.Interfaces;
using GARVEVEX.Foundation.Scanning.Models;
using GARVEVEX.Foundation.Scanning.Utils;

namespace GARVEVEX.Foundation.Scanning.Services
{
    /// <summary>
    /// What the scanners share: publishing scans, a read that waits for the next scan, and the
    /// length filters of the configuration. A filter on a type that the scanner cannot limit
    /// itself is applied here: a barcode outside it gives DecodeSymDisabled.
    /// </summary>
    public abstract class AbstractScanningService : IScanningService
    {
        private Dictionary<Symbology, LengthSpan> lastLengthFilters = new Dictionary<Symbology, LengthSpan>();
        private Dictionary<Symbology, LengthSpan> softLengthFilters = new Dictionary<Symbology, LengthSpan>();
        private TaskCompletionSource<BarcodeResult> pendingRead;

        [Publishes("BarcodeScanEvent", typeof(EventHandler<ScanningEventArgs>))]
        public event EventHandler<ScanningEventArgs> BarcodeScanEvent;

        [Publishes("ScanningServiceStateChanged", typeof(EventHandler<ScanningServiceStateChangedEventArgs>))]
        public event EventHandler<ScanningServiceStateChangedEventArgs> ScanningServiceStateChanged;

        public ILoggerService Logger => Resolver.Resolve<ILoggerService>();

        public abstract string ServiceName { get; }
        public virtual bool SupportsEmbeddedView => false;
        public bool ContinuousScanning { get; set; }
        public bool LogBarcodes { get; set; }
        public ScanningViewFinderType ViewFinderType { get; set; }

        /// <summary>Scanners that need no licence key are active from the start.</summary>
        public virtual bool Activate(string licenseKey) => true;

        public abstract void ConnectScanner();
        public abstract void DisconnectScanner();
        public abstract bool EnableScanner(bool enable);
        public abstract bool HasPhysicalScanner();
        public abstract bool IsEnabled();
        public abstract void ShutdownScanner();

        public virtual void InitializeScanner()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void Read(Action<BarcodeResult> onRead)
        {
            ReadAsync().ContinueWith(t => onRead(t.Result));
        }

        /// <summary>Completes with the next scan, which is then not published as an event.</summary>
        public virtual Task<BarcodeResult> ReadAsync()
        {
            pendingRead = new TaskCompletionSource<BarcodeResult>();
            return pendingRead.Task;
        }

        /// <summary>Null: this scanner has no configuration of barcode types.</summary>
        public virtual SymbologyConfig GetSymbologyConfig() => null;

        public virtual void SetSymbologyConfig(SymbologyConfig symbologyConfig)
        {
        }

        protected BarcodeResult CreateBarcodeResult(string data, Symbology symbology, string code)
        {
            var result = new BarcodeResult(data, symbology, code);
            if (softLengthFilters.TryGetValue(symbology, out var span) && !span.Contains(data?.Length ?? 0))
            {
                result.Status = BarcodeStatus.DecodeSymDisabled;
                LogInfoOrDebug($"Barcode of {symbology} with {data?.Length ?? 0} characters is outside its length filter {span}");
            }
            if (LogBarcodes)
                LogBarcodeResult(result);
            return result;
        }

        protected void PublishBarcodeScanEvent(ScanningEventArgs args)
        {
            var read = pendingRead;
            pendingRead = null;
            if (read != null)
                read.TrySetResult(args.BarcodeResult);
            else
                BarcodeScanEvent?.Invoke(this, args);
        }

        protected void PublishScanningServiceStateChangedEvent(ScanningServiceStateChangedEventArgs args)
        {
            ScanningServiceStateChanged?.Invoke(this, args);
        }

        /// <summary>Puts the length filters of the last configuration set into this one.</summary>
        protected void AddLastLengthFilters(SymbologyConfig symbologyConfig)
        {
            foreach (var filter in lastLengthFilters)
                symbologyConfig.SetLengthFilter(filter.Key, filter.Value);
        }

        /// <summary>
        /// Keeps the valid length filters of the configuration; those of types the scanner cannot
        /// limit itself are applied by CreateBarcodeResult. True when the filters changed.
        /// </summary>
        protected bool UpdateLengthFilters(SymbologyConfig symbologyConfig, SymbologyMap map)
        {
            var filters = symbologyConfig.LengthFilters.Where(f => f.Value.IsValid).ToDictionary(f => f.Key, f => f.Value);
            var changed = filters.Count != lastLengthFilters.Count
                || filters.Any(f => !lastLengthFilters.TryGetValue(f.Key, out var last) || last.Min != f.Value.Min || last.Max != f.Value.Max);
            lastLengthFilters = filters;
            softLengthFilters = filters.Where(f => !map.HasNativeLengthFilter(f.Key)).ToDictionary(f => f.Key, f => f.Value);
            return changed;
        }

        protected void LogEnabledSymbologies(SymbologyConfig symbologyConfig)
        {
            LogInfoOrDebug($"{ServiceName} symbologies enabled: {string.Join(", ", symbologyConfig.GetEnabledSymbologies())}");
        }

        protected void LogSetConfigException(Exception e)
        {
            Logger?.Error(e, $"{ServiceName}: setting the symbology config failed");
        }

        protected void LogBarcodeResult(BarcodeResult result)
        {
            LogInfoOrDebug($"{ServiceName} barcode: {result}");
        }

        /// <summary>Information when barcodes are logged, else Debug.</summary>
        protected void LogInfoOrDebug(string message)
        {
            if (LogBarcodes)
                Logger?.Information(message);
            else
                Logger?.Debug(message);
        }
    }
}
