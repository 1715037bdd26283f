/*
 * Builds route stops only from the caller-supplied DispatchedStops list, under the route name
 * "DispatchedStops". The list must be set before CreateStops runs, because it is enumerated
 * directly. Entries whose type is not MLX are skipped. The rest become stops through the base
 * builder's CreateMlxStopFromScheduleEntry and are sorted by SortStops before return.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    public class DispatchedRouteResponseBuilder : RouteResponseBuilder
    {
        public List<ScheduleEntryRecord> DispatchedStops { get; set; }

        protected override string GetRouteName() { return "DispatchedStops"; }

        /// <summary>
        /// Don't use this flavor of route builder unless the stop has been dispatched!
        /// </summary>
        protected override List<Stop> CreateStops()
        {
            var stops = new List<Stop>();
            foreach (var stopRec in DispatchedStops)
            {
                if (stopRec.scheduleEntryTypeId == (int)ScheduleEntryTypeId.MLX)
                {
                    Stop stop = CreateMlxStopFromScheduleEntry(stopRec);
                    stops.Add(stop);
                }
            }

            SortStops(stops);
            return stops;
        }
    }
}
