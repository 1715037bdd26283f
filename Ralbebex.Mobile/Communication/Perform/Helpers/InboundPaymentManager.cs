/*
 * Builds the expected-payment models for jobs and items from raw order and order-item records. The
 * constructor reads every PaymentAdjustmentRecord from the in-memory store once and groups them
 * into an order-level map keyed by orderId and an item-level map keyed by orderItemId.
 * AddJobPaymentData and AddItemPaymentData then convert record fields into JobExpectedPayment or
 * ItemExpectedPayment and attach the adjustments found for that id. Adjustments are taken from the
 * maps, not the store, so records added to the store after construction are not seen unless
 * BuildMaps runs again.
 */
namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    using GARVEVEX.Foundation.Core.Interfaces;
    using Unity;
    using System;
    using System.Collections.Generic;

    using GARVEVEX.Foundation.Core.Utils;
    using Ralbebex.Mobile.Communication.Perform.Sync;
    using Ralbebex.Mobile.Communication.Perform.Records;
    using Ralbebex.Mobile.Routing.Model.Models;
    using Ralbebex.Mobile.Routing.Model.Models.Payments;
    using Ralbebex.Mobile.Routing.Model.Enums.Payments;

    public class InboundPaymentManager
    {
        [Dependency]
        public IUnityContainer Container { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }


        /// <summary>
        /// Read only by BuildMaps; the lookups at payment-building time go through the two maps
        /// below.
        /// </summary>
        protected RecordStore<PaymentAdjustmentRecord> PaymentAdjStore;
        /// <summary>
        /// Keyed by orderId. A record whose orderId is nonzero lands here even if its orderItemId
        /// is also set.
        /// </summary>
        protected PaymentAdjMap OrderPaymentAdjMap;
        /// <summary>
        /// Keyed by orderItemId, holding only records whose orderId is zero.
        /// </summary>
        protected PaymentAdjMap ItemPaymentAdjMap;

        public InboundPaymentManager()
        {
            this.PaymentAdjStore = MemTableStore.getRecordStore<PaymentAdjustmentRecord>();
            // Logger is a property-injected dependency, so an invalid record met here is logged
            // only if injection has already happened; otherwise it is dropped silently.
            this.BuildMaps();
        }


        /// <summary>
        /// Overwrites any ExpectedPayment already on the item; PaymentAdjustments stays null when
        /// the map has no entry for oi.orderItemId.
        /// </summary>
        public void AddItemPaymentData(OrderItemRecord oi, Item item)
        {       
            item.ExpectedPayment = new ItemExpectedPayment()
            {
                Amount = Currency.ToDecimal(oi.expectedPayment),
                Code = oi.expectedPaymentCode,
                ProductName = oi.itemName,
                UnitOfMeasure = oi.unitOfMeasure,
                Package = this.CreatePackage(oi),
                Taxes = Taxes.Parse(oi.taxRate, oi.taxCode),
                PaymentAdjustments = this.GetPaymentAdjustments(oi)
             };
        }


        /// <summary>
        /// Yields null unless packageQuantity parses as an int: "12" gives Qty 12, while "", null
        /// or "1.5" give no package.
        /// </summary>
        protected ItemPackage CreatePackage(OrderItemRecord oi)
        {
            if (!String.IsNullOrEmpty(oi.packageQuantity))
            {
                int pqty = 0;
                if (Int32.TryParse(oi.packageQuantity, out pqty))
                {
                    return new ItemPackage()
                    {
                        Qty = pqty,
                        Description = oi.packageItemDescription
                    };
                }
            }
            return null;
        }

        /// <summary>
        /// Overwrites the job's ExpectedPayment; order-level adjustments come from
        /// OrderPaymentAdjMap by orderId and are null when none exist.
        /// </summary>
        public void AddJobPaymentData(OrderRecord order, Job job)
        {
            job.ExpectedPayment = new JobExpectedPayment()
            {
                Amount = Currency.ToDecimal(order.expectedPayment),
                PaymentRequired = ByteUtil.ToBool(order.paymentProcessingRequiredFl),
                AuthorizedPayments = AuthorizedPayments.Parse(order.authorizedPayments),
                PaymentAdjustments = this.GetPaymentAdjustments(order),
            };
        }

        /// <summary>
        /// Returns null rather than an empty collection when the item has no adjustments. Item
        /// adjustments carry AdjustAfterTax but no method, amount code, unit of measure or taxes.
        /// </summary>
        protected ExpectedPaymentAdjustments GetPaymentAdjustments(OrderItemRecord oi)
        {
            var adjs = this.ItemPaymentAdjMap.GetList(oi.orderItemId);
            if (adjs != null)
            {
                var payadjs = new ExpectedPaymentAdjustments();
                foreach (var pa in adjs)
                {
                    payadjs.Add(new ExpectedPaymentAdjustment()
                    {
                        AdjId = pa.paymentAdjustmentId.ToString(),
                        AdjType = (PaymentAdjustmentType)pa.paymentAdjustmentTypeId,
                        Description = pa.description,
                        Amount = Currency.ToDecimal(pa.amount),
                        AdjustmentCode = pa.adjustmentCode,
                        AdjustAfterTax = ByteUtil.ToBool(pa.adjustAfterTaxFl),
                    });
                }
                return payadjs;
            }
            return null;
        }

        /// <summary>
        /// Order-level counterpart of the item overload: it fills method, amount code, unit of
        /// measure and taxes, but not AdjustAfterTax.
        /// </summary>
        protected ExpectedPaymentAdjustments GetPaymentAdjustments(OrderRecord order)
        {
            var adjs = this.OrderPaymentAdjMap.GetList(order.orderId);
            if (adjs != null)
            {
                var payadjs = new ExpectedPaymentAdjustments();
                foreach (var pa in adjs)
                {
                    payadjs.Add(new ExpectedPaymentAdjustment()
                    {
                        AdjId = pa.paymentAdjustmentId.ToString(),
                        AdjType = (PaymentAdjustmentType)pa.paymentAdjustmentTypeId,
                        AdjMethod = (PaymentAdjustmentMethod)pa.methodId,
                        Description = pa.description,
                        Amount = Currency.ToDecimal(pa.amount),
                        AmountCode = pa.amountCode,
                        AdjustmentCode = pa.adjustmentCode,
                        UnitOfMeasure = pa.unitOfMeasure,
                        Taxes = Taxes.Parse(pa.taxRate, pa.taxCode),
                    });
                }
                return payadjs;
            }
            return null;
        }

        protected void BuildMaps()
        {
            this.OrderPaymentAdjMap = new PaymentAdjMap();
            this.ItemPaymentAdjMap = new PaymentAdjMap();
            foreach (PaymentAdjustmentRecord pa in PaymentAdjStore)
            {
                // An orderId of zero means the record is not order-level, so orderItemId is tried
                // next; a record with both ids zero fits neither map.
                if (pa.orderId != 0)
                {
                    this.OrderPaymentAdjMap.AddRecord(pa.orderId, pa);
                }
                else if (pa.orderItemId != 0)
                {
                    this.ItemPaymentAdjMap.AddRecord(pa.orderItemId, pa);
                }
                else
                {
                    this.Logger?.Error("Invalid PaymentAdjustmentRecord: " + pa.paymentAdjustmentId.ToString());
                }
            }
        }
    }


    /// <summary>
    /// Groups records by id, keeping them in the order they were added for that id.
    /// </summary>
    public class PaymentAdjMap : Dictionary<int, List<PaymentAdjustmentRecord>>
    {
        /// <summary>
        /// Creates the list on first use of an id, so a second record for id 7 is appended to the
        /// list made for the first.
        /// </summary>
        public void AddRecord(int id, PaymentAdjustmentRecord pa)
        {
            List<PaymentAdjustmentRecord> paList = null;
            if (this.ContainsKey(id))
            {
                paList = this[id];
            }
            else
            {
                paList = new List<PaymentAdjustmentRecord>();
                this.Add(id, paList);
            }
            paList.Add(pa);
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so changes a caller makes to it also change
        /// the map.
        /// </summary>
        public List<PaymentAdjustmentRecord> GetList(int id)
        {
            if (!this.ContainsKey(id))
            {
                return null;
            }
            return this[id];
        }
    }
}
