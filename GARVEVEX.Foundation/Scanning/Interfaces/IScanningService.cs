using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Scanning.Enums;
using GARVEVEX.Foundation.Scanning.Models;

namespace GARVEVEX.Foundation.Scanning.Interfaces
{
    /// <summary>
    /// A barcode scanner. Each scan is published as the broker event "BarcodeScanEvent"
    /// (ScanningEventArgs); ReadAsync waits for one read instead.
    /// </summary>
    public interface IScanningService
    {
        string ServiceName { get; }
        bool SupportsEmbeddedView { get; }
        bool ContinuousScanning { get; set; }
        bool LogBarcodes { get; set; }
        ScanningViewFinderType ViewFinderType { get; set; }
        bool Activate(string licenseKey);
        void InitializeScanner();
        void ConnectScanner();
        void DisconnectScanner();
        bool EnableScanner(bool enable = true);
        bool IsEnabled();
        bool HasPhysicalScanner();
        void ShutdownScanner();
        void OnResume();
        void OnPause();
        void Read(Action<BarcodeResult> onRead);
        Task<BarcodeResult> ReadAsync();
        SymbologyConfig GetSymbologyConfig();
        void SetSymbologyConfig(SymbologyConfig symbologyConfig);
    }

    /// <summary>The camera scanner of the Evsanix SDK.</summary>
    public interface IEvsanixScanningService : IScanningService
    {
    }

    /// <summary>A scanner paired over Bluetooth, which can drop its connection.</summary>
    public interface IBluetoothScanningService : IScanningService
    {
        event EventHandler ConnectionEstablished;
        event EventHandler ConnectionLost;
        /// <summary>The paired device the scanner connects to.</summary>
        string SelectedDeviceName { get; set; }
        IEnumerable<string> PossibleDevices();
        string CurrentStateDescription();
        bool IsDisconnected();
        void Disconnect(bool forgetDevice);
        void NavigateToPairingScreen();
    }
}
