/*
 * Holds the localized headers and labels and the currency text for a product table. Subclasses
 * fill the decimal totals and ProductListItems, and the text properties format those values each
 * time they are read.
 */
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Payments.Processor;

namespace Ralbebex.Mobile.Ui.ViewModels.Payments
{
    public class ProductTableViewModelBase : MlxViewModel
    {
        public PaymentsViewModel PaymentsViewModel { get; set; }

        public string ForHeader => Localization.GetString("Payments_ForHeader");
        public string ProductHeader => Localization.GetString("Payments_ProductHeader");
        public string QtyHeader => Localization.GetString("Payments_QuantityHeader");
        public string AmountHeader => Localization.GetString("Payments_AmountHeader");

        public string SubtotalLabel => Localization.GetString("Payments_SummarySubtotal");
        public string TaxLabel => Localization.GetString("Payments_SummaryTax");
        public string TotalLabel => Localization.GetString("Payments_SummaryTotal");

        public decimal SubTotal { get; set; }
        /// <summary>
        /// This is computed on every read, so it follows SubTotal. No change notification is raised
        /// when SubTotal changes.
        /// </summary>
        public string SubtotalText => Currency.ToCurrency(SubTotal);

        public decimal Tax { get; set; }

        public string TaxText => Currency.ToCurrency(Tax);

        public decimal Total { get; set; }

        public string TotalText => Currency.ToCurrency(Total);

        public List<ProductTableListItem> ProductListItems { get; set; }
    }

    public class ProductTableListItem
    {
        public string For { get; set; }

        public string Desc { get; set; }

        public string Qty { get; set; }

        public decimal Amount { get; set; }

        /// <summary>
        /// A hidden amount is shown as three spaces, which keeps the row alignment. Otherwise the
        /// amount is formatted through Currency.ToCurrency.
        /// </summary>
        public string AmountText => HideAmount ? "   " : Currency.ToCurrency(Amount);

        public bool HideAmount { get; set; }

        /// <summary>
        /// Nothing in ProductPaymentDetailViewModel.LoadData sets this for the rows it builds.
        /// </summary>
        public Product Product { get; set; }
    }
}
