/*
 * Rebuilds the display rows for one product that has already been calculated: a header row,
 * optional per-group rows, a partial credit row, and then allowance and charge rows, along with
 * SubTotal, Tax and Total. Unity fills Config and Localization through property injection, and
 * FillItemDetailsList uses both, so it needs an instance built by the container.
 * Config.PaymentGroupByProductEnabled chooses between rows from the product's own groups and
 * adjustments and rows recomputed from the first order item's expected adjustments.
 */
namespace Ralbebex.Mobile.Routing.Payments.Processor
{
    using System.Collections.Generic;
    using Model.Enums.Payments;
    using Model.Models;
    using Model.Models.Payments;
    using Core.Interfaces;
    using Core.Util;
    using GARVEVEX.Foundation.Core.Interfaces;
    using GARVEVEX.Foundation.Core.Utils;
    using Unity;

    public class ProductPaymentDetailViewList : List<ProductPaymentViewData>
    {
        [Dependency] public IUnityContainer Container { get; set; }
        [Dependency] public IConfiguration Config { get; set; }
        [Dependency] public ILocalizationService Localization { get; set; }

        public decimal SubTotal { get; set; }
        public decimal Tax { get; set; }
        public decimal Total { get; set; }
        protected UnitOfMeasureMap UnitOfMeasureMap { get; set; } 
        protected PaymentProcessor PaymentProcessor { get; set; }

        public ProductPaymentDetailViewList(PaymentProcessor paymentProcessor)
        {
            this.PaymentProcessor = paymentProcessor;

            this.UnitOfMeasureMap = new UnitOfMeasureMap();
        }

        /// <summary>
        /// Reads ProductTotal, ProductTax and the combined adjustments, so CalculatePayment must
        /// have run first. subTotal starts as ProductTotal minus tax and all charges, and the
        /// charges are added back later, so Total ends equal to ProductTotal. Example: 103.60 with
        /// tax 7.60, charges of 7 and allowances of 11 starts subTotal at 89.00. The header shows
        /// 100.00 when grouping is off, SubTotal ends at 96.00 and Total at 103.60.
        /// </summary>
        public void FillItemDetailsList(Product product)
        {
            // Clear drops rows left by any earlier call, so the list shows only this product.
            this.Clear();

            // used to track the last multiplier used in the amount.
            // an amount is can be an accumulating amount - so we can't just use what was
            // last passed in - we need the multiplier used. New value [-1] to reflect no pay to count.
            decimal lastMultiplier = decimal.MinusOne;

            if (product != null)
            {
                Item orderItem = null;
                string displayQtys,
                        productDisplayName;

                // The header shows the Abbr of the purpose found by the first group's PurposeId,
                // and GetPurposeId throws when the product has no groups.
                var purpose = PurposeMap.GetById(product.GetPurposeId()).Abbr;
                displayQtys = Localization.Format("Common_AcceptedVsTotalQty", product.AcceptedQty.ToString(), product.ServiceQty.ToString());

                decimal subTotal = product.ProductTotal;
                decimal productTax = product.ProductTax;
                subTotal -= productTax;
                subTotal -= product.CombinedProductCharges;
                productDisplayName = "";

                // With grouping on, the header is named after the product. With grouping off, it
                // uses the first order item's key and keeps that item for the adjustment rows.
                if (this.Config.PaymentGroupByProductEnabled)
                {
                    productDisplayName = product.ProductName;
                }
                else
                {
                    var productItem = product.ProductItems[0];
                    if (productItem != null)
                    {
                        orderItem = productItem.OrderItems[0];
                        productDisplayName = product.GetDisplayDescription();
                    }
                }
                
                // Without grouping, the header shows the subtotal with allowances added back,
                // which is the amount before allowances and charges. With grouping, the header
                // amount stays -1 and the per-group rows carry the amounts.
                if (!this.Config.PaymentGroupByProductEnabled)
                {
                    // matches old code
                    subTotal += product.CombinedProductAllowances;
                    lastMultiplier = subTotal;
                }
                ProductPaymentViewData viewData;
                
                // Add a view item
                viewData = new ProductPaymentViewData
                {
                    Product = product,
                    Purpose = purpose,
                    Quantities = displayQtys,
                    Description = productDisplayName,
                    Amount = lastMultiplier
                };
                this.Add(viewData);
                
                if (this.Config.PaymentGroupByProductEnabled)
                {
                    this.AddProductItems(product);
                }

                // Reading PartialCreditTotal recalculates and stores each group's PartialCredit,
                // and the sum is shown negated as one row.
                decimal partialCreditTotal = product.PartialCreditTotal;
                if (partialCreditTotal > 0)
                {
                    partialCreditTotal = -partialCreditTotal;
                    viewData = new ProductPaymentViewData
                    {
                        Description = this.Localization.GetString("ProductPaymentDetail_PartialCredit", false),
                        Amount = partialCreditTotal
                    };
                    this.Add(viewData);
                }

                // allowances
                if (this.Config.PaymentGroupByProductEnabled)
                {
                    this.AddProductItemsAC(product, PaymentAdjustmentType.Allowance);
                }
                else
                {
                    // Undoes the allowance add-back made for the header, returning subTotal to its
                    // earlier value.
                    subTotal -= product.CombinedProductAllowances;
                    this.SetAllowanceCharge(orderItem, PaymentAdjustmentType.Allowance);
                }

                this.Tax = productTax;

                // charges
                subTotal += product.CombinedProductCharges;
                // Charges are added to subTotal in both modes before their rows are listed.
                if (this.Config.PaymentGroupByProductEnabled)
                {
                    this.AddProductItemsAC(product, PaymentAdjustmentType.Charge);
                }
                else
                {
                    this.SetAllowanceCharge(orderItem, PaymentAdjustmentType.Charge);
                }

                this.SubTotal = subTotal;
                this.Total = subTotal + productTax;
            }
        }

