/*
 * Decides whether scanning is offered on a stop. The configuration must define a scan key and
 * enable scanning. Reconcile stops then always scan. Any other stop needs at least one pending
 * job, and scans only if it is a pickup or a delivery type.
 */
using System.Linq;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Helpers
{
    public static class DeliveryUtil
    {
        public static bool ScanEnabled(Stop stop, IConfiguration Config)
        {
            // Scanning must be enabled in (my)config to scan..
            if ( Config.ScanKey.Undefined || !Config.ScanEnabled )
            {
                return false; 
            }

            if ( stop.IsReconcileStop)
            {
                return true;
            }

            // Check expected items list -- if none on the stop then no scanning
            if ( !stop.HasJobs ||
                  stop.Jobs.All(j => j.Status != RoutingStatus.PENDING) )
            {
                return false;
            }

            if ( StopTypesUtil.IsPickup(stop.StopType) )
            {
                return true;
            }

            if ( StopTypesUtil.IsDelivery(stop.StopType) )
            {
                return true;
            }

            return false;
        }

    };
}
