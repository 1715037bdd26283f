/*
 * Splits a payment across the jobs on the current stop, checks it before it is recorded, and then
 * records it. AddPayment first fills the payment's splits according to the PaymentForType. It then
 * stamps the time and, for payments that are not ad hoc, adds the payment to the stop invoice and
 * saves the stop through services resolved from the processor's Unity container. ValidatePayment
 * runs a separate check: it tests the amount against what is due, then the check or memo number
 * against existing ones, and returns the first problem found or null. The PaymentTypeAllowed and
 * PaymentTypeAuthRequired overloads answer which payment types fit a job, a payment type or an
 * order. All of this reads the shared PaymentProcessor's job payment list and stop.
 */
using System;
using System.Linq;
using Ralbebex.Mobile.Routing.Model.Enums.Payments;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Models.Payments;
using Unity;

namespace Ralbebex.Mobile.Routing.Payments.Processor
{
    public class PaymentAddUtil
    {
        private PaymentProcessor PaymentProcessor { get; set; }
        private bool IsMultiOrderPayment { get; set; }

        public PaymentAddUtil(PaymentProcessor paymentProcessor)
        {
            this.PaymentProcessor = paymentProcessor;
        }

        /// <summary>
        /// True only when the processor's job payment list is empty, so there is no job on the stop
        /// to split a payment across.
        /// </summary>
        public bool OrderNotOnStopExclusive
        {
            get
            {
                return this.PaymentProcessor.JobPaymentInfoList.Count == 0;
            }
        }

        public void AddPayment(Payment payment, PaymentForType nPaymentForType, string jobDispId)
        {
            PaymentType paymentType = payment.PaymentType;

            SetOrdersAndAmounts(payment, nPaymentForType, jobDispId);

            AddPaymentRecord(payment);
        }

        /// <summary>
        /// Ad hoc payments only get the timestamp here. The other steps run in order: the invoice
        /// is updated, the stop is saved, and then the ad hoc payment service is told to update.
        /// </summary>
        private void AddPaymentRecord(Payment payment)
        {
            payment.PaymentDateTime = DateTime.Now;

            var container = this.PaymentProcessor.Container;
            var routingService = container.Resolve<Routing.Interfaces.IRoutingService>();
            var adHocPaymentService = container.Resolve<Routing.Interfaces.IAdHocPaymentService>();

            if (!(payment is AdHocPayment))
            {
                this.PaymentProcessor.Stop.StopInvoice.AddPayment(payment);
                routingService.SaveStop(this.PaymentProcessor.Stop);
                adHocPaymentService.UpdatePayments();      
            }
        }

        /// <summary>
        /// Sets PaymentLevel and fills the payment's splits as job dispatch id and amount pairs. A
        /// PaymentForType outside the three handled values leaves the payment untouched.
        /// </summary>
        public void SetOrdersAndAmounts(Payment payment, PaymentForType nPaymentForType, string jobDispId)
        {
            IsMultiOrderPayment = false;

            if (nPaymentForType == PaymentForType.Job)
            {    // Use specified Order (this one decrements the specifed order)
                payment.PaymentLevel = PaymentLevel.Job;

                decimal due = this.PaymentProcessor.JobPaymentInfoList.GetDueForJob(jobDispId);
                decimal amount = payment.Amount;
                // Example: the job has 30 due and the amount is 50. The amount is then spread over
                // all allowed jobs, starting from the head of the list rather than at jobDispId.
                // An amount of 30 or less gives one split on jobDispId.
                if (amount > due)
                {
                    SeparateAmountAcrossOrders(payment, nPaymentForType);
                }
                else
                {
                    decimal splitAmount = amount;
                    payment.AddSplit(jobDispId, splitAmount);
                }
            }

            else if (nPaymentForType == PaymentForType.PaymentType)
            {    // Always iterate over orders (this one decrements jobs, then payment type
                // A payment-type payment is always spread greedily, even when it would fit on a
                // single job.
                payment.PaymentLevel = PaymentLevel.PaymentType;
                SeparateAmountAcrossOrders(payment, nPaymentForType);
            }

            else if (nPaymentForType == PaymentForType.Order)
            {   // Do not decrement any orders (this one decrements the payment type)
                if (payment is AdHocPayment)
                    payment.PaymentLevel = PaymentLevel.AdHoc;
                else
                    payment.PaymentLevel = PaymentLevel.BatchUnallocated;
                // The whole amount becomes one split on jobDispId, with no check against anything
                // due.
                payment.AddSplit(jobDispId, payment.Amount);
            }
        }

