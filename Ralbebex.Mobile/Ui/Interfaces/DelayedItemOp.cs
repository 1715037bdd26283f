/*
 * Pairs an item with an operation so the two can be applied later.
 */
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Enums;

namespace Ralbebex.Mobile.Ui.Interfaces
{
    public class DelayedItemOp
    {
        public ItemOperation Operation { get; set; }

        public Item Item { get; set; }
    }
}
