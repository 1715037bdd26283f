/*
 * Operations on an item; members number 0 to 3 in declared order.
 */
namespace Ralbebex.Mobile.Ui.Enums
{
    public enum ItemOperation
    {
        Adjust,
        Restore,
        Select,
        Service,
    }
}
