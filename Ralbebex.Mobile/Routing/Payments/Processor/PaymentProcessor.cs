/*
 * Computes per-order payment totals for the currently selected stop, records them on each order's
 * service receipt, and answers lookups about existing payments. Items are grouped into products by
 * SetProductData. GetOrderTotal then sums one order's products, applies the expected-payment
 * allowances and charges through GetOrderAllowanceCharges, and defers any net-due adjustment to
 * GetNetPaymentAdjustments so that it applies to the finished total. TargetJob is set only during
 * GetOrderTotal, and the adjustment-recording helpers write into that job's receipt. Instances
 * should come from Create, so that the injected Config and Container exist before Initialize reads
 * them.
 */
namespace Ralbebex.Mobile.Routing.Payments.Processor
{
    using Ralbebex.Mobile.Routing.Interfaces;
    using Ralbebex.Mobile.Routing.Model.Enums.Payments;
    using Ralbebex.Mobile.Routing.Model.Interfaces;
    using Ralbebex.Mobile.Routing.Model.Models;
    using Ralbebex.Mobile.Routing.Model.Models.Payments;
    using GARVEVEX.Foundation.Core.Interfaces;
    using GARVEVEX.Foundation.Core.Utils;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Unity;

    /// <summary>
    /// Handles all business logic for Payments
    /// </summary>
    public class PaymentProcessor
    {
        /// <summary>
        /// Cache for the Stop property. It is filled on first access and never reset by this class,
        /// so this instance does not see later changes to the route's selected stop.
        /// </summary>
        private Stop _stop = null;

        /// <summary>
        /// Injected by BuildUp in Create. Initialize and the Stop getter both resolve services from
        /// it, so it must be set before either of them runs.
        /// </summary>
        [Dependency]
        public IUnityContainer Container { get; set; }

        /// <summary>
        /// Gets or sets Configuration Data
        /// </summary>
        [Dependency]
        public Core.Interfaces.IConfiguration Config { get; set; }

        /// <summary>
        /// Gets or sets the Logger
        /// </summary>
        [Dependency]
        public ILoggerService Logger { get; set; }

        /// <summary>
        /// Gets or sets the Localization of the service
        /// </summary>
        [Dependency]
        public ILocalizationService Localization { get; set; }

        /// <summary>
        /// When true, the adjustment path runs even if configuration disables it (see
        /// AdjustmentsEnabled), and GetOrderTotal recomputes the total instead of keeping the
        /// expected payment.
        /// </summary>
        public bool AlwaysCalculatePayment { get; set; }
        /// <summary>
        /// Filled by SetProductData in insertion order. GetOrderTotal picks out one order's
        /// products by comparing job references.
        /// </summary>
        public List<Product> Products { get; private set; }
        /// <summary>
        /// Keyed by GetProductKey. Entries are added only when product grouping is enabled in
        /// configuration.
        /// </summary>
        public Dictionary<string, Product> ProductMap { get; private set; }
        /// <summary>
        /// Holds the summed unit-of-measure quantities of the order being totalled. Per-unit
        /// adjustments look up their factor here.
        /// </summary>
        public UnitOfMeasureMap UnitOfMeasureMap { get; private set; }
        /// <summary>
        /// Assigned in Initialize, so it is null until Initialize has run.
        /// </summary>
        public JobPaymentInfoList JobPaymentInfoList { get; private set; }
        public Model.Models.Stop Stop
        {
            get
            {
                if (_stop == null)
                {
                    // The route is resolved only while the cache is empty. If SelectedStop is
                    // null, nothing is cached and the route is resolved again on the next access.
                    IRoute selectedRoute = Container.Resolve<IRoute>();
                    _stop = selectedRoute.SelectedStop;
                }
                return _stop;
            }
        }
        /// <summary>
        /// Order currently being totalled. CreatePaymentOrderAdjustment and
        /// CreatePaymentOrderAdjustmentTax write into its receipt, so it must be non-null whenever
        /// an adjustment entry is created.
        /// </summary>
        protected Model.Models.Job TargetJob { get; set; }
        /// <summary>
        /// Predicate that AnyAuthorizedPayments applies to each authorized payment.
        /// </summary>
        public delegate bool AuthorizedPaymentMatcher(AuthorizedPayment ap);

        public static PaymentProcessor Create(IUnityContainer container)
        {
            // BuildUp fills the [Dependency] properties on the new instance before Initialize,
            // which reads Config and Container.
            var processor = container.BuildUp(new PaymentProcessor());
            processor.Initialize();
            return processor;
        }

        /// <summary>
        /// Only empty collections are set up here, because dependencies are injected after
        /// construction.
        /// </summary>
        protected PaymentProcessor()
        {
            UnitOfMeasureMap = new UnitOfMeasureMap();
            Products = new List<Product>();
            ProductMap = new Dictionary<string, Product>();
        }

