/*
 * Keeps an in-memory list of ad hoc payments that is backed by the routing database. The list is
 * read from the database on first use, or whenever the update flag has been set, and each payment
 * is filled in with its splits and customer. Additions go to both the list and the database.
 * Lookups by id, job, check or memo all search the Payments list. Loading and adding take the same
 * lock.
 */
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models.Payments;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace Ralbebex.Mobile.Routing.Services
{
    public class AdHocPaymentService : IAdHocPaymentService
    {
        /// <summary>
        /// Null until the first load. After that it holds the cached payments that every lookup
        /// searches.
        /// </summary>
        private List<AdHocPayment> _payments;
        private readonly object _paymentsLock = new object();
        /// <summary>
        /// Set by UpdatePayments. While it is true, each read of Payments reloads from the
        /// database.
        /// </summary>
        private bool _update;

        [Dependency]
        public IRoutingDatabaseService DbService { get; set; }

        /// <summary>
        /// Replaces the whole cached list with a fresh query, then attaches child rows that are
        /// stored under the payment's Id as owner id.
        /// </summary>
        private void LoadPaymentsFromDb()
        {
            lock (_paymentsLock)
            {
                _payments = DbService.Query<AdHocPayment>("SELECT * FROM AdHocPayment");

                // Payments with a null or empty Id are kept in the list, but no splits or customer
                // are looked up for them.
                _payments.Where(p => !string.IsNullOrEmpty(p.Id)).ForEach(p =>
                {
                    var paymentSplits = DbService.SelectListByOwnerId<PaymentSplit>(p.Id);

                    // PaymentSplits is assigned only when rows exist, so a payment with no stored
                    // splits keeps whatever value it was created with.
                    if (paymentSplits.Any())
                    {
                        p.PaymentSplits = new PaymentSplits(paymentSplits);
                    }

                    p.Customer = DbService.SelectObjByOwnerId<Model.Models.Customer>(p.Id);
                });
            }
        }

        /// <summary>
        /// Payments are loaded from the database first if they have not been read yet, because
        /// _payments stays null until the first load.
        /// </summary>
        public void AddAdHocPayment(AdHocPayment payment)
        {
            // Monitor locks are re-entrant, so LoadPaymentsFromDb can take this same lock again
            // from inside it.
            lock (_paymentsLock)
            {
                if (_payments == null) LoadPaymentsFromDb();
                _payments.Add(payment);
                DbService.InsertOrReplace(payment);

                if (payment.HasSplits)
                {
                    // Splits and customer are stamped with the payment's Id before saving, which
                    // lets LoadPaymentsFromDb find them again by owner id.
                    payment.PaymentSplits.List.ForEach(ps => ps.OwnerId = payment.Id);
                    DbService.InsertOrReplaceAll(payment.PaymentSplits.List);
                }

                if (payment.Customer != null)
                {
                    payment.Customer.OwnerId = payment.Id;
                    DbService.InsertOrReplace(payment.Customer);
                }
            }
        }

        public IReadOnlyList<AdHocPayment> Payments
        {
            get { 
                if (_payments == null || _update)
                {
                    LoadPaymentsFromDb();
                }
                return _payments;
            }
        }

        public AdHocPayment GetPayment(string paymentId)
        {
            return Payments.FirstOrDefault(p => p.Id.Equals(paymentId));
        }



        public AdHocPayment GetPaymentForJob(string jobDispId)
        {
           // Both sides are lower-cased, so "JOB1" matches "job1". Payments without splits are
           // skipped.
           return Payments.FirstOrDefault(p => p.HasSplits && p.PaymentSplits.List.Any(ps => ps.JobDispId.ToLower().Equals(jobDispId.ToLower())));
        }

        public void UpdatePayments()
        {
            _update = true;
        }

        public AdHocPayment GetPaymentForCheck(string checkNumber)
        {
            if (string.IsNullOrEmpty(checkNumber)) return null;

            // Calling Equals on the argument means a payment whose CheckNumber is null simply does
            // not match.
            return Payments.FirstOrDefault(p => checkNumber.Equals(p.CheckNumber));
        }

        public AdHocPayment GetPaymentForMemo(string memoNumber)
        {
            if (string.IsNullOrEmpty(memoNumber)) return null;

            return Payments.FirstOrDefault(p => memoNumber.Equals(p.MemoNumber));
        }
    }
}
