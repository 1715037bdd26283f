/*
 * Groups one product's order items into ProductItems keyed by unit of measure and purpose, then
 * turns them into a payment total. The constructor and AddProductItem accumulate quantities,
 * prices, catch weights and per-unit allowances and charges. Each adjustment either updates a
 * matching adjustment on the job invoice's service receipts or is collected as a new one in
 * ProductAdjustments. CalculatePayment then prices each item, applies before-tax adjustments,
 * computes taxes on that amount and applies after-tax adjustments, leaving the parts in the
 * Product* properties. It reads the accumulated values, so items must be added before it runs.
 */
namespace Ralbebex.Mobile.Routing.Payments.Processor
{
    using System;
    using System.Collections.Generic;
    using GARVEVEX.Foundation.Core.Utils;
    using Model.Enums.Payments;
    using Model.Models;
    using Model.Models.Payments;

    public class Product
    {
        private List<ProductItem> _productItems;

        public decimal ProductTotal { get; set; }
        public decimal ProductOnlyTotal { get; set; }
        public decimal ProductTaxableTotal { get; set; }
        public decimal ProductTax { get; set; }
        /// <summary>
        /// CalculatePayment fills these product-level buckets from the rounded sums of each item's
        /// positive allowances and charges, and it adds to them rather than assigning them.
        /// </summary>
        public decimal ProductAllowancesBeforeTax{ get; set; }
        public decimal ProductAllowancesAfterTax { get; set; }
        public decimal ProductChargesBeforeTax { get; set; }
        public decimal ProductChargesAfterTax { get; set; }

        public decimal AcceptedQty { get; set; }
        public decimal ServiceQty { get; set; }
        public bool Adjusted { get; set; }
        public bool ACApplied { get; set; }

        public UnitOfMeasureQtys UnitOfMeasureQtys { get; set; }

        public string OrderNumber { get; set; }
        public string ProductName { get; set; }
        public Job Job { get; set; }
        public Taxes Taxes { get; set; }
        public List<ProductItem> ProductItems
        {
            // The list is created on first read, so AddProductItem can add to it without a null
            // check.
            get { return this._productItems = this._productItems ?? new List<ProductItem>(); }
            set { this._productItems = value; }
        }

        public ProductPaymentAdjustments ProductAdjustments { get; set; }
        /// <summary>
        /// ProductPaymentDetailViewList uses these combined values to back adjustments out of the
        /// subtotal and add them again.
        /// </summary>
        public decimal CombinedProductAllowances => this.ProductAllowancesBeforeTax + this.ProductAllowancesAfterTax;
        public decimal CombinedProductCharges => this.ProductChargesBeforeTax + this.ProductChargesAfterTax;
        public ProductServiceReceipt ProductServiceReceipt { get; set; }

        /// <summary>
        /// Creates ProductAdjustments on first use. It holds the adjustments that had no match on
        /// the job's receipts, plus one tax adjustment per tax.
        /// </summary>
        public void AddProductAdjustment(ProductPaymentAdjustment adj)
        {
            if (this.ProductAdjustments == null)
            {
                this.ProductAdjustments = new ProductPaymentAdjustments();
            }
            this.ProductAdjustments.Add(adj);
        }

        /// <summary>
        /// Sums CalculatePartialCredit over all items. Each call also stores the rounded credit on
        /// its item, so reading this property updates ProductItem.PartialCredit.
        /// </summary>
        public decimal PartialCreditTotal
        {
            get
            {
                decimal total = 0;
                foreach (var i in this.ProductItems)
                {
                    total += i.CalculatePartialCredit();
                }
                return total;
            }
        }

        /// <summary>
        /// Copies the product name and taxes from the first item's expected payment, links the
        /// parent job and then adds that item, so a newly built Product always has at least one
        /// ProductItem.
        /// </summary>
        public Product(Item item)
        {
            this.OrderNumber = item.ParentJob.DispId;
            this.ProductName = item.ExpectedPayment.ProductName;
            this.Taxes = item.ExpectedPayment.Taxes;
            this.OrderNumber = item.ParentJob.DispId;
            this.Adjusted = false;
            this.ACApplied = false;
            this.Job = item.ParentJob;
            this.AddProductItem(item);
        }

