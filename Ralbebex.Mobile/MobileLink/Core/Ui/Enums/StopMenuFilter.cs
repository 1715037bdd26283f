namespace MobileLink.Core.Ui.Enums
{
    /// <summary>
    /// Implicit values follow declaration order, so add new members at the end.
    /// </summary>
    public enum StopMenuFilter
    {
        IncompleteStops, AllStops, PendingStops, CompletedStops, UnloadCart, PausedStops,
        // The merchandiser's list: customer stops only.
        Customer
    }
}
