using System;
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
        bool IsDisconnected();

        event EventHandler ConnectionEstablished;
        event EventHandler ConnectionLost;

        /// <summary>The names of the paired devices the scanner can be.</summary>
        System.Collections.Generic.List<string> PossibleDevices();

        /// <summary>The device the service connects to when enabled.</summary>
        string SelectedDeviceName { get; set; }

        void Disconnect(bool forgetDevice);

        /// <summary>Opens the system's pairing screen.</summary>
        void NavigateToPairingScreen();

        string CurrentStateDescription();
    }
}
