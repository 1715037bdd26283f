/*
 * Single entry point for posting a DelayedItemOp to a processor, with no result returned.
 */
namespace Ralbebex.Mobile.Ui.Interfaces
{
    public interface IDelayedItemOpProcessor
    {
        void PostDelayedItemOp(DelayedItemOp delayedItemOp);
    }
}
