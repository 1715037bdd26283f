/*
 * Carries, with the scan-done notification, whether the scanning screen should close.
 */
using System;

namespace GARVEVEX.Foundation.Scanning.Evsanix.Events
{
    public class ScanDoneEventArgs : EventArgs
    {
        public bool CloseView { get; set; }
    }
}
