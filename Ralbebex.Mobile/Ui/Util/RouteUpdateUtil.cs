/*
 * Runs a route update and then tells the user whether the stops they still have to serve have
 * changed. StartInvokingRouteUpdates keeps the stops without a final status.
 * StartExtractingRouteUpdates runs the extraction on a background task. After it succeeds,
 * ProcessRouteUpdateDetails compares the original route with the route resolved now. It then
 * publishes an update event and, on the main thread, clears the busy state and shows either a
 * toast or the update details screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Communication.Sso;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.ViewModels;
using Unity;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Util
{
    public class RouteUpdateUtil
    {
        [Publishes("RouteUpdated")]
        public event EventHandler RouteUpdateEvent;

        [Publishes("RouteUpdateApplied")]
        public event EventHandler RouteUpdateAppliedEvent;

        /// <summary>
        /// Returns true when both routes exist, their trips have the same number of stops, and each
        /// given stop is in the new trip. Each match must have the same StopId and Sequence and
        /// must keep any final depot flag. For example, with five stops before and five after, a
        /// remaining stop moved from sequence 3 to 4 gives false. Stops in the new route that are
        /// not in the given list are checked only through the count.
        /// </summary>
        public bool SimpleRouteCompare(IRoute oldRoute, IRoute newRoute, IEnumerable<Stop> stops)
        {
            if (oldRoute == null || newRoute == null)
                return false;

            var newStops = newRoute.ServicedTrip.Stops;
            if (newStops.Count != oldRoute.ServicedTrip.Stops.Count)
                return false;

            foreach (var st in stops)
            {
                var stop = newStops.FirstOrDefault(ms => ms.StopId == st.StopId);
                if (stop == null)
                    return false;
                if (stop.Sequence != st.Sequence)
                    return false;
                if (st.IsFinalDepot && !stop.IsFinalDepot)
                    return false;
            }

            return true;
        }

        private void ProcessRouteUpdateDetails(MlxViewModel sender, IRoute originalRoute, IEnumerable<Stop> stops, bool isForceUpdate = false)
        {
            var updatedRoute = Resolver.Resolve<IRoute>();
            // The result is computed before the event is published, so what is shown to the user
            // is based on the route as it stood right after extraction.
            var routeChanged = !SimpleRouteCompare(originalRoute, updatedRoute, stops);
            // A forced update publishes RouteUpdated, and an ordinary one publishes
            // RouteUpdateApplied.
            var eventToPublish = isForceUpdate ? RouteUpdateEvent : RouteUpdateAppliedEvent;
            new EventUtil().PublishEvent(sender, eventToPublish);

            // ProcessRouteUpdateDetails can run on a thread-pool thread after
            // ConfigureAwait(false), so UI work is sent back to the main thread.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                sender.SetBusyEx(false);

                if (!routeChanged)
                {
                    new Toast("NoChangeRouteUpdate_AppliedUpdateMessage").Show();
                }
                else
                {
                    var dvscUiService = Resolver.Resolve<IDvscUiService>();
                    dvscUiService.NavigateToRouteUpdateDetails(originalRoute, updatedRoute);
                }
            });
        }

        public async Task StartInvokingRouteUpdates(MlxViewModel sender, bool isForceUpdate)
        {
            var route = Resolver.Resolve<IRoute>();
            var trip = route?.ServicedTrip;
            if (trip != null)
            {
                var acceptedRemainingStops = trip.Stops.Where(s => s.HasFinalStatus);
                // The query is deferred, so it is enumerated against the original trip's Stops
                // only when the comparison runs, after extraction.
                var remainingStops = trip.Stops.Except(acceptedRemainingStops);
                await StartExtractingRouteUpdates(sender, isForceUpdate, route, remainingStops);
            }
        }

        public async Task StartExtractingRouteUpdates(MlxViewModel sender, bool isForceUpdate, IRoute originalRoute, IEnumerable<Stop> remainingStops)
        {
            var extractAndProcessUpdates = Task.Run(() => RouteUpdateUiManager.ExtractRouteUpdates(sender, isForceUpdate));
            // The details step runs only if extraction finished without a fault or cancel;
            // otherwise the sender is set back from busy and the error is passed on.
            try
            {
                await extractAndProcessUpdates.ConfigureAwait(false);
            }
            catch
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => sender.SetBusyEx(false));
                throw;
            }
            ProcessRouteUpdateDetails(sender, originalRoute, remainingStops, isForceUpdate);
        }
    }
}
