/*
 * Maps each purpose id to a payment credit type by joining the configured purposes to their
 * purpose categories and casting each category's integer credit type to PaymentCreditType. The map
 * is static and shared, and only BuildCreditTypeMap assigns it, so that method must run before any
 * GetCreditType call. A rebuild replaces the whole map.
 */
namespace Ralbebex.Mobile.Routing.Payments.Processor
{
    using System.Collections.Generic;
    using Core.Interfaces;
    using Model.Enums.Payments;
    using Model.Models;

    public class PurposeCreditTypeMap
    {
        private static Dictionary<string, PaymentCreditType> map;

        public static PaymentCreditType GetCreditType(Item item)
        {
            PaymentCreditType creditType;
            if (!map.TryGetValue(item.PurposeId, out creditType))
            {
                return PaymentCreditType.NoCredit;
            }
            return creditType;
        }

        public static void BuildCreditTypeMap(IConfiguration config)
        {
            map = new Dictionary<string, PaymentCreditType>();

            var purposeCreditMap = new Dictionary<string, int>();
            var purposeCategoryCreditTypes = config.PurposeCategories.PurposeCategory;
            foreach (var pCategory in purposeCategoryCreditTypes)
            {
                purposeCreditMap[pCategory.PurposeCategoryId] = pCategory.CreditType;
            }

            var purposes = config.Purposes.Purpose;
            foreach (var purpose in purposes)
            {
                int creditType;
                // A purpose whose category is not configured gets no entry, so GetCreditType
                // reports it as NoCredit, and CalculatePayment then skips it.
                if (purposeCreditMap.TryGetValue(purpose.PurposeCategoryId, out creditType))
                {
                    map[purpose.PurposeId] = (PaymentCreditType)creditType;
                }
            }
        }
    }
}