        public void Initialize()
        {
            // The list is given this processor and gets its own dependencies injected through
            // BuildUp.
            JobPaymentInfoList = Container.BuildUp(new JobPaymentInfoList(this));

            // These Currency settings are static, so they affect every use of the currency
            // rounding helpers in the process, not only this instance.
            Currency.Precision = Config.PaymentDecimalPrecision;
            Currency.BankersRoundingEnabled = Config.PaymentBankersRoundingEnabled;

            // Static maps built from configuration. SetProductData needs PurposeCreditTypeMap, so
            // Initialize must run before items are added.
            PurposeCreditTypeMap.BuildCreditTypeMap(Config);
            AuthorizedPaymentsMap.SetDefaultMap(Config);
        }

        /// <summary>
        /// Calculate Payment Amount for Job/Order
        /// </summary>
        /// <param name="order"></param>
        /// <param name="jobPaymentTypeSummaryList"></param>
        /// <returns></returns>
        public decimal CalcOrderPayments(Model.Models.Job order, List<JobPaymentTypeViewData> jobPaymentTypeSummaryList)
        {
            // Sum of the split amounts addressed to this order, taken across all payments on the
            // stop.
            decimal cAmount = 0;

            // loop thru our cash payments. apply the amount that goes to this order
            if (Stop.StopInvoice == null)
            {
                // Empty invoices are created here so that later reads of Stop.StopInvoice and
                // order.JobInvoice need no null checks.
                Stop.StopInvoice = new StopInvoice(true);
            }

            if (order.JobInvoice == null)
            {
                order.JobInvoice = new JobInvoice(true);
            }

            Payments payments = Stop.StopInvoice.Payments;
            if (payments != null && payments.HasData)
            {
                // Because of the break, at most one split per payment is counted for the order.
                // Example: payments of 50 and 30, each with a split for this order, give 80 and
                // add two summary rows.
                foreach (Payment payment in payments.List)
                {
                    PaymentSplits paySplits = payment.PaymentSplits;
                    if (paySplits != null && paySplits.HasData)
                    {
                        foreach (PaymentSplit paySplt in paySplits.List)
                        {
                            // check if this split applies to the order
                            if (paySplt.JobDispId == order.DispId)
                            {
                                cAmount += paySplt.Amount;

                                // update the Payment Type Summary List
                                UpdateJobPaymentTypeSummaryList(jobPaymentTypeSummaryList, payment, paySplt);

                                // we found our cash payment. write the payment for this order and goto the next order.
                                break;
                            }
                        }
                    }
                }
            }

            return cAmount;
        }

        /// <summary>
        /// Appends one summary row for each matched split. Detail gets the check number for checks
        /// and the memo number for memos, and stays unset for other types. Amount is the split's
        /// share, not the whole payment.
        /// </summary>
        protected void UpdateJobPaymentTypeSummaryList(List<JobPaymentTypeViewData> jobPaymentTypeSummaryList,
                                                       Payment payment,
                                                       PaymentSplit split)
        {
            JobPaymentTypeViewData summaryItem = new JobPaymentTypeViewData();
            jobPaymentTypeSummaryList.Add(summaryItem);

            summaryItem.PaymentType = payment.PaymentType;
            summaryItem.IsMultiOrder = payment.IsMultiOrder;
            if (payment.PaymentType == PaymentType.Check)
            {
                summaryItem.Detail = payment.CheckNumber;
            }
            else if (payment.PaymentType == PaymentType.PaymentMemo)
            {
                summaryItem.Detail = payment.MemoNumber;
            }
            summaryItem.Amount = split.Amount.ToCurrency();
            summaryItem.PaymentId = payment.Id;
        }
        /// <summary>
        /// Returns the DispIds of every split of every multi-order payment on the stop. The list is
        /// not filtered against the stop's own jobs, and a DispId that appears in several payments
        /// appears several times.
        /// </summary>
        public List<string> GetJobsNotOnStop()
        {
            List<string> ids = new List<string>();
            if ((Stop.StopInvoice != null) && Stop.StopInvoice.HasPayments)
            {
                Payments payments = Stop.StopInvoice.Payments;
                if (payments != null && payments.HasData)
                {
                    foreach (Payment payment in payments.List)
                    {
                        if (payment.PaymentLevel == PaymentLevel.MultiOrder)
                        {
                            // Multi-order payments are expected to carry a non-null PaymentSplits
                            // collection here.
                            foreach (PaymentSplit paySplt in payment.PaymentSplits.List)
                            {
                                ids.Add(paySplt.JobDispId);
                            }
                        }
                    }
                }
            }

            return ids;
        }
        /// <summary>
        /// Sums like CalcOrderPayments but looks only at multi-order payments and matches on a raw
        /// DispId. Unlike that method it does not create a missing StopInvoice, so Stop.StopInvoice
        /// must already exist.
        /// </summary>
        public decimal CalcJobNotOnStopPayments(string JobDispId, List<JobPaymentTypeViewData> jobPaymentTypeSummaryList)
        {
            decimal cAmount = 0;

            Payments payments = Stop.StopInvoice.Payments;
            if (payments != null && payments.HasData)
            {
                foreach (Payment payment in payments.List)
                {
                    if (payment.PaymentLevel == PaymentLevel.MultiOrder)
                    {
                        foreach (PaymentSplit paySplt in payment.PaymentSplits.List)
                        {
                            // check if this split applies to the order
                            if (paySplt.JobDispId == JobDispId)
                            {
                                cAmount += paySplt.Amount;

                                // update the Payment Type Summary List
                                UpdateJobPaymentTypeSummaryList(jobPaymentTypeSummaryList, payment, paySplt);

                                // we found our cash payment. write the payment for this order and goto the next order.
                                break;
                            }
                        }
                    }
                }
            }

            return cAmount;
        }

