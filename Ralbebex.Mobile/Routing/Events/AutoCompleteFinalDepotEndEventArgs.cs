/*
 * Event data reporting whether automatic final-depot completion succeeded.
 */
using System;

namespace Ralbebex.Mobile.Routing.Events
{
    public class AutoCompleteFinalDepotEndEventArgs : EventArgs
    {
        public bool Success { get; set; }
    }
}
