/*
 * Carries whether clicks are blocked and a debounce interval in milliseconds.
 */
using System;

namespace Ralbebex.Mobile.UiControls.Events
{
    public class StopNavActionDialogEventArgs : EventArgs
    {
        public bool BlockClicks { get; set; }

        public int DebounceMsecs { get; set; }
    }
}
