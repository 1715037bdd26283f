using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.UiControls.Models;
using GARVEVEX.Foundation.Ui.Dialogs;

namespace Ralbebex.Mobile.Ui.UiElements
{
    /// <summary>
    /// Shows a popup for selecting the status of an item
    /// </summary>
    public class ItemStatusDialog : PopupListDialog
    {
        public ItemStatusDialog()
        {
            Title = "ItemDetail_StatusMenu";
        }

        /// <summary>
        /// Shows the popup for changing the status of the checked items, offering the statuses available
        /// for them.
        /// </summary>
        /// <param name="viewModel"></param>
        public void ShowMenu(ItemListViewModel viewModel)
        {
            // Clear the entries from previous use.
            Clear();

            // Options are built only when an item is selected. Its TierId is passed to every
            // option, while the statuses offered come from the checked items.
            var itModel = viewModel.SelectedItem;

            if (itModel != null)
            {
                var checkedItems = viewModel.GetCheckedItems();
                var availableStatusesForItem = viewModel.GetAvailableStatusesForItems(checkedItems);

                // With no available statuses the popup is not shown, but it has already been
                // cleared.
                if (availableStatusesForItem.Count > 0)
                {
                    // Build the status menu based on the status of the item.
                    availableStatusesForItem.ForEach(status =>
                    {
                        var option = Localization.GetEnumString(status);
                        AddOption(option, () =>
                        {
                            // The status is passed as its integer value, and every checked item is
                            // processed through ProcessActionForAll.
                            viewModel.ProcessActionForAll(itModel.TierId, (int)status);
                        });
                    });

                    Show();
                }
            }
        }
    }
}
