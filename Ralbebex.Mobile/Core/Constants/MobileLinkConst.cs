/*
 * Defines the codes of broadcast service actions, each code with a second alias name, along with a
 * size limit for log archives.
 */
namespace Ralbebex.Mobile.Core.Constants
{
    public enum BroadcastServiceActions
    {
        /// <summary>
        /// Unknown is 0, so a default or unset value reads as Unknown.
        /// </summary>
        Unknown = 0,
        CUSTOMER_STOP_FINALIZED = 1,
        /// <summary>
        /// Each alias shares its number with the upper-case name above it, so the two compare
        /// equal.
        /// </summary>
        StopCompleted = CUSTOMER_STOP_FINALIZED,
        CUSTOMER_STOP_FINALIZED_WITH_ROUTE = 2,
        BroadcastStopIntentAction = CUSTOMER_STOP_FINALIZED_WITH_ROUTE,
        CUSTOMER_STOP_ARRIVE = 3,
        StopArrived = CUSTOMER_STOP_ARRIVE,
        CUSTOMER_PAYMENT_COMPLETED = 4,
        PaymentCustomerCompletedIntentAction = CUSTOMER_PAYMENT_COMPLETED,
        DEPOT_ARRIVE = 5,
        DepotArrived = DEPOT_ARRIVE,
        DEPOT_FINALIZED = 6,
        DepotCompleted = DEPOT_FINALIZED,
    }

    public static class MobileLinkConst
    {
        /// <summary>
        /// 15728640 bytes is 15 × 1024 × 1024, that is 15 MiB.
        /// </summary>
        public const int MaxLogArchiveSizeBytes = 15728640;
    }
}