        /// <summary>
        /// Removes the first payment with the given id. The stop is then saved and the ad-hoc
        /// payments are refreshed, even when no payment matched.
        /// </summary>
        public void DeletePayment(string paymentId)
        {
            Payments payments = Stop.StopInvoice.Payments;
            if (payments != null && payments.HasData)
            {
                foreach (Payment payment in payments.List)
                {
                    if (payment.Id == paymentId)
                    {
                        payments.List.Remove(payment);
                        // Leaving the loop right after Remove keeps foreach from continuing over a
                        // list that has just been modified, which would throw.
                        break;
                    }
                }
            }

            Container.Resolve<IRoutingService>().SaveStop(Stop);
            Container.Resolve<IAdHocPaymentService>().UpdatePayments();
        }

        public StopPaymentViewData FillJobsList()
        {
            // Delegates to the list created in Initialize, so Initialize must have run first.
            return JobPaymentInfoList.FillJobsList();
        }

        /// <summary>
        /// When adjustments are enabled, builds the total from the order's products plus
        /// adjustments. Otherwise it takes the expected payment for a fully serviced order and 0
        /// for a partially serviced one. Rounded values are written to
        /// order.JobInvoice.JobServiceReceipt, which must exist, and the unrounded total is
        /// returned.
        /// </summary>
        public decimal GetOrderTotal(Model.Models.Job order)
        {
            TargetJob = order;
            decimal cOrderTotal = 0;
            decimal cOrderTaxes = 0;
            decimal cTaxableAmt = 0;

            decimal cTotalAlwnce = 0;
            decimal cTotalCharge = 0;

            decimal cProductTotal = 0;

            // A missing expected payment counts as 0, which also turns off the
            // keep-expected-payment branch below.
            decimal cExpectedPayment = order.ExpectedPayment == null ? 0 : order.ExpectedPayment.Amount;
            bool bPartialSvc = OrderPartialServiced(order);

            if (AdjustmentsEnabled)
            {
                // loop thru my products and calc everything
                foreach (Product product in Products)
                {
                    // Products are matched to the order by reference, not by id.
                    if (product.Job == order)
                    {
                        decimal cProdTotal = product.CalculatePayment();
                        decimal cProdTax = 0;

                        cProductTotal += product.ProductOnlyTotal;
                        cTaxableAmt += product.ProductTaxableTotal;
                        cProdTax = product.ProductTax;

                        // The map adds up the quantities of this order's products; the caller
                        // clears it before each order.
                        UnitOfMeasureMap.SetMap(product.UnitOfMeasureQtys);

                        cOrderTotal += cProdTotal;
                        cOrderTaxes += cProdTax;

                        // A product's receipt is created only once (see CreateItemServiceReceipt).
                        // A repeated call for the same order keeps the first receipt's values.
                        CreateItemServiceReceipt(product, cProdTotal, cProdTax, order);
                        product.ACApplied = bPartialSvc;
                    }
                }

                // calculate allowances and charges at order level
                decimal cOrderAllowances = 0;
                decimal cOrderCharges = 0;
                decimal cOrderChargesTax = 0;

                decimal cSummaryAllowances = 0;
                decimal cSummaryCharges = 0;
                decimal cSummaryTaxes = 0;

                // cProductTotal and cTaxableAmt are passed by ref. Percentage adjustments use
                // cProductTotal as their base, and taxed charges add to cTaxableAmt. The return
                // value is the deferred net-due adjustment, or null if there is none.
                ExpectedPaymentAdjustment netDueExpPayAdj =
                GetOrderAllowanceCharges(order, bPartialSvc,
                                         ref cOrderAllowances, ref cOrderCharges, ref cOrderChargesTax,
                                         ref cSummaryAllowances, ref cSummaryCharges, ref cSummaryTaxes,
                                         ref cProductTotal, ref cTaxableAmt);
                // The receipt's allowance and charge totals include order-level and summary
                // amounts whichever branch below sets the order total.
                cTotalAlwnce = cOrderAllowances + cSummaryAllowances;
                cTotalCharge = cOrderCharges + cSummaryCharges;

                // Example: an expected payment of 120 on an unadjusted order, with
                // AlwaysCalculatePayment false, gives a total of 120 and tax of 0. The adjustment
                // entries created above still stay on the receipt.
                if (!AlwaysCalculatePayment && cExpectedPayment != 0 && order.IsAdjusted == false)
                {
                    // By driver request, don't recalculate total in this case
                    cOrderTotal = cExpectedPayment;
                    cOrderTaxes = 0;
                }
                else
                {
                    // Example: products 100, order allowance 5, charge 10 with 0.50 tax, and an
                    // untaxed summary charge of 2 give 100 - 5 + 10 + 0.50 + 2 = 107.50, and taxes
                    // rise by 0.50.
                    cOrderTotal -= cOrderAllowances;
                    cOrderTotal += cOrderCharges;
                    cOrderTotal += cOrderChargesTax;

                    cOrderTaxes += cOrderChargesTax;

                    cOrderTotal -= cSummaryAllowances;
                    cOrderTotal += cSummaryCharges;
                    cOrderTotal += cSummaryTaxes;

                    cOrderTaxes += cSummaryTaxes;
                }

                // Calculate NetDueLaterAdjustment.
                // We need to come back and calculate the charge after all of the other adjustments are done
                // like we just did with the Charge. Now we can determine what the net amount is
                if(netDueExpPayAdj != null)
                {
                    // The net-due percentage is applied last, so it works on the total built
                    // above. This includes the case where that total is the expected payment.
                    GetNetPaymentAdjustments(netDueExpPayAdj, ref cOrderTotal, ref cOrderTaxes, ref cTaxableAmt, ref cTotalCharge, ref cTotalAlwnce);
                }
            }
            else if (bPartialSvc == false)
            {
                // A partially serviced order with adjustments disabled keeps a total of 0.
                cOrderTotal = cExpectedPayment;
            }

            // Update ServiceReceipt with Allowance, Charge & Total values
            JobServiceReceipt serviceReceipt = order.JobInvoice.JobServiceReceipt;
            // Receipt fields are rounded, but the value returned to the caller is not.
            serviceReceipt.Allowances = cTotalAlwnce.RoundCurrency();
            serviceReceipt.Charges = cTotalCharge.RoundCurrency();
            serviceReceipt.TotalTaxableAmount = cTaxableAmt.RoundCurrency();
            serviceReceipt.TotalDue = cOrderTotal.RoundCurrency();
            serviceReceipt.TaxDue = cOrderTaxes.RoundCurrency();
            // Cleared so that adjustment helpers cannot write into this order's receipt after the
            // call.
            TargetJob = null;

            return cOrderTotal;
        }

