/*
 * Item list filter; values are explicit and non-sequential, so int casts rely on them.
 */
namespace Ralbebex.Mobile.Ui.Enums
{
    public enum ItemMenuFilter
    {
        ALL_STATUSES = 0,
        PENDING = 1,
        EXCEPTION = 11,
        COMPLETE = 4
    }
}
