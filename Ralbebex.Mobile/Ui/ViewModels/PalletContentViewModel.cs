/*
 * Shows the items of a single pallet through the shared item-list behaviour. It turns off service
 * items, partial checks, the Done button and the Defer action. Item rows and the one pallet header
 * row cannot be swiped left to right. When no item of the pallet is still pending after a close,
 * the view returns to the item count or list page.
 */
#region Using Declarations
using System.Collections.Generic;

using GARVEVEX.Foundation.Core.Collections;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Filters;
using Ralbebex.Mobile.UiControls.Enums;
using System.Linq;
using GARVEVEX.Foundation.Ui.Dialogs;
using GARVEVEX.Foundation.Core.Utils;
#endregion

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class PalletContentViewModel : ItemListViewModel
    {
        #region Members

        /// <summary>
        /// Built on first read of OnePalletList and reused afterwards.
        /// </summary>
        private CustomObservableCollection<SwipeTierModelBase> _onePalletList;

        #endregion

        #region Properties

        public PalletSurrogate PalletSurrogate
        {
            get;
            set;
        }

        /// <summary>
        /// Needs PalletSurrogate, which the constructor sets, before the first read.
        /// </summary>
        public CustomObservableCollection<SwipeTierModelBase> OnePalletList
        {
            get
            {
                if (_onePalletList == null)
                {
                    // A single non-selectable pallet row drawn with the tier-content background.
                    var palletTier = new PalletTierModel(PalletSurrogate);
                    palletTier.IsSelectionDisabled = true;
                    palletTier.BlockLeftToRightSwipeGesture = true;
                    palletTier.HighlightColorKey = "TierContentViewBackgroundColor";

                    _onePalletList = new CustomObservableCollection<SwipeTierModelBase>();
                    _onePalletList.Add(palletTier);
                }

                return _onePalletList;
            }
        }

        public override bool AllowServiceItems
        {
            get { return false; }
        }

        public override bool AllowPartialItemCheck
        {
            get { return false; }
        }

        public override bool DoneIsVisible
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region Constructor

        public PalletContentViewModel(PalletSurrogate palletSurrogate)
        {
            this.PalletSurrogate = palletSurrogate;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the surrogate's own list rather than a copy.
        /// </summary>
        protected override List<Item> BuildItemList()
        {
            var itemList = PalletSurrogate.Items;

            return itemList;
        }

        public override AvailableStatusesForItem GetAvailableStatusesForItems(List<Item> selectedItems)
        {
            // get from base
            AvailableStatusesForItem availableStatus = base.GetAvailableStatusesForItems(selectedItems);

            // we remove Defer from the list
            availableStatus.Remove(ButtonActionType.Defer);

            return availableStatus;
        }

        protected override ItemFilter LoadItemFilter()
        {
            return ItemFilterManager.GetFilter(PalletSurrogate.Pallet, false);
        }

        protected override ItemTierModel CreateItemTierModel(Item item)
        {
            var model = base.CreateItemTierModel(item);
            model.BlockLeftToRightSwipeGesture = true;

            return model;
        }

        /// <summary>
        /// TrueForAll is true for an empty list, so a pallet without items also returns at once.
        /// </summary>
        protected override void AfterClose2020Items(List<Item> itemsToClose)
        {
            // each item of the pallet has been closed
            if (PalletSurrogate.Items.TrueForAll(i => !i.Status.IsPending()))
            {
                // return to ItemCountViewModel page or ItemTypeViewModel page
                ReturnToItemCountOrList();
            }
        }

        #endregion
    }
}