        /// <summary>
        /// Walks the jobs in list order, skipping those whose authorized map rejects the payment
        /// type, and gives each job as much as it has due until nothing remains. Example: an amount
        /// of 100 with allowed jobs due 40 and 80 gives a split of 40, which sets IsMultiOrder and
        /// leaves 60, then a split of 60, which reaches 0 and stops the walk. If the allowed jobs
        /// together owe less than the amount, the rest is put in no split.
        /// </summary>
        private void SeparateAmountAcrossOrders(Payment payment, PaymentForType nPaymentForType)
        {
            decimal paymentAmountRemaining = payment.Amount;
            PaymentType paymentTypeId = payment.PaymentType;

            foreach (JobPaymentInfo jpi in this.PaymentProcessor.JobPaymentInfoList)
            {
                if (PaymentTypeAllowed(jpi, paymentTypeId))
                {
                    string dispatchId = jpi.Job.DispId;
                    decimal orderDue = jpi.Due;

                    decimal splitAmount;
                    if (orderDue >= paymentAmountRemaining)
                    {
                        splitAmount = paymentAmountRemaining;
                        paymentAmountRemaining = 0;
                    }
                    else
                    {
                        splitAmount = orderDue;
                        paymentAmountRemaining -= splitAmount;

                        payment.IsMultiOrder = true;
                    }

                    payment.AddSplit(dispatchId, splitAmount);

                    if (paymentAmountRemaining <= 0)
                        break;
                }
            }
        }
        /// <summary>
        /// AdHoc is never allowed against a job; every other type defers to that job's authorized
        /// payments map.
        /// </summary>
        private bool PaymentTypeAllowed(JobPaymentInfo jobPaymentInfo, PaymentType lPaymentTypeId)
        {
            bool bAllowed = false;
            if (lPaymentTypeId != PaymentType.AdHoc)
            {
                bAllowed = jobPaymentInfo.AuthorizedPaymentsMap.IsAllowed(lPaymentTypeId);
            }
            return bAllowed;
        }

        #region Verification Methods added for TCT 15042

        /// <summary>
        /// For Order, the default map decides. For Job, only entries whose Job equals the given job
        /// count. For PaymentType, the job is cleared so any entry counts. The result is true at
        /// the first entry that allows the type and still has more than zero due, and false when no
        /// entry matches or the list is empty.
        /// </summary>
        public bool PaymentTypeAllowed(PaymentType paymentType, PaymentForType forType, Job job)
        {
            bool bAllowed = false;
            if (forType == PaymentForType.Order)
            {
                bAllowed = AuthorizedPaymentsMap.DefaultMap.IsAllowed(paymentType);
            }
            else
            {   // Job or PaymentType
                if (forType == PaymentForType.PaymentType) job = null;
                foreach (JobPaymentInfo jpi in this.PaymentProcessor.JobPaymentInfoList)
                {
                    if (job == null || job == jpi.Job)
                    {
                        if (PaymentTypeAllowed(jpi, paymentType)
                            && jpi.Due > 0)
                        {
                            bAllowed = true;
                            break;
                        }
                    }
                }
            }
            return bAllowed;
        }
        /// <summary>Obtains authorized payment option for specified payment type and payment level.</summary>
        /// <returns>
        /// True if option says authorization required else false (no authorization required).
        /// </returns>
        public bool PaymentTypeAuthRequired(PaymentType paymentType, PaymentForType forType, Job job)
        {
            bool bAuthRequired = false;

            // Unlike PaymentTypeAllowed, the amount due is not consulted here, and an Order
            // payment never requires authorization.
            if (forType == PaymentForType.Order)
            {
                bAuthRequired = false;
            }
            else
            {
                if (forType == PaymentForType.PaymentType)
                    job = null;

                foreach (JobPaymentInfo jpi in this.PaymentProcessor.JobPaymentInfoList) 
                {
                    if ((job == null) || (job == jpi.Job))
                    {
                        if (jpi.AuthorizedPaymentsMap.IsAuthRequired(paymentType))
                        {
                            bAuthRequired = true;
                            break;
                        }
                    }
                }
            }

            return bAuthRequired;
        }