        /// <summary>
        /// Zeroes the six order and summary outputs, then walks the order's expected-payment
        /// adjustments. Net-due adjustments are set aside, and per-unit ones are scaled by the
        /// mapped quantity. GallonsShrOwnrAC counts only when the order is not partially serviced,
        /// SummaryAC feeds the summary totals, and CalculatePercentage takes a share of the
        /// product-only total. Other methods add nothing. The product-only total is read but not
        /// changed here.
        /// </summary>
        protected ExpectedPaymentAdjustment GetOrderAllowanceCharges(Model.Models.Job order, bool bPartialSvc,
                                                                     ref decimal cOrderAllowances,
                                                                     ref decimal cOrderCharges, ref decimal cOrderChargesTax,
                                                                     ref decimal cSummaryAllowances, ref decimal cSummaryCharges, ref decimal cSummaryTaxes,
                                                                     ref decimal cProductOnlyTotal, ref decimal cProductTaxableTotal)
        {
            decimal cTax = 0;
            decimal cAmt = 0;
            decimal cFactor = 0;
            decimal cAdjSummaryTotal = 0;
            ExpectedPaymentAdjustment retExpPayAdjDueLater = null;

            cOrderAllowances = 0;
            cOrderCharges = 0;
            cOrderChargesTax = 0;

            cSummaryAllowances = 0;
            cSummaryCharges = 0;
            cSummaryTaxes = 0;
            if (order.ExpectedPayment?.HasPaymentAdjustments == true)
            {
                // Loop thru our adjustments and calc each one individually
                foreach (ExpectedPaymentAdjustment expectedPaymentAdj in order.ExpectedPayment.PaymentAdjustments.List)
                {
                    bool bCreateOrderAdjustment = false;
                    cTax = 0;

                    PaymentAdjustmentType adjustmentType = expectedPaymentAdj.AdjType;
                    decimal cAdjustmentAmount = expectedPaymentAdj.Amount;
                    PaymentAdjustmentMethod adjustmentMethod = expectedPaymentAdj.AdjMethod;

                    // Only the last net-due adjustment in the list is returned, so an earlier one
                    // is not applied.
                    if (adjustmentMethod == PaymentAdjustmentMethod.NetDueDuring || adjustmentMethod == PaymentAdjustmentMethod.NetDueLater)
                    {
                        // Postpone the Net Due Later calc until everything else is completed.
                        retExpPayAdjDueLater = expectedPaymentAdj;
                        continue;
                    }
                    else if (adjustmentMethod == PaymentAdjustmentMethod.UnitOfMeasure)
                    {
                        // Amount is per unit. Example: 0.05 per unit times a mapped quantity of
                        // 200 gives 10.00. The map holds the order's quantities, summed by
                        // GetOrderTotal.
                        cFactor = UnitOfMeasureMap.Lookup(expectedPaymentAdj.UnitOfMeasure);
                        cAdjustmentAmount = cAdjustmentAmount * cFactor;
                    }

                    // A zero amount is skipped entirely and creates no receipt entry. This
                    // includes a per-unit rate whose mapped quantity is 0.
                    if (cAdjustmentAmount != 0)
                    {
                        if (adjustmentType == PaymentAdjustmentType.Allowance)
                        {
                            if (PaymentAdjustmentMethod.GallonsShrOwnrAC == adjustmentMethod)
                            {
                                if (bPartialSvc == false)
                                {
                                    cAdjustmentAmount = cAdjustmentAmount.RoundCurrency();
                                    cOrderAllowances += cAdjustmentAmount;
                                    bCreateOrderAdjustment = true;
                                }
                            }
                            else if (PaymentAdjustmentMethod.SummaryAC == adjustmentMethod)
                            {
                                // Summary allowances count only when positive, while summary
                                // charges below have no sign check.
                                if (cAdjustmentAmount > 0)
                                {
                                    cAdjustmentAmount = cAdjustmentAmount.RoundCurrency();
                                    cSummaryAllowances += cAdjustmentAmount;
                                    bCreateOrderAdjustment = true;
                                }
                            }
                            else if (PaymentAdjustmentMethod.CalculatePercentage == adjustmentMethod)
                            {
                                // CalculatePercentage records this adjustment itself, so
                                // bCreateOrderAdjustment stays false and no second entry is
                                // written.
                                if (cAdjustmentAmount > 0)
                                {
                                    cAmt = CalculatePercentage(expectedPaymentAdj, cProductOnlyTotal, true);
                                    cOrderAllowances += cAmt;
                                }
                            }
                        }
                        else if (adjustmentType == PaymentAdjustmentType.Charge)
                        {
                            if (PaymentAdjustmentMethod.GallonsShrOwnrAC == adjustmentMethod)
                            {
                                if (bPartialSvc == false)
                                {
                                    // Tax is computed on the unrounded amount, one entry per tax
                                    // code, before the charge itself is rounded.
                                    cTax = CalculateChargeTaxes(expectedPaymentAdj, cAdjustmentAmount, true);
                                    cOrderChargesTax += cTax;

                                    cAdjustmentAmount = cAdjustmentAmount.RoundCurrency();
                                    cAdjSummaryTotal = cAdjustmentAmount;
                                    cOrderCharges += cAdjSummaryTotal;
                                    bCreateOrderAdjustment = true;
                                }
                            }
                            else if (PaymentAdjustmentMethod.SummaryAC == adjustmentMethod)
                            {
                                cTax = CalculateChargeTaxes(expectedPaymentAdj, cAdjustmentAmount, true);
                                cSummaryTaxes += cTax;

                                cAdjustmentAmount = cAdjustmentAmount.RoundCurrency();
                                cAdjSummaryTotal = cAdjustmentAmount;
                                cSummaryCharges += cAdjSummaryTotal;
                                bCreateOrderAdjustment = true;
                            }
                            else if (PaymentAdjustmentMethod.CalculatePercentage == expectedPaymentAdj.AdjMethod)
                            {
                                // Example: a product-only total of 200 and an Amount of 0.05 give
                                // 10.00, and its taxes are then computed on 10.00.
                                cAmt = CalculatePercentage(expectedPaymentAdj, cProductOnlyTotal, true);

                                cTax = CalculateChargeTaxes(expectedPaymentAdj, cAmt, true);

                                cAdjSummaryTotal = cAmt;
                                cOrderChargesTax += cTax;
                                cOrderCharges += cAdjSummaryTotal;
                            }
                        }

                        // cTax is reset on each pass and is set only in charge branches that also
                        // set cAdjSummaryTotal. The taxable total therefore grows by this charge,
                        // and only when the charge was taxed.
                        if (cTax > 0)
                        {
                            cProductTaxableTotal += cAdjSummaryTotal;
                        }

                        // This is a good place to create a JobPaymentAdjustment
                        if (bCreateOrderAdjustment == true)
                        {
                            // One entry is written for each GallonsShrOwnrAC or SummaryAC
                            // adjustment that contributed to the totals.
                            decimal amt = cAdjustmentAmount.RoundCurrency();
                            CreatePaymentOrderAdjustment(expectedPaymentAdj, amt);
                        }
                    }
                }
            }

            return retExpPayAdjDueLater;
        }