        /// <summary>
        /// Returns the PurposeId of the first group. The constructor always adds a group, so this
        /// throws only if ProductItems was emptied or replaced later.
        /// </summary>
        public string GetPurposeId()
        {
            if (this.ProductItems.Count > 0)
            {
                return this.ProductItems[0].PurposeId;
            }

            throw new IndexOutOfRangeException("Product has not purpose IDs");
        }

        /// <summary>
        /// Merges an order item into the ProductItem that has the same trimmed unit of measure and
        /// PurposeId, creates one when none matches, and returns it. A null item changes nothing
        /// and returns null.
        /// </summary>
        public ProductItem AddProductItem(Item item)
        {
            ProductItem productItem = null;

            if (item != null)
            {
                decimal catchWeightPlanned,
                        catchWeightActual,
                        amount;

                // A missing unit of measure becomes the empty string, so all items without one
                // share a group.
                string aUnitOfMeasure = item.ExpectedPayment?.UnitOfMeasure?.Trim() ?? "";

                // assign
                catchWeightPlanned = 0;
                catchWeightActual = 0;
                // Only the first measure is read, and only when its actual value exists. Otherwise
                // both weights stay 0 and the item is priced per piece.
                if (item.HasMeasures)
                {
                    var m = item.Measures.MeasureItems[0];
                    if (m.ActualValue != null)
                    {
                        catchWeightPlanned = m.PlannedValue;
                        catchWeightActual = m.ActualValue.Value;
                    }
                }

                // find an existing item
                foreach (var pi in this.ProductItems)
                {
                    if (pi.UnitOfMeasure == aUnitOfMeasure && pi.PurposeId == item.PurposeId)
                    {
                        productItem = pi;
                        break;
                    }
                }

                amount = item.ExpectedPayment.Amount;
                
                if (productItem == null)
                {
                    // product item collection is the collection of unique items.
                    // a unique item is a item that is one of a uom and a purposeId
                    productItem = new ProductItem();
                    this.ProductItems.Add(productItem);

                    productItem.UnitOfMeasure = aUnitOfMeasure;
                    // Without a package, PackageQty stays 0, which turns off partial credit for
                    // this group.
                    if (item.ExpectedPayment.Package != null)
                    {
                        productItem.PackageQty = (decimal) item.ExpectedPayment.Package.Qty;
                    }
                    // we are establishing the product item as a unique item
                    productItem.PurposeId = item.PurposeId;
                    productItem.CreditType = PurposeCreditTypeMap.GetCreditType(item);

                    // Price is set only when the group is created, so later per-piece items in the
                    // same group keep the first item's amount.
                    if (catchWeightPlanned == 0)
                    {
                        // if the order/item was non-catch weight then the ExpectedPayment.Amount is for a pcs. 3/24/2017
                        productItem.Price = amount;
                    }
                }

                // Adjustments are scaled by this item's ActualPcs before the item's quantities are
                // added below.
                GetAllowancesAndCharges(item, productItem);

                productItem.AcceptedQty += item.ActualPcs;
                productItem.ServiceQty += item.Pcs;
                if (item.PartialCredit != null)
                {
                    productItem.PartialCreditCount += item.PartialCredit.Count;
                }
                // accumulate the totals
                productItem.CatchWeight += catchWeightPlanned;
                productItem.OrderItems.Add(item);

                // For catch-weight items, Price becomes the sum of their amounts and CatchWeight
                // the sum of their planned weights. CalculatePayment divides the two to get a
                // price per weight unit. An actual weight of 0 with a planned weight of 2.4 takes
                // the second branch and adds 2.4 to ActCatchWeight.
                if (catchWeightActual > 0 && catchWeightPlanned > 0)
                {
                    // then this is an actual catch weight item
                    productItem.Price += amount;
                    productItem.ActCatchWeight += catchWeightActual;
                }
                else if (catchWeightPlanned > 0)
                {
                    // then this is a planned catch weight item mistakenly using the Measure instead of ActMeasure
                    productItem.Price += amount;
                    productItem.ActCatchWeight += catchWeightPlanned;
                }

                // The product-level quantities add every item, whatever its group, and feed the
                // accepted-versus-total display.
                this.ServiceQty += item.Pcs;
                this.AcceptedQty += item.ActualPcs;
            }

            return productItem;
        }

