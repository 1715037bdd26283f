using System;
using GARVEVEX.Foundation.Scanning.Enums;

namespace GARVEVEX.Foundation.Scanning.Models
{
    public class BarcodeResult
    {
        public BarcodeResult(BarcodeStatus status)
        {
            Status = status;
        }

        public BarcodeResult(BarcodeStatus status, Symbology symbology, string code)
        {
            Status = status;
            Symbology = symbology;
            Code = code;
        }

        public BarcodeResult(string barcode, Symbology symbology, string code = null)
            : this(BarcodeStatus.Decode, symbology, code)
        {
            Barcode = barcode;
        }

        public BarcodeStatus Status { get; set; }
        public string Barcode { get; set; }
        public Symbology Symbology { get; set; }
        /// <summary>The scanner's own code of the barcode type.</summary>
        public string Code { get; set; }

        public bool Success => Status == BarcodeStatus.Decode && !string.IsNullOrEmpty(Barcode);

        public override string ToString() => $"{Status} {Symbology} ({Code}) '{Barcode}'";
    }

    public class ScanningEventArgs : EventArgs
    {
        public ScanningEventArgs(BarcodeResult barcodeResult)
        {
            BarcodeResult = barcodeResult;
        }

        public BarcodeResult BarcodeResult { get; }
    }

    public class ScanningServiceStateChangedEventArgs : EventArgs
    {
        public ScanningServiceStateChangedEventArgs(bool isEnabled)
        {
            IsEnabled = isEnabled;
        }

        public bool IsEnabled { get; }
    }
}