        /// <summary>
        /// Applies the deferred adjustment as a percentage. NetDueDuring takes it of the whole
        /// total, and NetDueLater of the total minus tax. Example: a total of 107.50 with 7.50 tax
        /// and a NetDueLater allowance of 0.02 has a base of 100, so 2.00 is deducted and 105.50
        /// remains. A charge adds its amount plus its taxes.
        /// </summary>
        private void GetNetPaymentAdjustments(ExpectedPaymentAdjustment netDueExpPayAdj,
                                              ref decimal cOrderTotal,
                                              ref decimal cTotalTax,
                                              ref decimal cProductTaxableTotal,
                                              ref decimal cTotalCharges,
                                              ref decimal cTotalAllowances)
        {
            decimal cPerTaxBase = 0;
            decimal cPercentage = 0;
            decimal nAdjustedCharge = 0;

            if (netDueExpPayAdj == null)
                return;

            PaymentAdjustmentType adjustmentType = netDueExpPayAdj.AdjType;
            decimal cAdjustmentAmount = netDueExpPayAdj.Amount;
            PaymentAdjustmentMethod adjustmentMethod = netDueExpPayAdj.AdjMethod;


            // Any other method leaves the base at 0, which makes CalculatePercentage return 0.
            if (adjustmentMethod == PaymentAdjustmentMethod.NetDueDuring)
                cPerTaxBase = cOrderTotal;
            else if (adjustmentMethod == PaymentAdjustmentMethod.NetDueLater)
                cPerTaxBase = cOrderTotal - cTotalTax;

            cPercentage = CalculatePercentage(netDueExpPayAdj, cPerTaxBase, true);


            if (adjustmentType == PaymentAdjustmentType.Allowance)
            {
                cTotalAllowances += cPercentage;
                cOrderTotal -= cPercentage;
            }
            else if (adjustmentType == PaymentAdjustmentType.Charge)
            {
                cTotalCharges += cPercentage;
                nAdjustedCharge = CalculateChargeTaxes(netDueExpPayAdj, cPercentage, true);

                // The percentage joins the taxable total only when the charge produced tax.
                if (nAdjustedCharge > 0)
                {
                    cProductTaxableTotal += cPercentage;
                }

                cOrderTotal += cPercentage;
                cOrderTotal += nAdjustedCharge;
                cTotalTax += nAdjustedCharge;
            }
        }

