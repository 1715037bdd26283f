/*
 * Holds the payment total, due and collected amounts as strings, together with a list of per-job
 * payment view rows.
 */
namespace Ralbebex.Mobile.Routing.Payments.Processor
{
    using System.Collections.Generic;

    public class StopPaymentViewData
    {
        public string PaymentTotal { get; set; }
        public string PaymentDue { get; set; }
        public string PaymentCollected { get; set; }
        public List<JobPaymentViewData> JobPaymentViewDataList { get; set; }
    }
}
