/*
 * Decides whether a stop may be completed: break stops always may. In 2020 mode, only start or
 * final depots whose reconciliation is not required may. Otherwise, store-operation stops, depots,
 * or any stop when in merchandiser mode may once their dependency pickups are completed, and no
 * other stop may.
 */
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Helpers
{
    public class RouteConfigUtil
    {
        public static bool AllowCompleteStop(Stop stop, IConfiguration config)
        {
            bool ret = stop.IsBreak;
            if (!ret)
            {
                if (config.Is2020Mode)
                {
                    ret = (stop.IsStartDepot && !config.StartDepotReconciliationRequired) ||
                               (stop.IsFinalDepot && !config.FinalDepotReconciliationRequired);
                }
                else if (stop.CompleteOperation == Core.Enums.CompleteOperation.Store || stop.IsDepot || config.IsMerchandiser)
                {
                    ret = stop.AllDependencyPickupsCompleted;
                }
            }

            return ret;
        }
    }
}