        /// <summary>
        /// Amount is used as a fraction: a base of 250 and an Amount of 0.1 give 25.00. A zero base
        /// or zero rate returns 0 and records nothing. The entry goes to TargetJob's receipt.
        /// </summary>
        public decimal CalculatePercentage(ExpectedPaymentAdjustment paymentAdj, decimal cProductOnlyTotal, bool bCreateAdjustment = false)
        {
            decimal cAmount = 0;
            decimal cPercentage = paymentAdj.Amount;

            decimal cBase = cProductOnlyTotal;
            if (cBase != 0 && cPercentage != 0)
            {
                cAmount = (cBase * cPercentage).RoundCurrency();

                if (bCreateAdjustment == true)
                {
                    CreatePaymentOrderAdjustment(paymentAdj, cAmount);
                }
            }

            return cAmount;
        }

        /// <summary>
        /// Each tax is rounded separately and then summed. For example, 10.00 at rates 0.06 and
        /// 0.015 gives 0.60 + 0.15 = 0.75. With bCreateAdjustment set, each tax gets its own entry
        /// under the adjustment's code.
        /// </summary>
        public decimal CalculateChargeTaxes(ExpectedPaymentAdjustment paymentAdj, decimal cTaxableAmount, bool bCreateAdjustment = false)
        {
            decimal cTax = 0;
            decimal cTaxRate = 0;
            decimal cFinalTax = 0;


            if (paymentAdj.HasTaxes)
            {
                decimal cTaxableAmt = cTaxableAmount;

                foreach (Tax tax in paymentAdj.Taxes.List)
                {
                    cTaxRate = tax.Rate;
                    cTax = (cTaxableAmt * cTaxRate).RoundCurrency();
                    cFinalTax += cTax;

                    if (bCreateAdjustment == true)
                    {
                        CreatePaymentOrderAdjustmentTax(paymentAdj, cTax, tax.Code);
                    }
                }
            }

            return cFinalTax;
        }

        /// <summary>
        /// A receipt is built only for a named product that has none yet. Later calls leave an
        /// existing receipt unchanged even if the totals differ. The new receipt is attached to the
        /// order's JobInvoice, which must exist.
        /// </summary>
        protected void CreateItemServiceReceipt(Product product, decimal cProductTotal, decimal productTax, Model.Models.Job order)
        {

            if (product.ProductServiceReceipt == null &&
                !String.IsNullOrEmpty(product.ProductName))
            {
                var serviceReceipt = new ProductServiceReceipt();
                if (serviceReceipt != null)
                {
                    serviceReceipt.ProductName = product.ProductName;


                    serviceReceipt.TotalDue = cProductTotal.RoundCurrency();
                    serviceReceipt.TaxDue = productTax.RoundCurrency();

                    serviceReceipt.Allowances = product.CombinedProductAllowances.RoundCurrency();
                    serviceReceipt.Charges = product.CombinedProductCharges.RoundCurrency();
                    serviceReceipt.IsAdjusted = product.Adjusted;
                    serviceReceipt.UnitOfMeasureQtys = product.UnitOfMeasureQtys;
                    serviceReceipt.ProductAdjustments = product.ProductAdjustments;
                    product.ProductServiceReceipt = serviceReceipt;

                    order.JobInvoice.AddProductServiceReceipt(serviceReceipt);
                }
            }
        }

