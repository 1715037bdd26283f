/*
 * Location of a partial item: OnUnservicePallet, OnServicedPallet or Loose, numbered from 0.
 */
namespace Ralbebex.Mobile.Ui.Enums
{
    public enum PartialItemState
    {
        OnUnservicePallet,
        OnServicedPallet,
        Loose
    }
}
