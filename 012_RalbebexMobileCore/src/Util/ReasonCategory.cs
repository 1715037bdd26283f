namespace Ralbebex.Mobile.Core.Util
{
    /// <summary>
    /// Values are fixed codes with gaps, so keep them when adding new ones and never renumber.
    /// </summary>
    public enum ReasonCategory
    {
        SignatureOverride = 1,
        PartialPayment = 2, 
        VoidService = 4, 
        Web = 6,
        Transfer = 11,
        AddOrder = 12,
        OffClock = 14,
        Unknown = 15,
        DispatchedOrderReject = 16,
        DepartureReconcile = 18,
        ArrivalReconcile = 19,
        ArrivalReconcileAdd = 20,
        PartialCredit = 21,
        AdjustItem = 22,
        CloseItem = 23,
        AddItem = 24,
        CloseOrder = 25,
        ArriveEarly = 27
    }
}
