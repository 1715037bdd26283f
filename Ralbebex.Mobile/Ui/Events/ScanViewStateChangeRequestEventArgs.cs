using System;

namespace Ralbebex.Mobile.Ui.Events
{
    /// <summary>
    /// Event args for a requested change in the state of the ScanView.
    /// </summary>
    public class ScanViewStateChangeRequestEventArgs : EventArgs
    {
        /// <summary>
        /// Whether the ScanView has been requested to be enabled or disabled.
        /// </summary>
        /// <value>True when enabled has been requested, false otherwise.</value>
        public bool Enabled { get; private set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="enabled">Whether the state was requested to be enabled or disabled.</param>
        public ScanViewStateChangeRequestEventArgs(bool enabled)
        {
            Enabled = enabled;
        }
    }
}
