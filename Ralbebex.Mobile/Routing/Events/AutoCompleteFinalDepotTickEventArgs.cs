/*
 * Tick progress data that also carries the final depot stop being auto-completed.
 */
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Events
{
    public class AutoCompleteFinalDepotTickEventArgs : TickEventArgs
    {
        public Stop FinalDepo { get; set; }
    }
}
