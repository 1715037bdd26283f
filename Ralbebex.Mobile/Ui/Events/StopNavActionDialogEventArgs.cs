using System;

namespace Ralbebex.Mobile.Ui.Events
{
    /// <summary>
    /// Defines the properties of an event for a stop nav action event.
    /// </summary>
    public class StopNavActionDialogEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets whether to block clicks until the dialog dismisses.
        /// </summary>
        public bool BlockClicks { get; set; }

        /// <summary>
        /// Gets or sets the debounce time in milliseconds that will supress
        /// repeate executions of the handler.
        /// </summary>
        public int DebounceMsecs { get; set; }
    }
}
