/*
 * Job list filter choices, numbered 0 to 5 in declared order, with PENDING as the default.
 */
namespace Ralbebex.Mobile.Ui.Enums
{
    public enum JobMenuFilter
    {
        PENDING, COMPLETE, MISSED, BEGIN, PENDINGANDBEGIN, ALL
    }
}
