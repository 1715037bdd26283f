/*
 * Builds a popup list of stop filters for a route, each option labelled with how many stops it
 * matches, and passes the chosen filter to a callback supplied by the caller. The constructor
 * tallies the counts first and then adds the options, and that order matters because each label
 * reads its number from the count map. The option matching the current filter is shown as
 * selected.
 */
using System.Linq;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using MobileLink.Core.Ui.Enums;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class StopMenuFilterDialog : PopupListDialog
    {
        private StopMenuFilter CurrentStopFilter { get; set; }
        private System.Action<StopMenuFilter> ApplyStopFilter { get; set; }
        private CountMap<StopMenuFilter> FilterCountMap { get; set; }

        public StopMenuFilterDialog(StopMenuFilter currentStopFilter, IRoute route, System.Action<StopMenuFilter> applyStopFilter)
        {
            CurrentStopFilter = currentStopFilter;
            ApplyStopFilter = applyStopFilter;
            
            Title = "RouteDetail_FilterStops";

            BuildFilterCountMap(route);

            // Add the options
            AddStatusOptions(route);
        }

        protected void AddStatusOptions(IRoute route)
        {
            var filters = EnumUtil.ToEnumerable<StopMenuFilter>().ToList();
            // Filters with no qualifying stop on the trip are dropped, so their options never
            // appear.
            if (!route.ServicedTrip.Stops.Any(s => s.IsUnloadCartMember)) filters.Remove(StopMenuFilter.UnloadCart);
            if (!route.ServicedTrip.Stops.Any(s => s.Status == RoutingStatus.PAUSED)) filters.Remove(StopMenuFilter.PausedStops);

            foreach (var opt in filters)
            {
                // AllStops is skipped here and inserted afterwards at index 0 so it sits ahead of
                // the other options, which use the default index of -1.
                if (opt == StopMenuFilter.AllStops) continue;
                AddStatusOption(opt);
            }
            AddStatusOption(StopMenuFilter.AllStops, 0);
        }

        protected void AddStatusOption(StopMenuFilter opt, int index = -1)
        {
            var text = Localization.GetEnumString(opt);
            var count = FilterCountMap.GetCount(opt);

            var display = Localization.Format("ItemFilter_OptionFormat", text, count.ToString());

            InsertRawOption(index, display, () =>
            {
                ApplyStopFilter(opt);
            }, CurrentStopFilter == opt);
        }

        protected void BuildFilterCountMap(IRoute route)
        {
            FilterCountMap = new CountMap<StopMenuFilter>();

            // get the number of stops ahead
            var configuration = Resolver.Resolve<IConfiguration>();
            // A configured value of zero means no limit, and int.MaxValue makes every later
            // less-or-equal check against the limit pass.
            var numberOfStopsAhead = configuration.NumberOfStopsAhead == 0 ? int.MaxValue : configuration.NumberOfStopsAhead;

            var stops = route.ServicedTrip.Stops;

            int incompletedStopsCount = 0;
            int pausedStopsCount = 0;
            foreach (var stop in stops)
            {
                // Finished stops count toward All and Completed whatever the stops-ahead limit is.
                if (stop.HasFinalStatus)
                {
                    FilterCountMap.Increment(StopMenuFilter.AllStops);
                    FilterCountMap.Increment(StopMenuFilter.CompletedStops);
                }
                else
                {
                    // count non final, non paused stops
                    if (stop.Status.IsPending())
                    {
                        incompletedStopsCount++;
                    }

                    // count paused stops
                    if (stop.Status == RoutingStatus.PAUSED)
                    {
                        pausedStopsCount++;
                    }

                    // The running total of pending and paused stops caps All and Incomplete. For
                    // example, with a limit of 2 and stops pending, paused, pending, the running
                    // totals are 1, 2, 3, so the third stop is left out here. It is still counted
                    // as Pending below, because its own pending count is only 2.
                    if (incompletedStopsCount + pausedStopsCount <= numberOfStopsAhead)
                    {
                        // All or Incomplete
                        FilterCountMap.Increment(StopMenuFilter.AllStops);
                        FilterCountMap.Increment(StopMenuFilter.IncompleteStops);
                    }

                    if (stop.Status.IsPending() && incompletedStopsCount <= numberOfStopsAhead)
                    {
                        FilterCountMap.Increment(StopMenuFilter.PendingStops);
                    }
                }

                if (stop.IsUnloadCartMember)
                {
                    FilterCountMap.Increment(StopMenuFilter.UnloadCart);
                }

                if (stop.Status == RoutingStatus.PAUSED)
                {
                    FilterCountMap.Increment(StopMenuFilter.PausedStops);
                }
            }

            // This only applies when a limit is set. If none of the first N pending or paused
            // stops can take a status change but a pending stop lies beyond them, Incomplete and
            // All each gain one. The query is lazy and is enumerated again by Take and Skip.
            if (configuration.NumberOfStopsAhead != 0)
            {
                var stopUtil = Resolver.Resolve<StopUtil>();
                var pendingOrPausedStops = stops.Where(s => s.Status.IsPending() || s.Status == RoutingStatus.PAUSED);
                if (!pendingOrPausedStops.Take(numberOfStopsAhead).Any(s => stopUtil.IsStopAvailableToStatus(s)))
                {
                    if (pendingOrPausedStops.Skip(numberOfStopsAhead).Any(s => s.Status.IsPending()))
                    {
                        FilterCountMap.Increment(StopMenuFilter.IncompleteStops);
                        FilterCountMap.Increment(StopMenuFilter.AllStops);
                    }
                }
            }
        }
    }
}
