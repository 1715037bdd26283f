/*
 * Records which payment types are permitted and whether each one needs authorization. BuildMap
 * makes a per-job map from AuthorizedPayments data. When that data is null or empty, it falls back
 * to the shared DefaultMap, which SetDefaultMap fills from configuration flags. SetDefaultMap must
 * therefore run before any job lacks data, or callers get null. A type counts as allowed if it is
 * a key, and IsAuthRequired reads the flag stored for that key.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Model.Enums.Payments;
using Ralbebex.Mobile.Routing.Model.Models.Payments;

namespace Ralbebex.Mobile.Routing.Payments.Processor
{
    public class AuthorizedPaymentsMap
    {
        #region Public Accessors

        /// <summary>
        /// Shared fallback handed out by BuildMap. It stays null until SetDefaultMap runs.
        /// </summary>
        public static AuthorizedPaymentsMap DefaultMap { get; set; }

        #endregion

        #region Fields

        /// <summary>
        /// Keys are the allowed payment types; each value says whether that type needs
        /// authorization.
        /// </summary>
        private readonly Dictionary<PaymentType, bool> map = new Dictionary<PaymentType, bool>();

        #endregion

        #region Public Methods

        public static AuthorizedPaymentsMap BuildMap(AuthorizedPayments authPayments)
        {
            // Returns the shared DefaultMap instance itself, not a copy, so every job without
            // authorized-payment data uses the same object.
            if (authPayments == null || !authPayments.HasData)
            {
                return DefaultMap;
            }

            return new AuthorizedPaymentsMap(authPayments);
        }

        #endregion

        #region Constructors

        private AuthorizedPaymentsMap()
        {
        }

        private AuthorizedPaymentsMap(AuthorizedPayments authorizedPayments)
        {
            if (authorizedPayments != null && authorizedPayments.HasData)
            {
                foreach (AuthorizedPayment payment in authorizedPayments.List)
                {
                    // Assigning through the indexer means a repeated payment type keeps the last
                    // entry's flag instead of throwing.
                    map[payment.PaymentType] = payment.AuthRequired;
                }
            }
        }

        #endregion

        #region Public Methods

        public List<PaymentType> GetPaymentTypeIds(bool includeCredit)
        {
            List<PaymentType> ids = new List<PaymentType>(map.Keys);
            if (!includeCredit)
            {
                // Keys are unique, so this removes Credit completely; if Credit is absent the list
                // is unchanged.
                ids.Remove(PaymentType.Credit);
            }
            return ids;
        }

        public bool IsAllowed(Model.Enums.Payments.PaymentType paymentTypeId)
        {
            // Presence alone means allowed, whatever the stored authorization flag is.
            return map.ContainsKey(paymentTypeId);
        }

        public bool IsAuthRequired(Model.Enums.Payments.PaymentType paymentTypeId)
        {
            // An unknown type reports false, the same answer as an allowed type whose flag is
            // false.
            if (!map.TryGetValue(paymentTypeId, out bool authRequired))
            {
                return false;
            }

            return authRequired;
        }

        #endregion

        #region Private Methods

        public static void SetDefaultMap(IConfiguration config)
        {
            // Replaces the previous default; maps already returned by BuildMap keep pointing at
            // the old instance.
            DefaultMap = new AuthorizedPaymentsMap();
            AddDefault(config.PaymentCashAllowed, PaymentType.Cash);
            AddDefault(config.PaymentCheckAllowed, PaymentType.Check);
            AddDefault(config.PaymentCreditAllowed, PaymentType.Credit);
            AddDefault(config.PaymentCreditMemoAllowed, PaymentType.CreditMemo);
        }

        private static void AddDefault(bool allowed, PaymentType paymentTypeId)
        {
            if (allowed)
            {
                // Default entries never require authorization. Add would throw on a repeated key,
                // but each call here targets a fresh map with a different type.
                DefaultMap.map.Add(paymentTypeId, false);
            }
        }

        #endregion
    }
}
