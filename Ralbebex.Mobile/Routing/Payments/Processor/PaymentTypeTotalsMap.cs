/*
 * Accumulates amounts due per payment type. Add adds the given JobPaymentInfo's Due to every
 * payment type id that its authorized payments map returns, so a job authorized for two types is
 * counted under both. GetTotal returns 0 for a type never added.
 */
namespace Ralbebex.Mobile.Routing.Payments.Processor
{
    using System.Collections.Generic;
    using Ralbebex.Mobile.Routing.Model.Enums.Payments;

    public class PaymentTypeTotalsMap
    {
        private Dictionary<PaymentType, decimal> map = new Dictionary<PaymentType, decimal>();

        public void Clear()
        {
            this.map.Clear();
        }

        public void Add(JobPaymentInfo jpo)
        {
            foreach (PaymentType ptId in jpo.AuthorizedPaymentsMap.GetPaymentTypeIds(false))
            {
                this.map[ptId] = this.GetTotal(ptId) + jpo.Due;
            }
        }

        public decimal GetTotal(PaymentType paymentTypeId)
        {
            decimal total;
            if (!this.map.TryGetValue(paymentTypeId, out total))
            {
                return decimal.Zero;
            }

            return total;
        }
    }
}
