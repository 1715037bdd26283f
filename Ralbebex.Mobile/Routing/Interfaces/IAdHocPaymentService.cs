/*
 * Contract for ad hoc payments: a read-only list, adding and updating, and lookups by payment id,
 * job disp id, check number or memo number.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Routing.Model.Models.Payments;

namespace Ralbebex.Mobile.Routing.Interfaces
{
    public interface IAdHocPaymentService
    {
        IReadOnlyList<AdHocPayment> Payments { get; }
        void AddAdHocPayment(AdHocPayment payment);
        AdHocPayment GetPayment(string paymentId);
        AdHocPayment GetPaymentForJob(string jobDispId);
        AdHocPayment GetPaymentForCheck(string checkNumber);
        AdHocPayment GetPaymentForMemo(string memoNumber);
        void UpdatePayments();
    }
}
