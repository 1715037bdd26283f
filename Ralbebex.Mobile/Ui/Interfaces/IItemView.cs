/*
 * Lets item logic drive the item list view: scroll to an ItemTierModel and select it unless told
 * not to, show or hide its pallet, and wait for completion.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.UiControls.Models;
using GARVEVEX.Foundation.Ui.Controls;

namespace Ralbebex.Mobile.Ui.Interfaces
{
    public interface IItemView
    {
        void ScrollToAndSelectItem(ItemTierModel item, bool select = true);
        void ShowPalletInList(ItemTierModel itModel, bool palletIsVisible);
        bool WaitForItemCompletion();
    }
}
