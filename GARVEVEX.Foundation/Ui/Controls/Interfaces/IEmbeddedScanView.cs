/*
 * Contract for a native scan view embedded in a page: start, stop, pause and resume controls, a
 * viewfinder shape, a disposed flag, and an event that delivers scan results.
 */
using GARVEVEX.Foundation.Scanning.Enums;
using System;
using GARVEVEX.Foundation.Scanning.Models;

namespace GARVEVEX.Foundation.Ui.Controls.Interfaces
{
    public interface IEmbeddedScanView
    {
        void Start();
        void Stop();
        void Pause();
        void Resume();

        ScanningViewFinderType ViewFinderType { get; set; }
        bool IsDisposed { get; }

        event EventHandler<ScanningEventArgs> BarcodeScanEvent;
    }
}
