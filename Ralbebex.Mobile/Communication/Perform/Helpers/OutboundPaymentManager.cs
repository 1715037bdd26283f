using System;
using System.Collections.Generic;
using System.Text;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Perform.Sync;
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Model.Models.Payments;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Scanning;
using Unity;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    /// <summary>
    /// Class to manage when building an 01231 Outbound Payments message <b>*** Work in progress ***</b>
    /// (made more complicated by wanting to take advantage of existing web code).
    /// </summary>
    public class OutboundPaymentManager
    {
        /// <summary>
        /// Container (injected)
        /// </summary>
        [Dependency]
        public IUnityContainer Container { get; set; }

        /// <summary>
        /// Logger service (injected)
        /// </summary>
        [Dependency]
        public ILoggerService Logger { get; set; }

        /// <summary>
        /// Each store is fetched once in the constructor and shared by every job and stop this
        /// instance processes.
        /// </summary>
        protected RecordStore<PaymentRecord> PaymentStore;
        protected RecordStore<OrderServiceReceiptRecord> OrderSvcRcptStore;
        protected RecordStore<ItemServiceReceiptRecord> ItemSvcRcptStore;
        protected RecordStore<PaymentOrderAdjDetailRecord> OrderAdjDetailStore;
        protected RecordStore<PaymentItemAdjDetailRecord> ItemAdjDetailStore;

        /// <summary>
        /// Constructor
        /// </summary>
        public OutboundPaymentManager()
        {
            PaymentStore = MemTableStore.getRecordStore<PaymentRecord>();
            OrderSvcRcptStore = MemTableStore.getRecordStore<OrderServiceReceiptRecord>();
            ItemSvcRcptStore = MemTableStore.getRecordStore<ItemServiceReceiptRecord>();
            OrderAdjDetailStore = MemTableStore.getRecordStore<PaymentOrderAdjDetailRecord>();
            ItemAdjDetailStore = MemTableStore.getRecordStore<PaymentItemAdjDetailRecord>();
        }

        /// <summary>
        /// After a job has been completed, save payment and adjustment info.
        /// <b>Note:</b> This should not be called, currently (<b>work in progress</b>). It is significantly
        /// correct (in terms of business rules) to save payment information. It also makes use <i>way</i> less code
        /// to reuse the existing code written for V2020. I have not scoured all legacy code to see what it does
        /// but I am willing to believe that it does several things that would need to be carefully considered
        /// before being implemented here.
        /// </summary>
        /// <param name="job"></param>
        /// <param name="serviceLuid"></param>
        public void ProcessJob(MessageJobElement job, int serviceLuid)
        {
            if (job.JobInvoice != null)
            {
                // first, parse what the job id is so it can be saved
                int orderId = 0;
                // On a parse failure the error is logged and processing carries on with order ID
                // 0, so receipts are still saved under order 0.
                if (!int.TryParse(job.JobId, out orderId))
                {
                    Logger.Error("Unable to parse order ID for payments -- orderId: " + job.JobId);
                }

                ProcessJobServiceReceipt(job.JobInvoice.JobServiceReceipt, serviceLuid, orderId);

                // The count is checked before the list is touched, so a job with no product
                // receipts never reads the list.
                if (job.JobInvoice.ProductServiceReceiptCount > 0)
                {
                    foreach (ProductServiceReceipt psr in job.JobInvoice.ProductServiceReceipts.List)
                    {
                        ProcessProductServiceReceipt(psr, serviceLuid, orderId);
                    }
                }
            }
        }

        protected void ProcessProductServiceReceipt(ProductServiceReceipt psr, int serviceLuid, int orderId)
        {
            ItemServiceReceiptRecord iSvcRcpt = new ItemServiceReceiptRecord()
            {
                orderId = orderId,
                service_LUID = serviceLuid,
                itemName = psr.ProductName,
                itemAdjustedFl = psr.IsAdjusted.ToByte(),
                taxDue = psr.TaxDueXmlString,
                totalDue = psr.TotalDueXmlString,
                unitOfMeasureQtys = BuildUomString(psr),
                allowances = psr.AllowancesXmlString,
                charges = psr.ChargesXmlString,
            };

            // Add the item service receipt record
            ItemSvcRcptStore.UpsertRecord(iSvcRcpt, MobileTable.ACTION_INSERT);

            // Now add any item adjustments that are associated with this item service receipt
            if (psr.HasProductAdjustments == true)
            {
                foreach (ProductPaymentAdjustment prodAdj in psr.ProductAdjustments.List)
                {
                    PaymentItemAdjDetailRecord paidr = new PaymentItemAdjDetailRecord()
                    {
                        itemServiceReceipt_LUID = iSvcRcpt.luid,
                        paymentAdjustmentTypeId = (int)(prodAdj.AdjustmentType),
                        code = prodAdj.Code,
                        amount = prodAdj.AmountXmlString,
                        description = prodAdj.Description,
                        serviceId_LUID = serviceLuid,
                        productName = prodAdj.ProductName
                    };
                    ItemAdjDetailStore.UpsertRecord(paidr, MobileTable.ACTION_INSERT);
                }
            }
        }

        /// <summary>
        /// Flattens code and quantity pairs into one comma list, e.g. codes CS and EA with
        /// quantities 2 and 5 give "CS,2,EA,5"; no receipt quantities gives "".
        /// </summary>
        protected string BuildUomString(ProductServiceReceipt psr)
        {
            StringBuilder sb = new StringBuilder();

            if (psr.HasUnitOfMeasureQtys == true)
            {
                foreach (UnitOfMeasureQty uomQty in psr.UnitOfMeasureQtys.List)
                {
                    // The separator goes in before every pair but the first, so no leading or
                    // trailing comma appears.
                    if (sb.Length > 0) { sb.Append(","); }
                    sb.Append(uomQty.Code);
                    sb.Append(",");
                    sb.Append(uomQty.Qty);
                }
            }

            return sb.ToString();
        }

        protected void ProcessJobServiceReceipt(JobServiceReceipt jsr, int serviceLuid, int orderId)
        {
            if (jsr != null)
            {
                OrderServiceReceiptRecord orderSvcRcpt = new OrderServiceReceiptRecord()
                {
                    orderId = orderId,
                    service_LUID = serviceLuid,
                    taxDue = jsr.TaxDueXmlString,
                    totalDue = jsr.TotalDueXmlString,
                    orderAdjustedFl = jsr.IsAdjusted.ToByte(),
                    allowances = jsr.AllowancesXmlString,
                    charges = jsr.ChargesXmlString,
                    totalTaxableAmount = jsr.TotalTaxableAmountXmlString
                };

                // Add the order service receipt record
                OrderSvcRcptStore.UpsertRecord(orderSvcRcpt, MobileTable.ACTION_INSERT);

                // Now add any payment adjustments that are associated with this order service receipt
                if (jsr.HasPaymentAdjs == true)
                {
                    foreach (JobPaymentAdjustment adj in jsr.PaymentAdjs.List)
                    {
                        PaymentOrderAdjDetailRecord paodr = new PaymentOrderAdjDetailRecord()
                        {
                            orderServiceReceipt_LUID = orderSvcRcpt.luid,
                            paymentAdjustmentTypeId = (int)(adj.AdjustmentType),
                            code = adj.Code,
                            parentCode = adj.ParentCode,
                            amount = adj.AmountXmlString,

                            orderId = orderId,
                            serviceId_LUID = serviceLuid
                        };
                        OrderAdjDetailStore.UpsertRecord(paodr, MobileTable.ACTION_INSERT);
                    }
                }
            }
        }

        /// <summary>
        /// Process a stop invoice
        /// </summary>
        /// <param name="service"></param>
        /// <param name="si"></param>
        public void ProcessStop(ServiceRecord service, StopInvoice si)
        {
            if (si != null)
            {
                // The auth number is copied onto the service record here, but this method does not
                // save that record.
                service.creditAuthNumber = si.CreditAuthNumber;
                if (si.HasPayments)
                {
                    int count = 0;
                    foreach (Payment pmt in si.Payments.List)
                    {
                        // Payment numbers start at 1 and follow list order within the stop.
                        count++;
                        AddPayment(pmt, service, count);
                    }
                }
            }
        }

        /// <summary>
        /// Add a payment to the store.
        /// <b>Note:</b> This is a candidate for being refactored and moved to another class.
        /// </summary>
        /// <param name="payment"></param>
        /// <param name="service"></param>
        /// <param name="paymentNumber"></param>
        /// <param name="contactLuid"></param>
        public void AddPayment(Payment payment, ServiceRecord service, int paymentNumber, int? contactLuid = null)
        {
            PaymentRecord rec = new PaymentRecord()
            {
                serviceId_LUID = service?.luid ?? 0,
                paymentNumber = paymentNumber.ToString(),
                paymentDateTime = payment.PaymentDateTime,
                paymentTypeId = (int)payment.PaymentType,
                paymentLevelId = (int)payment.PaymentLevel,
                amount = (double)payment.Amount,
                checkNumber = payment.CheckNumber,
                memoNumber = payment.MemoNumber,
                authNumber = payment.AuthNumber,
                voidFl = payment.IsVoided.ToByte(),
                contactId = (service?.contactId ?? 0),
                contactId_LUID = (service?.contactId_LUID ?? contactLuid ?? 0),
                multiOrderFl = payment.IsMultiOrder.ToByte(),
                reconciledFl = payment.IsReconciled.ToByte()
            };

            // Ad hoc payments override the contact ID taken from the service with their own parsed
            // values.
            if (payment is AdHocPayment)
            {
                AdHocPayment adhoc = payment as AdHocPayment;
                rec.customerId = IntUtil.Parse(adhoc.CustomerId);
                rec.contactId = IntUtil.Parse(adhoc.ContactId);
                rec.userSignature = adhoc.UserSignature;
            }

            if (payment.HasSplits)
            {
                List<string> amountList = new List<string>();
                List<string> jobList = new List<string>();
                foreach(PaymentSplit split in payment.PaymentSplits.List)
                {
                    amountList.Add(split.Amount.ToCurrencyData());
                    jobList.Add(split.JobDispId);
                }
                // Amounts and job IDs are joined in the same order, so the nth amount belongs to
                // the nth job.
                rec.orderAmounts = String.Join(",", amountList);
                rec.orderNumbers = String.Join(",", jobList);
            }

            PaymentStore.UpsertRecord(rec, MobileTable.ACTION_INSERT);
        }

    }
}
