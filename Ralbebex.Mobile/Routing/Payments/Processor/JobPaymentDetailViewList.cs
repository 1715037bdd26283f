/*
 * Builds the payment breakdown for one job. It makes one row per product on the order, then rows
 * for order-level allowances and charges, then a row for any total-based adjustment, and sets
 * SubTotal, Tax and Total. FillItemsList drives the flow. It scans PaymentProcessor.Products for
 * entries whose OrderNumber equals the job's DispId. SetOrderAllowanceCharges then handles value,
 * unit and percent adjustments and returns the last total-based one, which
 * SetNetPaymentAdjustments applies to the running total. UnitOfMeasureMap.SetMap is called during
 * the product pass and read by unit adjustments, so products must be processed first.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Models.Payments;
using Ralbebex.Mobile.Routing.Model.Enums.Payments;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Unity;

namespace Ralbebex.Mobile.Routing.Payments.Processor
{
    public class JobPaymentDetailViewList : List<ProductPaymentViewData>
    {
        #region Injected Properties

        [Dependency]
        public IUnityContainer Container { get; set; }

        [Dependency]
        public IConfiguration Config { get; set; }

        [Dependency]
        public ILocalizationService Localization { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// Cleared at the start of each FillItemsList and set from each matching product's unit
        /// quantities. Unit-method adjustments look up their conversion factor here.
        /// </summary>
        protected UnitOfMeasureMap UnitOfMeasureMap { get; set; }

        protected PaymentProcessor PaymentProcessor { get; set; }

        /// <summary>
        /// Sum of the matching products' totals with their product tax removed. Allowances, charges
        /// and their taxes are not in it.
        /// </summary>
        public decimal SubTotal { get; set; }

        /// <summary>
        /// Product tax plus the taxes on value, unit and percent charges. The tax on a charge
        /// applied by SetNetPaymentAdjustments reaches Total but not this value.
        /// </summary>
        public decimal Tax { get; set; }

        /// <summary>
        /// Product totals including tax, less allowances, plus charges and their taxes, then
        /// adjusted by the last total-based adjustment if there is one.
        /// </summary>
        public decimal Total { get; set; }

        #endregion

        #region Constructors

        public JobPaymentDetailViewList(PaymentProcessor paymentProcessor)
        {
            PaymentProcessor = paymentProcessor;
            UnitOfMeasureMap = new UnitOfMeasureMap();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Rebuilds the rows and totals from scratch for the given job, so calling it again does
        /// not duplicate rows.
        /// </summary>
        public void FillItemsList(Job job)
        {
            decimal netAllowances = 0;
            decimal netCharges = 0;
            decimal netDeductions = 0;
            decimal nonServiceOnlyTaxes = 0;
            decimal orderTotal = 0;
            decimal totalTax = 0;
            decimal cOrderSubTotal = 0;
            decimal productOnlyTotalForService = 0;
            // Each matching product overwrites this, so it ends up holding the ACApplied flag of
            // the last matching product. When true, value-method allowances and charges are
            // skipped.
            bool bPartialSvc = false;

            Clear();
            UnitOfMeasureMap.Clear();

            foreach (Product product in PaymentProcessor.Products)
            {
                // Products belonging to other orders are ignored; the match is on the job's
                // display id, not its database id.
                if (product.OrderNumber == job.DispId)
                {
                    bPartialSvc = product.ACApplied;
                    UnitOfMeasureMap.SetMap(product.UnitOfMeasureQtys);

                    string purpose = PurposeMap.GetById(product.GetPurposeId()).Abbr;
                    string strQtys = Localization.Format("Common_AcceptedVsTotalQty", product.AcceptedQty.ToString(), product.ServiceQty.ToString());
                    decimal productTotal = product.ProductTotal;
                    // The product-only total is the base that percent-method adjustments are
                    // calculated from later.
                    productOnlyTotalForService += product.ProductOnlyTotal;

                    decimal productTax = product.ProductTax;
                    orderTotal += productTotal;
                    totalTax += productTax;
                    // Example: a ProductTotal of 10.80 with ProductTax of 0.80 adds 10.80 to
                    // orderTotal and 0.80 to totalTax, and the row shows 10.00.
                    productTotal -= productTax;

                    string description = "";
                    // When grouping by product is enabled the row shows the plain product name;
                    // otherwise it shows the product's own display description.
                    if (Config.PaymentGroupByProductEnabled)
                    {
                        description = product.ProductName;
                    }
                    else
                    {
                        description = product.GetDisplayDescription();
                    }

                    cOrderSubTotal += productTotal;
                    ProductPaymentViewData paymentViewData = new ProductPaymentViewData
                    {
                        Product = product,
                        Purpose = purpose,
                        Quantities = strQtys,
                        Description = description,
                        Amount = productTotal
                    };
                    Add(paymentViewData);
                }
            }

            // Set before any adjustment is processed, so it reflects product rows only.
            SubTotal = cOrderSubTotal;

            // Now add the order allowances and charges
            ExpectedPaymentAdjustment paymentAdj = SetOrderAllowanceCharges(job, bPartialSvc, ref netAllowances, ref netCharges, ref nonServiceOnlyTaxes, ref productOnlyTotalForService);

            // Now do the totals
            orderTotal -= netAllowances;
            // Example: orderTotal 100 with 5 in allowances, 3 in charges and 0.24 in charge taxes
            // becomes 98.24.
            orderTotal += netCharges;
            orderTotal += nonServiceOnlyTaxes;
            totalTax += nonServiceOnlyTaxes;

            // Tax is captured here; the total-based adjustment below only reads totalTax and never
            // changes it.
            Tax = totalTax;

            if (paymentAdj != null)
            {
                // Null means the job has no Total or TotalMinusTax adjustment, so the total stands
                // as computed.
                SetNetPaymentAdjustments(paymentAdj, ref orderTotal, ref totalTax);
            }

            Total = orderTotal;
        }

        #endregion


        #region Private Methods


        /// <summary>
        /// Appends a row for each order adjustment that yields an amount, and accumulates
        /// allowances, charges and charge taxes through the ref totals. Those totals are reset to
        /// zero on entry; cProductOnlyTotal is only read. Total-based adjustments are not applied
        /// here: the last one in list order is returned, or null if there is none.
        /// </summary>
        private ExpectedPaymentAdjustment SetOrderAllowanceCharges(Job job, bool bPartialSvc, ref decimal cAllowances,
            ref decimal cCharges, ref decimal cTaxes, ref decimal cProductOnlyTotal)
        {
            ExpectedPaymentAdjustment lastTotalAdj = null;
            cAllowances = cCharges = cTaxes = 0;

            // With no adjustments, the totals stay zero and null is returned.
            if (job.ExpectedPayment.HasPaymentAdjustments)
            {
                foreach (ExpectedPaymentAdjustment adjustment in job.ExpectedPayment.PaymentAdjustments.List)
                {
                    bool bIsManual = false;
                    PaymentAdjustmentType adjType = adjustment.AdjType;
                    decimal cAdjustment = adjustment.Amount;
                    PaymentAdjustmentMethod adjMethod = adjustment.AdjMethod;

                    // If it's one based on the total, then just save it off for later
                    if (adjMethod == PaymentAdjustmentMethod.TotalMinusTax ||
                        adjMethod == PaymentAdjustmentMethod.Total)
                    {
                        // A later total-based adjustment overwrites an earlier one, so only the
                        // last is applied.
                        lastTotalAdj = adjustment;
                        continue;
                    }

                    // Only Unit based adjustments need UOM conversions
                    if (adjMethod == PaymentAdjustmentMethod.Unit)
                    {
                        int uomConversion = UnitOfMeasureMap.Lookup(adjustment.UnitOfMeasure);
                        // Example: an amount of 0.50 per unit with a conversion factor of 12
                        // becomes 6.00.
                        cAdjustment *= uomConversion;
                    }

                    // Zero amounts produce no row. This includes unit adjustments whose conversion
                    // factor is zero.
                    if (cAdjustment == decimal.Zero)
                    {
                        continue;
                    }

                    if (adjType == PaymentAdjustmentType.Allowance)
                    {
                        if (adjMethod == PaymentAdjustmentMethod.Value)
                        {
                            // On partial service a value allowance is dropped entirely, with no
                            // row and no effect on totals.
                            if (!bPartialSvc)
                            {
                                cAdjustment = Currency.RoundCurrency(cAdjustment);
                                cAllowances += cAdjustment;
                                // The row shows the allowance as negative while cAllowances
                                // accumulates it as positive, and FillItemsList later subtracts
                                // it.
                                cAdjustment = (-cAdjustment);
                                bIsManual = true;
                            }
                        }
                        else if (adjMethod == PaymentAdjustmentMethod.Unit)
                        {
                            // A negative unit allowance falls through with bIsManual still false,
                            // so it adds no row and no total.
                            if (cAdjustment > decimal.Zero)
                            {
                                cAdjustment = Currency.RoundCurrency(cAdjustment);
                                cAllowances += cAdjustment;
                                cAdjustment = (-cAdjustment);
                                bIsManual = true;
                            }
                        }
                        else if (adjMethod == PaymentAdjustmentMethod.Percent)
                        {
                            if (cAdjustment > decimal.Zero)
                            {
                                // The sign check above is on the raw amount; the amount actually
                                // used is the percentage calculated against the product-only
                                // total.
                                cAdjustment = PaymentProcessor.CalculatePercentage(adjustment, cProductOnlyTotal);
                                cAdjustment = Currency.RoundCurrency(cAdjustment);
                                cAllowances += cAdjustment;
                                cAdjustment = (-cAdjustment);
                                bIsManual = true;
                            }
                        }
                    }
                    else if (adjType == PaymentAdjustmentType.Charge)
                    {
                        if (adjMethod == PaymentAdjustmentMethod.Value)
                        {
                            if (!bPartialSvc)
                            {
                                // Tax is calculated on the unrounded charge amount, and the charge
                                // itself is rounded afterwards.
                                decimal cAdjTaxes = PaymentProcessor.CalculateChargeTaxes(adjustment, cAdjustment);
                                cTaxes += cAdjTaxes;

                                cAdjustment = Currency.RoundCurrency(cAdjustment);
                                cCharges += cAdjustment;
                                bIsManual = true;
                            }
                        }
                        else if (adjMethod == PaymentAdjustmentMethod.Unit)
                        {
                            // Unit charges apply whether or not service is partial, and there is
                            // no sign check, so a negative unit charge lowers cCharges.
                            decimal cAdjTaxes = PaymentProcessor.CalculateChargeTaxes(adjustment, cAdjustment);
                            cTaxes += cAdjTaxes;

                            cAdjustment = Currency.RoundCurrency(cAdjustment);
                            cCharges += cAdjustment;
                            bIsManual = true;
                        }
                        else if (adjMethod == PaymentAdjustmentMethod.Percent)
                        {
                            // Percent charges have no sign check on the raw amount, unlike percent
                            // allowances.
                            cAdjustment = PaymentProcessor.CalculatePercentage(adjustment, cProductOnlyTotal);

                            decimal cAdjTaxes = PaymentProcessor.CalculateChargeTaxes(adjustment, cAdjustment);
                            cTaxes += cAdjTaxes;

                            cAdjustment = Currency.RoundCurrency(cAdjustment);
                            cCharges += cAdjustment;
                            bIsManual = true;
                        }
                    }

                    // Adjustment types other than Allowance or Charge, and skipped cases, leave
                    // bIsManual false and add no row.
                    decimal actualOrderAdjust = Currency.RoundCurrency(cAdjustment);
                    if (bIsManual)
                    {
                        ProductPaymentViewData paymentViewData = new ProductPaymentViewData
                        {
                            Description = adjustment.Description,
                            Amount = actualOrderAdjust
                        };
                        Add(paymentViewData);
                    }
                }
            }

            return lastTotalAdj;
        }

        /// <summary>
        /// Applies one total-based adjustment. For Total it uses the running order total as the
        /// base; for TotalMinusTax it uses the order total minus tax. It updates cOrderTotal and
        /// adds a row; cTotalTax is only read.
        /// </summary>
        private void SetNetPaymentAdjustments(ExpectedPaymentAdjustment paymentAdj, ref decimal cOrderTotal, ref decimal cTotalTax)
        {
            PaymentAdjustmentType adjType = paymentAdj.AdjType;
            PaymentAdjustmentMethod adjMethod = paymentAdj.AdjMethod;
            decimal cTotalOfOrderBeingAdjusted = 0;

            if (adjMethod == PaymentAdjustmentMethod.Total)
            {
                cTotalOfOrderBeingAdjusted = cOrderTotal;
            }
            else if (adjMethod == PaymentAdjustmentMethod.TotalMinusTax)
            {
                // Example: an order total of 108 with 8 in tax passes 100 as the base.
                cTotalOfOrderBeingAdjusted = cOrderTotal - cTotalTax;
            }

            // Any other method leaves the base at zero before this call.
            decimal actualOrderAdjust = PaymentProcessor.CalculatePercentage(paymentAdj, cTotalOfOrderBeingAdjusted);

            if (adjType == PaymentAdjustmentType.Allowance)
            {
                cOrderTotal -= actualOrderAdjust;
                // An allowance lowers the total and is displayed as a negative amount.
                actualOrderAdjust = (-actualOrderAdjust);
            }
            else if (adjType == PaymentAdjustmentType.Charge)
            {
                decimal cAdjTaxes = PaymentProcessor.CalculateChargeTaxes(paymentAdj, actualOrderAdjust);

                // The charge row and the total both include the charge's tax, but the Tax property
                // set earlier does not.
                actualOrderAdjust += cAdjTaxes;
                cOrderTotal += actualOrderAdjust;

            }

            // The row is added even when the type is neither allowance nor charge; in that case
            // the amount is left unsigned and the total is unchanged.
            ProductPaymentViewData paymentViewData = new ProductPaymentViewData
            {
                Description = paymentAdj.Description,
                Amount = actualOrderAdjust
            };
            Add(paymentViewData);
        }

        #endregion
    }
}
