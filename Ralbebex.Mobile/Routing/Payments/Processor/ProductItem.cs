/*
 * Accumulates one unit-of-measure and purpose group of a product. Product.AddProductItem sums into
 * it the quantities, catch weights, partial credit counts, catch-weight prices and per-unit
 * allowances and charges, and Product.CalculatePayment reads these values to set ProductItemTotal.
 */
namespace Ralbebex.Mobile.Routing.Payments.Processor
{
    using System.Collections.Generic;
    using GARVEVEX.Foundation.Core.Utils;
    using Model.Enums.Payments;
    using Model.Models;

    public class ProductItem
    {
        private List<Item> _orderItems;

        public string UnitOfMeasure { get; set; }
        public PaymentCreditType CreditType { get; set; }
        public int PartialCreditCount { get; set; }
        public string PurposeId { get; set; }
        public decimal PartialCredit { get; set; }
        public decimal AcceptedQty { get; set; }
        public decimal ServiceQty { get; set; }
        public decimal Price { get; set; }
        public decimal PackageQty { get; set; }
        public decimal CatchWeight { get; set; }
        public decimal ActCatchWeight { get; set; }
        public decimal ProductItemTotal { get; set; }
        public decimal AllowancesBeforeTax { get; set; }
        public decimal AllowancesAfterTax { get; set; }
        public decimal ChargesBeforeTax { get; set; }
        public decimal ChargesAfterTax { get; set; }
        public List<Item> OrderItems
        {
            // The list is created on first read, so callers can add to it without a null check.
            // Storing null through the setter is undone by the next read, which creates an empty
            // list.
            get { return this._orderItems = this._orderItems ?? new List<Item>(); }
            set { this._orderItems = value; }
        }

        /// <summary>
        /// Price divided by PackageQty times the number of partial credits, rounded to currency;
        /// PackageQty stays 0 when the item had no package, and then no partial credit is calculated.
        /// </summary>
        public decimal CalculatePartialCredit()
        {
            decimal partialCredit = 0;
            if (this.PartialCreditCount > 0 && this.PackageQty != 0)
            {
                // Example: Price 12, PackageQty 24 and 3 credits give 12 / 24 × 3 = 1.50.
                partialCredit = this.Price / this.PackageQty * this.PartialCreditCount;
                partialCredit = Currency.RoundCurrency(partialCredit);

                this.PartialCredit = partialCredit;
            }

            return partialCredit;
        }
    }
}