        /// <summary>
        /// For each expected adjustment, multiplies the per-unit amount by ActualPcs and adds the
        /// result to the item bucket chosen by allowance or charge and before or after tax. Any
        /// type other than Allowance goes into the charge buckets. The same amount is then added to
        /// the receipt adjustment with the same product name, type and code, or recorded as a new
        /// product adjustment. Example: 0.25 per unit with 8 accepted pieces adds 2.00.
        /// </summary>
        private void GetAllowancesAndCharges(Item item, ProductItem productItem)
        {
            decimal amount;

            // Get the allowances and charges.
            amount = 0;
            if (item.ExpectedPayment.HasPaymentAdjustments)
            {
                foreach (var paymentAdj in item.ExpectedPayment.PaymentAdjustments.List)
                {
                    PaymentAdjustmentType adjType = paymentAdj.AdjType;
                    decimal productExpAdjAmount = paymentAdj.Amount;
                    var itemQty = item.ActualPcs;
                    var adjustment = productExpAdjAmount * itemQty;


                    if (adjType == PaymentAdjustmentType.Allowance)
                    {

                        if (paymentAdj.AdjustAfterTax)
                        {
                            productItem.AllowancesAfterTax += adjustment;
                        }
                        else
                        {
                            productItem.AllowancesBeforeTax += adjustment;
                        }
                    }
                    else
                    { // charge
                        if (paymentAdj.AdjustAfterTax)
                        {
                            productItem.ChargesAfterTax += adjustment;
                        }
                        else
                        {
                            productItem.ChargesBeforeTax += adjustment;
                        }
                    }

                    var paymentItemAdj = this.GetPaymentItemAdj(paymentAdj, item);
                    if (paymentItemAdj != null)
                    {
                        amount = paymentItemAdj.Amount;
                        amount += adjustment;
                        paymentItemAdj.Amount = amount;
                    }
                    else
                    {
                        this.CreatePaymentItemAdjustment(paymentAdj, adjustment);
                    }
                }
            }
        }

        private void CreatePaymentItemAdjustment(ExpectedPaymentAdjustment paymentAdj, decimal cAmount)
        {
            var adj = new ProductPaymentAdjustment();
            if (adj != null)
            {
                adj.AdjustmentType = paymentAdj.AdjType;
                adj.ProductName = this.ProductName;
                adj.Code = paymentAdj.AdjustmentCode;
                adj.Amount = cAmount;
                adj.Description = paymentAdj.Description;
                this.AddProductAdjustment(adj);
            }
        }

