namespace GARVEVEX.Foundation.Scanning.Enums
{
    public enum BarcodeStatus
    {
        /// <summary>A barcode was read.</summary>
        Decode,
        /// <summary>A barcode was read that the configuration does not accept.</summary>
        DecodeSymDisabled,
        /// <summary>The read was cancelled.</summary>
        Cancel
    }

    public enum ScanningViewFinderType
    {
        Barcode,
        ScreenFull,
        ShortWide,
        Rectangular
    }

    public enum CameraScanningServiceType
    {
        Evsanix,
        ZXing
    }
}