        /// <summary>
        /// Lists each product adjustment of the requested type and makes allowances negative. The
        /// rows come from Product.ProductAdjustments, so adjustments that were merged into receipt
        /// entries do not appear here.
        /// </summary>
        private void AddProductItemsAC(Product product, PaymentAdjustmentType nPaymentAdjType)
        {
            var Adjs = product.ProductAdjustments;
            if (Adjs != null && Adjs.HasData)
            {
                foreach (ProductPaymentAdjustment Adj in Adjs.List)
                {
                    if (Adj.AdjustmentType == nPaymentAdjType)
                    {
                        decimal amount = Adj.Amount;
                        if (nPaymentAdjType == PaymentAdjustmentType.Allowance)
                        { // negative
                            amount = -amount;
                        }
                        ProductPaymentViewData viewData;
                        viewData = new ProductPaymentViewData
                        {
                            Description = Adj.Description,
                            Amount = amount
                        };
                        this.Add(viewData);
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes each matching expected adjustment as the order item's ActualPcs × the
        /// per-unit amount, adds tax at the first listed rate when that rate is positive, and lists
        /// the result, negated for allowances. Example: 8 × 0.25 = 2.00, and a rate of 0.08 adds
        /// 0.16 for 2.16. A null order item lists nothing.
        /// </summary>
        private void SetAllowanceCharge(Item cOrderItem, PaymentAdjustmentType nPaymentAdjType)
        {
            if (cOrderItem != null)
            {
                decimal qty = cOrderItem.ActualPcs;

                if (cOrderItem.ExpectedPayment.HasPaymentAdjustments)
                {
                    foreach (ExpectedPaymentAdjustment Adj in cOrderItem.ExpectedPayment.PaymentAdjustments.List)
                    {
                        if (nPaymentAdjType == Adj.AdjType)
                        {
                            decimal exp_ACItem_Amount = Adj.Amount;
                            decimal amount = qty * exp_ACItem_Amount;
                            ProductPaymentViewData viewData;

                            if (Adj.HasTaxes)
                            {
                                decimal taxRate = Adj.Taxes.List[0].Rate;
                                if (taxRate > decimal.Zero) // add in E0906/08
                                {
                                    decimal taxVal = Currency.RoundCurrency(amount * taxRate);
                                    amount += taxVal;
                                }
                            }

                            if (nPaymentAdjType == PaymentAdjustmentType.Allowance)
                            { // negative
                                amount = -amount;
                            }

                            viewData = new ProductPaymentViewData
                            {
                                Description = Adj.Description,
                                Amount = amount
                            };
                            this.Add(viewData);

                            if (nPaymentAdjType == PaymentAdjustmentType.Allowance)
                            { // negative
                                amount = -amount;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one row per group, labeled by its unit of measure. Any positive PartialCredit is
        /// added back onto ProductItemTotal because partial credit is shown as its own negative
        /// row.
        /// </summary>
        private void AddProductItems(Product product)
        {
            foreach (ProductItem productItem in product.ProductItems)
            {
                string displayQtys = Localization.Format("Common_AcceptedVsTotalQty", productItem.AcceptedQty, productItem.ServiceQty);
                decimal total = productItem.ProductItemTotal;
                decimal partialCredit = productItem.PartialCredit;
                if (partialCredit > decimal.Zero)
                {
                    total += partialCredit;
                }
                ProductPaymentViewData viewData = new ProductPaymentViewData
                {
                    Description = productItem.UnitOfMeasure,
                    Amount = total,
                    Quantities = displayQtys
                };
                this.Add(viewData);
            }
        }
    }
}