        /// <summary>
        /// Searches every service receipt on the job invoice. The first adjustment that matches
        /// product name, adjustment type and code is returned, and null means none exists yet.
        /// </summary>
        private ProductPaymentAdjustment GetPaymentItemAdj(ExpectedPaymentAdjustment paymentAdj, Item item)
        {
            var paymentAdjs = item.ParentJob.JobInvoice.ProductServiceReceipts;
            if (paymentAdjs != null && paymentAdjs.HasData)
            {
                foreach (ProductServiceReceipt psReceipt in paymentAdjs.List)
                {
                    var prodAdjs = psReceipt.ProductAdjustments;
                    if (prodAdjs != null && prodAdjs.HasData)
                    {
                        foreach (ProductPaymentAdjustment prodAdj in prodAdjs.List)
                        {
                            if (prodAdj.ProductName == this.ProductName &&
                               prodAdj.AdjustmentType == paymentAdj.AdjType &&
                               prodAdj.Code == paymentAdj.AdjustmentCode)
                            {
                                return prodAdj;
                            }
                        }
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// Prices every item that grants credit, builds UnitOfMeasureQtys from their accepted
        /// counts and assembles ProductTotal. Example: items of 100.00 with a before-tax charge of
        /// 5 and a before-tax allowance of 10 give 95.00. An 8% tax adds 7.60, and an after-tax
        /// charge of 2 and allowance of 1 then give 103.60. The product totals are added to rather
        /// than assigned, so each call stacks on the values already there.
        /// </summary>
        public decimal CalculatePayment()
        {
            decimal allowancesBeforeTax,
                    allowancesAfterTax,
                    chargesBeforeTax,
                    chargesAfterTax,
                    productItemTotal,
                    priceCatchWeight,
                    catchWeightPrice;

            allowancesBeforeTax = 0;
            allowancesAfterTax = 0;
            chargesBeforeTax = 0;
            chargesAfterTax = 0;
            productItemTotal = 0;
            
            priceCatchWeight = 0;
            catchWeightPrice = 0;

            // Reset here because CalculateProductTaxes sets it only when some tax is non-zero.
            this.ProductTaxableTotal = decimal.Zero;

            this.UnitOfMeasureQtys = new UnitOfMeasureQtys();

            foreach (var item in this.ProductItems)
            {
                decimal itemAmount = 0;

                // NoCredit groups add no quantity, amount or adjustment, but their receipt
                // adjustments are still rounded.
                if (item.CreditType == PaymentCreditType.NoCredit)
                {
                    this.RoundPaymentItemAdj();
                    continue;
                }

                // The cast to int truncates AcceptedQty, so 2.7 accepted pieces count as 2.
                this.UnitOfMeasureQtys.Add(new UnitOfMeasureQty
                {
                    Code = item.UnitOfMeasure,
                    Qty = (int)item.AcceptedQty
                });

                
                // The price per weight unit is rounded to 4 places before it is multiplied by the
                // actual weight. Example: Price 22.00 over CatchWeight 4.4 gives 5.0000, and
                // ActCatchWeight 4.6 gives 23.00. Otherwise the amount is accepted pieces times
                // price, so 3 × 4.50 = 13.50.
                if (item.ActCatchWeight > 0)
                {
                    catchWeightPrice = item.Price / item.CatchWeight; // price per/kg
                    catchWeightPrice = Math.Round(catchWeightPrice, 4);
                    itemAmount = item.ActCatchWeight * catchWeightPrice;
                }
                else
                {
                    itemAmount = item.AcceptedQty * item.Price;
                }

                

                // priceCatchWeight is the product-only amount before adjustments and partial
                // credit, with Charge groups subtracted, and it becomes ProductOnlyTotal.
                if (item.CreditType == PaymentCreditType.Charge)
                {
                    priceCatchWeight -= itemAmount;
                }
                else
                {
                    priceCatchWeight += itemAmount;
                }

                // Only positive item adjustments are summed, so a negative bucket is ignored.
                if (item.AllowancesBeforeTax > 0)
                {
                    allowancesBeforeTax += item.AllowancesBeforeTax;
                }

                if (item.AllowancesAfterTax > 0)
                {
                    allowancesAfterTax += item.AllowancesAfterTax;
                }

                if (item.ChargesBeforeTax > 0)
                {
                    chargesBeforeTax += item.ChargesBeforeTax;
                }

                if (item.ChargesAfterTax > 0)
                {
                    chargesAfterTax += item.ChargesAfterTax;
                }

                // Partial credit is removed before a Charge group's sign flips, so it reduces the
                // size of the charged amount.
                itemAmount -= this.GetPartialCredit(item);

                if (item.CreditType == PaymentCreditType.Charge)
                {
                    itemAmount = -itemAmount;
                }

                productItemTotal += itemAmount;
                // productItemTotal takes the unrounded amount, so the product total is rounded
                // once at the end instead of being a sum of rounded item totals.
                item.ProductItemTotal = Currency.RoundCurrency(itemAmount);
                this.RoundPaymentItemAdj();
            }

            this.ProductTotal += Currency.RoundCurrency(productItemTotal);
            this.ProductOnlyTotal += Currency.RoundCurrency(priceCatchWeight);

            if (allowancesBeforeTax > 0)
            {
                this.ProductAllowancesBeforeTax += Currency.RoundCurrency(allowancesBeforeTax);
            }

            if (allowancesAfterTax > 0)
            {
                this.ProductAllowancesAfterTax += Currency.RoundCurrency(allowancesAfterTax);
            }

            if (chargesBeforeTax > 0)
            {
                this.ProductChargesBeforeTax += Currency.RoundCurrency(chargesBeforeTax);
            }

            if (chargesAfterTax > 0)
            {
                this.ProductChargesAfterTax += Currency.RoundCurrency(chargesAfterTax);
            }

            this.ProductTotal += this.ProductChargesBeforeTax;   
            this.ProductTotal -= this.ProductAllowancesBeforeTax;

            // Tax is computed after the before-tax adjustments are applied to ProductTotal and
            // before the after-tax ones.
            this.ProductTax = this.CalculateProductTaxes();
            this.ProductTotal += this.ProductTax;

            this.ProductTotal += this.ProductChargesAfterTax;
            this.ProductTotal -= this.ProductAllowancesAfterTax;

            return this.ProductTotal;
        }

        /// <summary>
        /// Uses the same formula as ProductItem.CalculatePartialCredit but returns the unrounded
        /// credit, while the rounded credit is stored on the item.
        /// </summary>
        private decimal GetPartialCredit(ProductItem productItem)
        {
            decimal partialCredit = 0;
            if (productItem.PartialCreditCount > 0 && productItem.PackageQty != 0)
            {
                partialCredit = productItem.Price / productItem.PackageQty * productItem.PartialCreditCount;
                productItem.PartialCredit = Currency.RoundCurrency(partialCredit);
            }

            return partialCredit;
        }

        /// <summary>
        /// Rounds every adjustment carrying this product's name on all of the job's service
        /// receipts, including the amounts that GetAllowancesAndCharges accumulated unrounded.
        /// </summary>
        private void RoundPaymentItemAdj()
        {
            var paymentAdjs = this.Job.JobInvoice.ProductServiceReceipts;
            if (paymentAdjs != null && paymentAdjs.HasData)
            {
                foreach (ProductServiceReceipt psReceipt in paymentAdjs.List)
                {
                    var prodAdjs = psReceipt.ProductAdjustments;
                    if (prodAdjs != null && prodAdjs.HasData)
                    {
                        foreach (ProductPaymentAdjustment prodAdj in prodAdjs.List)
                        {
                            if (prodAdj.ProductName == this.ProductName)
                            {
                                var amount = Currency.RoundCurrency(prodAdj.Amount);
                                prodAdj.Amount = amount;
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Returns 0 for a zero amount or a zero product. Otherwise it returns amount × rate
        /// rounded to currency, so 95.00 × 0.08 = 7.60.
        /// </summary>
        private decimal CalculateTax(decimal cAmount, decimal cTaxRate)
        {
            decimal tax = 0;

            if (cAmount != decimal.Zero)
            {
                decimal rawTax = cAmount * cTaxRate;
                if (rawTax != decimal.Zero) // don't record the empty adj tax
                {
                    tax = Currency.RoundCurrency(rawTax);
                }
            }

            return tax;
        }

        /// <summary>
        /// Each tax is computed on the same ProductTotal and rounded separately before summing.
        /// Each tax also records a Tax adjustment, including zero-valued ones.
        /// </summary>
        private decimal CalculateProductTaxes()
        {
            decimal productTaxTotal = 0;
            decimal adjustmentTax;

            if (this.Taxes != null && this.Taxes.HasData)
            {
                foreach (Tax tax in this.Taxes.List)
                {
                    adjustmentTax = this.CalculateTax(this.ProductTotal, tax.Rate);
                    productTaxTotal += adjustmentTax;
                    this.CreatePaymentItemTaxAdjustment(tax.Code, adjustmentTax);
                }
            }

            // ProductTaxableTotal records the taxed base only when some tax came out non-zero.
            if (productTaxTotal != decimal.Zero)
            {
                this.ProductTaxableTotal = this.ProductTotal;
            }

            return productTaxTotal;
        }

        private void CreatePaymentItemTaxAdjustment(string cTaxCode, decimal cAmount)
        {
            ProductPaymentAdjustment adj = new ProductPaymentAdjustment();
            if (adj != null)
            {
                adj.AdjustmentType = PaymentAdjustmentType.Tax;
                adj.ProductName = this.ProductName;
                adj.Code = cTaxCode;
                adj.Amount = cAmount;
                this.AddProductAdjustment(adj);
            }
        }

        /// <summary>
        /// Returns the ItemKey of the first order item in the first group, or an empty string when
        /// there is none.
        /// </summary>
        public string GetDisplayDescription()
        {
            string description = null;
            if (this.ProductItems.Count > 0)
            {
                var pi = this.ProductItems[0];
                if (pi.OrderItems.Count > 0)
                {
                    description = pi.OrderItems[0].ItemKey;
                }
            }
            return description ?? "";
        }
        
    }
}
