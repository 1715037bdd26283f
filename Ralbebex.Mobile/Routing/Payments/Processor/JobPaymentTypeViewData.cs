/*
 * Display row for one payment recorded against a job, with its amount already formatted as text.
 */
using Ralbebex.Mobile.Routing.Model.Enums.Payments;

namespace Ralbebex.Mobile.Routing.Payments.Processor
{
    public class JobPaymentTypeViewData
    {
        public PaymentType PaymentType { get; set; }

        public bool IsMultiOrder { get; set; }

        public string Detail { get; set; }

        public string Amount { get; set; }

        public string PaymentId { get; set; }
    }
}
