/*
 * Display row for one job in the stop payment summary, with totals held as formatted currency
 * strings.
 */
using System.Collections.Generic;
using Unity;

namespace Ralbebex.Mobile.Routing.Payments.Processor
{
    public class JobPaymentViewData
    {
        private List<JobPaymentTypeViewData> _paymentTypeViewDataList;
        public string JobDbId { get; set; }

        public string JobDisplayName { get; set; }

        public string PaymentTotal { get; set; }

        public string PaymentDue { get; set; }

        public int ProductPriceMismatchCount { get; set; }

        public List<JobPaymentTypeViewData> PaymentTypeDisplayDataList
        {
            // Never returns null: after a null is assigned, the next read replaces it with a new
            // empty list.
            get { return _paymentTypeViewDataList ?? (_paymentTypeViewDataList = new List<JobPaymentTypeViewData>()); }
            set { _paymentTypeViewDataList = value; }
        }
    }
}
