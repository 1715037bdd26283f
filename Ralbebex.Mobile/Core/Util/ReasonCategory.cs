/*
 * Numbers reason categories with gaps, leaving out 3, 5, 7 to 10, 13, 17 and 26. Casting one of
 * those numbers gives an undefined value. Aliases share numbers: Break equals OffClock (14),
 * Reconcile equals DepartureReconcile (18), ItemArrival equals ArrivalReconcileAdd (20), and
 * Adjust, Close, ItemAdd and JobClose likewise repeat their neighbours.
 */
namespace Ralbebex.Mobile.Core.Util
{
    public enum ReasonCategory
    {
        SignatureOverride = 1,
        PartialPayment = 2, 
        VoidService = 4, 
        Web = 6,
        Transfer = 11,
        AddOrder = 12,
        OffClock = 14,
        Break = OffClock,
        Unknown = 15,
        DispatchedOrderReject = 16,
        DepartureReconcile = 18,
        Reconcile = DepartureReconcile,
        ArrivalReconcile = 19,
        ArrivalReconcileAdd = 20,
        ItemArrival = ArrivalReconcileAdd,
        PartialCredit = 21,
        AdjustItem = 22,
        Adjust = AdjustItem,
        CloseItem = 23,
        Close = CloseItem,
        AddItem = 24,
        ItemAdd = AddItem,
        CloseOrder = 25,
        JobClose = CloseOrder,
        ArriveEarly = 27,
        // Values that only callers name.
        LateCancellationStop = 28,
    }
}