        #endregion
        
        /// <summary>
        /// The type check runs only when the amount check returns null. A PaymentVerify for
        /// exceeding the amount due therefore also hides a duplicate check or memo number. A null
        /// result means every check passed.
        /// </summary>
        public PaymentValidationResult ValidatePayment(Payment payment, PaymentForType nPaymentForType, string jobDispId)
        {
            PaymentValidationResult paymentResult = CheckPaymentAmount(payment, nPaymentForType, jobDispId);
            return paymentResult ?? CheckPaymentType(payment, nPaymentForType);
        }

        /// <summary>
        /// For Order, only a duplicate jobDispId is reported, and the amount is not checked. For
        /// the other types, the limit is the total for the payment type or the amount due on the
        /// job. Example: with 25 due, an amount of 30 gives PaymentVerify and 0 gives PaymentError.
        /// The excess test comes first, so a negative amount against a negative limit that it
        /// exceeds yields PaymentVerify.
        /// </summary>
        private PaymentValidationResult CheckPaymentAmount(Payment payment, PaymentForType nPaymentForType, string jobDispId)
        {
            PaymentValidationResult paymentResult = null;
            if (nPaymentForType == PaymentForType.Order)
            {
                if (this.PaymentProcessor.OrderNumberExists(jobDispId, nPaymentForType))
                {
                    paymentResult = new PaymentError("PaymentAdd_JobAlreadyExists", jobDispId);
                }
            }
            else
            {
                decimal paymentTotal;
                PaymentType paymentType = payment.PaymentType;
                if (nPaymentForType == PaymentForType.PaymentType)
                {
                    paymentTotal = GetPaymentTypeTotals(paymentType);
                }
                else
                {
                    paymentTotal = this.PaymentProcessor.JobPaymentInfoList.GetDueForJob(jobDispId);
                }

                decimal paymentAmount = payment.Amount;
                if (paymentAmount > paymentTotal)
                {
                    paymentResult = new PaymentVerify("PaymentAdd_ExceedsAmountDue");
                }
                else if (paymentAmount <= 0)
                {
                    paymentResult = new PaymentError("PaymentAdd_InvalidAmount");
                }
            }
            return paymentResult;
        }

        /// <summary>
        /// This passes the call through to the job payment list; SeparateAmountAcrossOrders does
        /// not use this total.
        /// </summary>
        public decimal GetPaymentTypeTotals(PaymentType lPaymentTypeId)
        {
            return this.PaymentProcessor.JobPaymentInfoList.GetPaymentTypeTotals(lPaymentTypeId);
        }
        /// <summary>
        /// Only Check and Credit payments are checked, for duplicate check and memo numbers, and
        /// every other type returns null.
        /// </summary>
        private PaymentValidationResult CheckPaymentType(Payment payment, PaymentForType paymentForType)
        {            
            PaymentValidationResult paymentResult = null;
            if (payment.PaymentType == PaymentType.Check)
            {
                if (this.PaymentProcessor.CheckNumberExists(payment.CheckNumber, paymentForType))
                {
                    paymentResult = new PaymentError("PaymentAdd_CheckNumberExists");
                }
            }
            else if (payment.PaymentType == PaymentType.Credit)
            {
                if (this.PaymentProcessor.MemoNumberExists(payment.MemoNumber, paymentForType))
                {
                    paymentResult = new PaymentError("PaymentAdd_CreditMemoNumberExists");
                }
            }
            return paymentResult;
        }
    }
}
