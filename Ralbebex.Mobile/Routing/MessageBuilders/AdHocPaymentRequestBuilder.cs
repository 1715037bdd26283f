using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Model.Models.Payments;

namespace Ralbebex.Mobile.Routing.MessageBuilders
{
    /// <summary>
    /// Builds the message that reports a payment taken outside a stop.
    /// </summary>
    public class AdHocPaymentRequestBuilder
    {
        public AdHocPaymentRequest CreateAdHocPaymentRequest(AdHocPayment payment)
        {
            return new AdHocPaymentRequest { Payment = payment };
        }
    }
}
