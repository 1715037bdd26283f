/*
 * Holds the result of a payment check: a localization resource id, an optional argument, and
 * IsError. PaymentError sets IsError to true and PaymentVerify sets it to false, so callers can
 * tell a failure from a non-error notice.
 */
using GARVEVEX.Foundation.Core.Interfaces;

namespace Ralbebex.Mobile.Routing.Payments.Processor
{
    public class PaymentValidationResult
    {
        public bool IsError { get; set; }
        public string MessageRscId { get; set; }
        public string MessageArg { get; set; }
        public PaymentValidationResult(bool isError, string rscId, string arg = null)
        {
            IsError = isError;
            MessageRscId = rscId;
            MessageArg = arg;
        }
        /// <summary>
        /// A null or empty argument gives the plain string for the resource id; otherwise the
        /// resource is formatted with the argument.
        /// </summary>
        public string GetMessage(ILocalizationService localization)
        {
            if (string.IsNullOrEmpty(MessageArg))
                return localization.GetString(MessageRscId, false);
            return localization.Format(MessageRscId, MessageArg);
        }
    }

    public class PaymentError : PaymentValidationResult
    {
        public PaymentError(string rscId, string arg = null) : base(true, rscId, arg)
        {
        }
    }

    public class PaymentVerify : PaymentValidationResult
    {
        public PaymentVerify(string rscId, string arg = null) : base(false, rscId, arg)
        {
        }
    }
}