        /// <summary>
        /// The entry takes its type and code from the expected adjustment and goes to the receipt
        /// of the order being totalled.
        /// </summary>
        protected void CreatePaymentOrderAdjustment(ExpectedPaymentAdjustment paymentAdj, decimal amount)
        {
            var entity = new JobPaymentAdjustment();
            if (entity != null)
            {
                entity.AdjustmentType = paymentAdj.AdjType;
                entity.Code = paymentAdj.AdjustmentCode;
                entity.Amount = amount.RoundCurrency();
                TargetJob.JobInvoice.JobServiceReceipt.AddPaymentAdj(entity);
            }
        }

        /// <summary>
        /// A tax entry keeps its own tax code and points to its adjustment through ParentCode.
        /// </summary>
        protected void CreatePaymentOrderAdjustmentTax(ExpectedPaymentAdjustment paymentAdj, decimal taxAmount, string taxCode)
        {
            var entity = new JobPaymentAdjustment();
            if (entity != null)
            {
                entity.AdjustmentType = PaymentAdjustmentType.Tax;
                entity.Code = taxCode;
                entity.ParentCode = paymentAdj.AdjustmentCode;
                entity.Amount = taxAmount.RoundCurrency();
                TargetJob.JobInvoice.JobServiceReceipt.AddPaymentAdj(entity);
            }
        }

        /// <summary>
        /// Resets the product state and drops every job invoice on the stop, so the next
        /// calculation starts from new invoices. UnitOfMeasureMap is not cleared here, and
        /// Stop.Jobs must not be null.
        /// </summary>
        public void EmptyProductsArray()
        {
            Products.Clear();
            ProductMap.Clear();
            foreach (Model.Models.Job order in Stop.Jobs)
            {
                order.JobInvoice = null;
            }
        }

        protected bool OrderPartialServiced(Model.Models.Job order)
        {
            return order.IsPartiallyServiced;
        }

        /// <summary>
        /// Never returns null: an order with no expected payment, or no authorized payments, gets a
        /// new empty collection.
        /// </summary>
        public AuthorizedPayments GetAuthorizedPayments(Model.Models.Job order)
        {
            return order.ExpectedPayment?.AuthorizedPayments ?? new AuthorizedPayments();
        }

        /// <summary>
        /// Items whose credit type is None are ignored. With grouping enabled, items sharing a key
        /// merge into one product: the first creates it, and later ones are added as product items
        /// and price-checked. Without grouping, each item becomes its own product. Once any item is
        /// adjusted, the product stays flagged as adjusted.
        /// </summary>
        public void SetProductData(Item item)
        {
            Product product = null;
            PaymentCreditType creditType = PurposeCreditTypeMap.GetCreditType(item);
            if (creditType != PaymentCreditType.None)
            {
                // See if the map has this item in it        
                var key = "";
                // The key is built and looked up only when grouping is on. Otherwise product stays
                // null and a new product is always created.
                if (Config.PaymentGroupByProductEnabled)
                {
                    key = GetProductKey(item);
                    ProductMap.TryGetValue(key, out product);
                }

                if (product == null)
                {
                    product = new Product(item);
                    Products.Add(product);
                    if (Config.PaymentGroupByProductEnabled)
                    {
                        ProductMap[key] = product;
                    }
                }
                else
                {
                    ProductItem productItem = product.AddProductItem(item);
                    CheckProductItemAmount(product, productItem, item);
                }

                if (item.IsAdjusted == true)
                {
                    product.Adjusted = true;
                }
            }
        }

        protected void CheckProductItemAmount(Product product, ProductItem productItem, Item item)
        {
            // Runs only when grouping is on and the item has no measures. A price mismatch
            // increments a counter on the item's job invoice, which must exist, and logs a
            // warning, but the item is still kept.
            if (Config.PaymentGroupByProductEnabled == true && !item.HasMeasures && productItem.Price != item.ExpectedPayment.Amount)
            {
                item.ParentJob.JobInvoice.ProductPriceMismatchCount++; // this is a count of mismatched items for the job
                Logger.Warning("Item {0} amount of {1} doesn't match product {2}/{3} price of {4}",
                               item.ItemId, item.ExpectedPayment.Amount, product.ProductName, productItem.UnitOfMeasure, productItem.Price);
            }
        }

