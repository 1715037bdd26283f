/*
 * Carries one partial item together with its pallet id, labels and status, and flags for whether
 * it can be adjusted, restored, selected or serviced.
 */
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Ui.Models
{
    public class PartialItemViewData
    {
        public Item PartialItem { get; set; }
        public string PalletId { get; set; }
        public string PalletLabel { get; set; }
        public string QtyLabel { get; set; }
        public bool PalletIsBroken { get; set; }
        public string StatusText { get; set; }
        public RoutingStatus Status { get; set; }
        public bool CanAdjust { get; set; }
        public bool CanRestore { get; set; }
        public bool CanSelect { get; set; }
        public bool CanService { get; set; }
    }
}
