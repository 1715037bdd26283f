/*
 * Lets the user credit part of an item's planned package quantity. The starting credit count comes
 * from any existing partial credit, and the options run from 1 up to one less than the planned
 * quantity.
 */
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Ui.Models;
using System.Linq;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Ui.ViewModels.Payments
{
    public class PartialCreditViewModel : MlxViewModel
    {
        public ItemTierModel ItemTierModel { get; set; }

        /// <summary>
        /// Opening this view deselects the item tier. With no existing partial credit the count
        /// starts at 1.
        /// </summary>
        public PartialCreditViewModel(ItemTierModel itemTierModel)
        {
            ItemTierModel = itemTierModel;
            itemTierModel.IsSelected = false;
            var partialCredit = ItemTierModel.Item.PartialCredit;
            CreditCount = partialCredit != null ? partialCredit.Count : 1;
        }

        public int PlannedCount => ItemTierModel.Item.ExpectedPayment.Package.Qty;

        /// <summary>
        /// For example, 5 planned and 2 credited leaves 3.
        /// </summary>
        public int RemainingCount => PlannedCount - CreditCount;

        public string Description => ItemTierModel.Item.ExpectedPayment.Package.Description;

        public string Units => ItemTierModel.Item.UnitOfMeasure;

        public bool DescriptionIsVisible => !string.IsNullOrEmpty(Description);

        private int _creditCount;
        public int CreditCount
        {
            get { return _creditCount; }
            set
            {
                _creditCount = value;
                OnPropertyChanged("CreditCount");
                OnPropertyChanged("RemainingCount");
            }
        }

        private List<int> _creditCountOptions = null;
        /// <summary>
        /// Built on first read and cached, so it does not follow later changes to PlannedCount.
        /// </summary>
        public List<int> CreditCountOptions
        {
            get
            {
                if (_creditCountOptions != null)
                    return _creditCountOptions;

                _creditCountOptions = LoadOptions();
                return _creditCountOptions;
            }
        }

        private List<int> LoadOptions()
        {
            // Yields 1 through PlannedCount - 1, for example 1 to 4 when 5 are planned, so a full
            // quantity is never offered. A PlannedCount of 1 gives an empty list.
            return Enumerable.Range(1, PlannedCount - 1).ToList();
        }
    }
}
