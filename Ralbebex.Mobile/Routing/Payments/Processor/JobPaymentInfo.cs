/*
 * Holds one job's order total, the amount still due and its authorized-payment data. The
 * permission map is built lazily from that data on first access. The copy constructor shares the
 * same Job and AuthorizedPayments references and starts with no built map.
 */
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Models.Payments;

namespace Ralbebex.Mobile.Routing.Payments.Processor
{
    public class JobPaymentInfo
    {
        #region Properties

        public JobPaymentInfo(Job job, decimal cTotal, decimal cDue, AuthorizedPayments cAuthorizedPayments)
        {
            Job = job;
            Total = cTotal;
            Due = cDue;
            AuthorizedPayments = cAuthorizedPayments;
        }

        public JobPaymentInfo(JobPaymentInfo rhs)
        {
            Job = rhs.Job;
            Total = rhs.Total;
            Due = rhs.Due;
            AuthorizedPayments = rhs.AuthorizedPayments;
        }
        public Job Job { get; set; }

        public decimal Total { get; set; }

        public decimal Due { get; set; }

        public AuthorizedPayments AuthorizedPayments { get; set; }

        /// <summary>
        /// Cached after the first non-null build, so changing AuthorizedPayments afterwards does
        /// not rebuild it. If BuildMap returns null, the build is retried on every access.
        /// </summary>
        private AuthorizedPaymentsMap _authorizedPaymentsMap;

        public AuthorizedPaymentsMap AuthorizedPaymentsMap
        {
            get
            {
                return _authorizedPaymentsMap ?? (_authorizedPaymentsMap =
                    AuthorizedPaymentsMap.BuildMap(AuthorizedPayments));
            }
        }

        #endregion
    }
}
