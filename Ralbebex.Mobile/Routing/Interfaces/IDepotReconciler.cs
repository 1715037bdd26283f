/*
 * Internal contract for reconciling a single stop at the depot.
 */
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Interfaces
{
    internal interface IDepotReconciler
    {
         void ReconcileStop(Stop stop);
    }
}
