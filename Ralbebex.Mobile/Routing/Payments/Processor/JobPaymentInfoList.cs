/*
 * Builds the stop-level payment summary and keeps a JobPaymentInfo for each job that still owes
 * money. FillJobsList walks every job on PaymentProcessor.Stop, passes its billable items to the
 * processor, and compares the order total with the payments already recorded. It returns view rows
 * for each billable job plus jobs not on the stop. The list, PaymentTotal, PaymentDue and the
 * per-type totals are all filled by FillJobsList, so the credit checks, per-job lookups and
 * AllowPaymentDone depend on it having run.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Models.Payments;
using Ralbebex.Mobile.Routing.Model.Enums.Payments;
using GARVEVEX.Foundation.Core.Utils;
using Unity;

namespace Ralbebex.Mobile.Routing.Payments.Processor
{
    public class JobPaymentInfoList : List<JobPaymentInfo>
    {
        #region Injected Properties

        [Dependency]
        public IUnityContainer Container { get; set; }

        [Dependency]
        public IConfiguration Config { get; set; }


        #endregion

        /// <summary>
        /// Sum of order totals of the billable jobs from the last FillJobsList.
        /// </summary>
        public decimal PaymentTotal { get; private set; }

        /// <summary>
        /// Stop total minus payments on stop jobs, floored at zero. Payments on jobs not on the
        /// stop are counted later and do not reduce it.
        /// </summary>
        public decimal PaymentDue { get; private set; }

        private PaymentProcessor PaymentProcessor { get; set; }

        /// <summary>
        /// Receives each owing job's info and is cleared together with the list.
        /// </summary>
        private PaymentTypeTotalsMap PaymentTypeTotalsMap { get; set; }

        #region Constructors

        public JobPaymentInfoList(PaymentProcessor paymentProcessor)
        {
            PaymentProcessor = paymentProcessor;
            PaymentTypeTotalsMap = new PaymentTypeTotalsMap();
        }

        #endregion

        public decimal GetPaymentTypeTotals(PaymentType paymentTypeId)
        {
            return PaymentTypeTotalsMap.GetTotal(paymentTypeId);
        }

        public bool AllowPaymentDone
        {
            get
            {
                // Finishing is allowed when nothing is due, or when every owing job permits
                // credit. With an empty list, CreditAllowed returns true.
                return PaymentDue <= decimal.Zero || CreditAllowed();
            }
        }

        /// <summary>
        /// True as soon as one owing job requires authorization for credit; false for an empty
        /// list.
        /// </summary>
        public bool CreditAuthRequired()
        {
            bool authRequired = false;
            foreach (JobPaymentInfo jobInfo in this)
            {
                if (jobInfo.AuthorizedPaymentsMap.IsAuthRequired(PaymentType.Credit))
                {
                    authRequired = true;
                    break;
                }
            }
            return authRequired;
        }

        public bool CreditAllowed()
        {
            bool creditAllowed = true;
            foreach (JobPaymentInfo jobInfo in this)
            {
                // One job that does not allow credit is enough to deny it. Jobs without their own
                // data follow the DefaultMap built from configuration.
                if(!jobInfo.AuthorizedPaymentsMap.IsAllowed(PaymentType.Credit))
                {
                    creditAllowed = false;
                    break;
                }
            }
            return creditAllowed;
        }

        public void ClearPaymentInfo()
        {
            Clear();
            PaymentTypeTotalsMap.Clear();
        }

        #region Public Methods

        public StopPaymentViewData FillJobsList()
        {
            List<JobPaymentViewData> jobViewList = new List<JobPaymentViewData>();

            decimal orderTotal = 0;
            decimal totalOrderPayments = 0;
            decimal totalStopPayments = 0, cPaid = 0;
            bool bVal = false;
            PaymentTotal = decimal.Zero;
            PaymentDue = decimal.Zero;

            // Product data is reset so the SetProductData calls below rebuild it for this stop
            // only.
            PaymentProcessor.EmptyProductsArray();

            ClearPaymentInfo();

            Stop stop = PaymentProcessor.Stop;
            if (stop.StopInvoice == null)
            {
                // A missing stop invoice is created here, and job invoices below, so their receipt
                // fields can be written.
                stop.StopInvoice = new Model.Models.Payments.StopInvoice(true);
            }
           
            foreach (Job job in stop.Jobs)
            {
                if (job.JobInvoice == null)
                {
                    job.JobInvoice = new Model.Models.Payments.JobInvoice(true);
                }

                List<JobPaymentTypeViewData> paymentTypes = new List<JobPaymentTypeViewData>();
                
                Model.Models.Payments.JobServiceReceipt jobServiceReceipt = job.JobInvoice.JobServiceReceipt;
                // These receipt amounts are zeroed on every rebuild.
                jobServiceReceipt.TotalDue = decimal.Zero;
                jobServiceReceipt.TaxDue = decimal.Zero;
                jobServiceReceipt.TotalTaxableAmount = decimal.Zero;
                jobServiceReceipt.Allowances = decimal.Zero;
                jobServiceReceipt.Charges = decimal.Zero;

                // Unit-of-measure data is cleared per job so one job's conversions do not carry
                // into the next.
                PaymentProcessor.UnitOfMeasureMap.Clear();

                jobServiceReceipt.IsAdjusted = job.IsAdjusted;

                orderTotal = 0;
                bVal = false;

                foreach (Item item in job.Items)
                {
                    Item itemToProcess = item;
                    if (itemToProcess.IsPartialItem)
                    {
                        // Partial items are rolled up into one item first, and a null rollup is
                        // skipped. Added items that are not partial are skipped entirely.
                        itemToProcess = SplitItem.RollupPartialItems(itemToProcess, false);
                        if (itemToProcess == null)
                        {
                            continue;
                        }
                    }
                    else if (itemToProcess.IsAdded)
                    {
                        continue;
                    }

                    // Any item with pieces makes the job billable. An item with zero pieces marks
                    // the receipt as adjusted instead.
                    if (itemToProcess.ActualPcs > 0)
                    {
                        bVal = true;
                        if (!PaymentProcessor.AdjustmentsEnabled)
                        {
                            // With adjustments disabled, the loop stops at the first billable item
                            // without passing it to SetProductData. Later items are not examined.
                            break;
                        }

                        PaymentProcessor.SetProductData(itemToProcess);
                    }
                    else
                    {
                        jobServiceReceipt.IsAdjusted = true;
                    }
                }
                // Jobs with no billable item get no view row and no JobPaymentInfo.
                if (bVal)
                {
                    orderTotal = PaymentProcessor.GetOrderTotal(job);
                    PaymentTotal += orderTotal;

                    totalOrderPayments = PaymentProcessor.CalcOrderPayments(job, paymentTypes);
                    totalStopPayments += totalOrderPayments;

                    // Example: a total of 120 with 50 paid records 70 due. Payments equal to or
                    // above the total add no JobPaymentInfo and show 0 due.
                    if (totalOrderPayments < orderTotal)
                    {
                        cPaid = GetDueFromValue(orderTotal - totalOrderPayments);
                        AuthorizedPayments authorizedPayments = PaymentProcessor.GetAuthorizedPayments(job);
                        JobPaymentInfo jobInfo = new JobPaymentInfo(job, orderTotal,cPaid, authorizedPayments);
                        Add(jobInfo);
                        PaymentTypeTotalsMap.Add(jobInfo);
                    }
                    else
                    {
                        cPaid = 0;
                    }

                    JobPaymentViewData jobViewData = new JobPaymentViewData
                    {
                        JobDbId = job.Id,
                        JobDisplayName = job.DispId,
                        PaymentTotal = Currency.ToCurrency(orderTotal),
                        PaymentDue = Currency.ToCurrency(cPaid),
                        ProductPriceMismatchCount = job.JobInvoice.ProductPriceMismatchCount

                    };
                    jobViewData.PaymentTypeDisplayDataList = paymentTypes;

                    jobViewList.Add(jobViewData);
                }
            }

            // Example: a stop total of 200 with 150 paid gives 50; an overpayment gives 0.
            PaymentDue = GetDueFromValue(PaymentTotal - totalStopPayments);

            // Added after PaymentDue is computed, so these payments appear in PaymentCollected but
            // do not lower what is due.
            totalStopPayments += AddJobsNotOnStop(jobViewList);

            StopPaymentViewData stopPaymentViewData = new StopPaymentViewData
            {
                PaymentTotal = Currency.ToCurrency(PaymentTotal),
                PaymentDue = Currency.ToCurrency(PaymentDue),
                PaymentCollected = Currency.ToCurrency(totalStopPayments),
                JobPaymentViewDataList = jobViewList
            };

            return stopPaymentViewData;
        }

        #endregion

        /// <summary>
        /// Adds one row per display id the processor reports as not on the stop, using the payments
        /// collected for it as the total. PaymentDue is left unset. Returns the sum of those
        /// payments.
        /// </summary>
        protected decimal AddJobsNotOnStop(List<JobPaymentViewData> jobViewList)
        {
            decimal totalJobsNotOnStopPayments = 0;
            foreach (string jobDispId in PaymentProcessor.GetJobsNotOnStop())
            {
                List<JobPaymentTypeViewData> paymentTypes = new List<JobPaymentTypeViewData>();
                decimal jobNotOnStopTotal = PaymentProcessor.CalcJobNotOnStopPayments(jobDispId, paymentTypes);
                totalJobsNotOnStopPayments += jobNotOnStopTotal;
                JobPaymentViewData jobViewData = new JobPaymentViewData
                {
                    JobDbId = null, // null so this JobPaymentViewData won't identify as belonging to an actual job.
                    JobDisplayName = jobDispId,
                    PaymentTotal = Currency.ToCurrency(jobNotOnStopTotal),
                    PaymentTypeDisplayDataList = paymentTypes
                };

                jobViewList.Add(jobViewData);
            }
            return totalJobsNotOnStopPayments;
        }

        public JobPaymentInfo GetInfoForJob(Job job)
        {
            // Matches by reference; returns null for jobs that owe nothing.
            return Find(info => info.Job == job);
        }

        public decimal GetTotalForJob(string jobDispId)
        {
            JobPaymentInfo jobInfo = Find(info => info.Job.DispId == jobDispId);
            // When no owing job matches, including a fully paid job, the stop-wide PaymentTotal is
            // returned instead.
            return jobInfo == null ? PaymentTotal : jobInfo.Total;
        }

        public decimal GetDueForJob(string jobDispId)
        {
            JobPaymentInfo jobInfo = Find(info => info.Job.DispId == jobDispId);
            // Falls back to the stop-wide PaymentDue when no owing job has this display id.
            return jobInfo == null ? PaymentDue : jobInfo.Due;
        }

        protected decimal GetDueFromValue(decimal value)
        {
            // Overpayments clamp to zero, so a due amount is never negative.
            return value < 0 ? 0 : value;
        }
    }
}
