/*
 * Decides whether a stop's status may change. Arrive and complete stops need no stop in service on
 * the route and all their dependency pickups completed. Incomplete, started service, Drep and
 * reopened stops can always change, and any other status cannot.
 */
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using System.Linq;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public static class MerchandiserUtil
    {
        public static bool CanChangeStopStatus(Stop stop)
        {
            switch (stop.Status)
            {
                case RoutingStatus.ARRIVE:
                case RoutingStatus.COMPLETE:
                    if (stop.ParentTrip.ParentRoute.StopsInService.Any())
                        return false;
                    return stop.AllDependencyPickupsCompleted;
                case RoutingStatus.Incomplete:
                case RoutingStatus.StartedService:
                case RoutingStatus.Drep:
                case RoutingStatus.REOPENED:
                    return true;
                default: return false;
            }
        }

    }
}
