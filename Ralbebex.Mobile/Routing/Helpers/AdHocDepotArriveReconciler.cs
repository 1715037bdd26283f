/*
 * Depot arrive reconciler that admits a job item only when its actual piece count is above zero or
 * it was added.
 */
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Helpers
{
    public class AdHocDepotArriveReconciler : ArriveReconciler
    {
        protected override bool OkToReconcile(Item reconcileItem)
        {
            return reconcileItem.ActualPcs > 0 || reconcileItem.IsAdded;
        }
    }
}