        public string GetProductKey(Item item)
        {
            // Purpose has to be part of the product key because an item could have
            // 2 payment purposes (yes, that can happen on a ticket and result in
            // multiple payments for the same item)
            StringBuilder keyBuilder = new StringBuilder(item.PurposeId);
            keyBuilder.Append("_");
            keyBuilder.Append(item.ExpectedPayment.ProductName);
            keyBuilder.Append("_");
            keyBuilder.Append(item.ParentJob.DispId);

            // Example: PurposeId "P1", product name "Gas" and DispId "J9" give "P1_Gas_J9". The
            // order id is part of the key, so items on different orders never merge into one
            // product.
            return keyBuilder.ToString();
        }

        /// <summary>
        /// For customer payments, searches every customer stop on the serviced trip and then the
        /// ad-hoc payments. Otherwise it searches only the current stop's jobs. Matching is exact
        /// and case-sensitive.
        /// </summary>
        public bool OrderNumberExists(string jobNumber, PaymentForType paymentForType)
        {
            if (paymentForType == PaymentForType.Customer)
            {
                return GetCustomerStops().Any(s => StopHasMatchingJob(s, jobNumber))
                    || Container.Resolve<IAdHocPaymentService>().GetPaymentForJob(jobNumber) != null;
            }
            else
            {
                return StopHasMatchingJob(Stop, jobNumber);
            }
        }

        private bool StopHasMatchingJob(Model.Models.Stop stop, string jobNumber)
        {
            // A stop without jobs gives false before Jobs is enumerated.
            return stop.HasJobs && stop.Jobs.Any(job => string.Equals(job.DispId, jobNumber));
        }

        /// <summary>
        /// Outside the customer scope, a missing invoice, payment list or list gives false through
        /// the null-conditional chain. In the customer scope, all customer stops are searched
        /// first, then the ad-hoc payments.
        /// </summary>
        public bool CheckNumberExists(string checkNumber, PaymentForType paymentForType)
        {
            if (paymentForType != PaymentForType.Customer)
            {
                return Stop?.StopInvoice?.Payments?.List?.Any(p => string.Equals(p.CheckNumber, checkNumber)) == true;
            }
            else
            {
                return GetPayments().Any(pmnt => string.Equals(pmnt.CheckNumber, checkNumber))
                    || Container.Resolve<IAdHocPaymentService>().GetPaymentForCheck(checkNumber) != null;
            }
        }

        /// <summary>
        /// Same search as CheckNumberExists, applied to memo numbers.
        /// </summary>
        public bool MemoNumberExists(string memoNumber, PaymentForType paymentForType)
        {
            if (paymentForType != PaymentForType.Customer)
            {
                return Stop?.StopInvoice?.Payments?.List?.Any(p => string.Equals(p.MemoNumber, memoNumber)) == true;
            }
            else
            {
                return GetPayments().Any(pmnt => string.Equals(pmnt.MemoNumber, memoNumber))
                    || Container.Resolve<IAdHocPaymentService>().GetPaymentForMemo(memoNumber) != null;
            }
        }

        /// <summary>
        /// Lazy sequence that skips stops without an invoice or payments. It is evaluated only when
        /// Any enumerates it.
        /// </summary>
        private IEnumerable<Payment> GetPayments()
        {
            return GetCustomerStops().Where(s => s.StopInvoice != null && s.StopInvoice.HasPayments)
                                     .SelectMany(s => s.StopInvoice.Payments.List);
        }

        private IEnumerable<Model.Models.Stop> GetCustomerStops()
        {
            // The route is resolved on each call, so the current serviced trip is used.
            return Container.Resolve<IRoute>().ServicedTrip.Stops.Where(s => s.IsCustomerStop);
        }

        /// <summary>
        /// Returns true at the first authorized payment the matcher accepts. It returns false when
        /// the list is null or holds no match.
        /// </summary>
        public bool AnyAuthorizedPayments(AuthorizedPaymentMatcher matcher)
        {
            if (JobPaymentInfoList != null)
            {
                foreach (JobPaymentInfo jobPaymentInfo in JobPaymentInfoList)
                {
                    if (jobPaymentInfo.AuthorizedPayments?.HasData == true)
                    {
                        if (jobPaymentInfo.AuthorizedPayments.List.Any(ap => matcher(ap)))
                        {
                            // the card is authorized
                            return true;
                        }
                    }
                }
            }

            // the card is not authorized
            return false;
        }

        public bool NonCreditAuthorized
        {
            get
            {
                // True when any job has an authorized payment of a non-credit-card type.
                return AnyAuthorizedPayments(ap => ap.PaymentType != PaymentType.CreditCard);
            }
        }

        public bool CreditAuthorized
        {
            get
            {
                // True when any job has an authorized credit-card payment.
                return AnyAuthorizedPayments(ap => ap.PaymentType == PaymentType.CreditCard);
            }
        }

        public bool AdjustmentsEnabled
        {
            // Either the configuration switch or AlwaysCalculatePayment sends GetOrderTotal down
            // its adjustment path.
            get { return Config.PaymentAdjustmentsEnabled || AlwaysCalculatePayment; }
        }
    }
}
