/*
 * Moves stops through their status changes (enroute, arrive, break start and rejection), switching
 * between thread-pool tasks for routing and geosense work and Device.BeginInvokeOnMainThread for
 * forms, dialogs and navigation. SetGo decides whether a stop is enrouted now or handed back to
 * the caller's UI action. SetArrive sends each stop into the three-argument SetArrive, either
 * through location collection or through a location instruction dialog. CheckArrive refreshes
 * geosense locations before running CheckArriveFd. StartBreak chains two stop forms before
 * beginning the break, and RejectStop records the feature and leaves the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Routing.Events;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Services;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public partial class StopUtil : ServiceUtil
    {
        /// <summary>
        /// set go
        /// </summary>
        public void SetGo(Action uiAction = null)
        {
            // Reflection reads an instance field named "_stop" from the delegate's target object.
            // If there is no action, no such field, or the value is not a Stop, the routing's
            // current stop is used instead.
            var stop = uiAction?.Target?.GetType().GetField("_stop", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.GetValue(uiAction.Target) as Stop ?? Routing?.CurrentStop;

            if (stop == null)
                return;

            // Start depot, Drop and Haul stops are flagged as auto-enroute, and the flag is passed
            // to SetEnrouteForStop for every stop that gets enrouted.
            var isAutoEnroute = stop.StopType == StopTypes.STARTDEPOT ||
                               stop.StopType == StopTypes.Drop ||
                               stop.StopType == StopTypes.Haul;

            async Task SetEnrouteAsync()
            {
                await Task.Factory.StartNew(() =>
                {
                    var goStops = new List<Stop>();

                    // A start depot, or a stop whose trip has no stop list, enroutes across the
                    // whole route; any other stop only affects its own trip's stops.
                    if (stop.StopType == StopTypes.STARTDEPOT || stop.ParentTrip?.Stops == null)
                        goStops.AddRange(Routing?.Stops);
                    else
                        goStops.AddRange(stop.ParentTrip.Stops);

                    goStops.ForEach(gs =>
                    {
                        // A stop is skipped unless its pickups allow it (all non-geo-dependency
                        // pickups finished, or drop-off only). It is also skipped if it is already
                        // ENROUTE, unless it is the selected stop. So another ENROUTE stop is left
                        // alone, but the selected stop is processed again.
                        if (!(gs.AllNonGeoDependencyPickupsFinished || gs.AllowDropOffOnly) ||
                            !(gs.Status != RoutingStatus.ENROUTE || gs == stop)) return;

                        // Every enrouted stop takes the selected stop's timestamp, so a trip's
                        // stops share one enroute time.
                        gs.EnroutedTime = stop.EnroutedTime;

                        Routing.SetEnrouteForStop(gs, isAutoEnroute);
                    });

                    // The loop runs on the default scheduler, so navigation is marshalled back to
                    // the UI thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Resolver.Resolve<NavigationService>().NavigateStop(stop);
                    });
                }, CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default);
            }

            // Non-geosense stops are timestamped and enrouted at once. Geosense stops get no
            // enroute here; control goes back to uiAction instead.
            if (!Stop.IsGeosenseOrGeosenceGpsLaterTrip(stop))
            {
                stop.EnroutedTime = DateTime.Now;
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await SetEnrouteAsync();
                });
                // Raised right after queuing the enroute work, so the stop list may be notified
                // before SetEnrouteAsync has finished.
                SendUIUpdateStatusEvent();
            }
            else
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Clears any earlier enroute timestamp to DateTime.MinValue.
                    stop.EnroutedTime = default(DateTime);
                    uiAction?.Invoke();
                });
            }
        }

        // Tells the stop list of the current stop's status (PostAutoArriveUpdate).
        private void SendUIUpdateStatusEvent() => PostUpdateUIUpdateEvent?.Invoke(this, new AutoStatusEndEventArgs { StopsToStatus = new List<Stop> { Routing.CurrentStop } });
        /// <summary>
        /// Sets the arrive.
        /// </summary>
        public async void SetArrive(params Stop[] stops)
        {
            await Task.Factory.StartNew(() =>
            {
                foreach (var stop in stops)
                {
                    // The UI update reports the stop's trip stops, which can be null.
                    var args = new AutoStatusEndEventArgs() { StopsToStatus = stop.ParentTrip?.Stops };
                    // Stays false on the thin-client path and the plain path; only the
                    // location-instruction path passes true.
                    var isAutoArrive = false;

                    // Thin clients collect the stop's location on the UI thread before the arrival
                    // is recorded.
                    if (Config.ApplicationInfo.ApplicationMode == ApplicationMode.ThinClient)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            CollectStopLocation(stop, async () =>
                            {
                                await SetArrive(stop, () => { PostUpdateUIUpdateEvent?.Invoke(this, args); }, isAutoArrive);
                            });
                        });
                    }
                    else
                    {
                        Task.Run(() =>
                        {
                            // The instruction expression is checked on a thread-pool task. A true
                            // result shows the dialog, and its callback records an auto arrival.
                            if (IsLocationInstructionExpressionTrue(stop))
                            {
                                DisplayLocationInstructionDialog(stop, async () =>
                                {
                                    await SetArrive(stop, () => { PostUpdateUIUpdateEvent?.Invoke(this, args); }, true);
                                }, true, 2000);
                            }
                            else
                            {
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await SetArrive(stop, () => { PostUpdateUIUpdateEvent?.Invoke(this, args); }, isAutoArrive);
                                });
                            }
                        });
                    }
                }
            }, CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default);
        }

        public void CheckArrive(Stop stop, Action onComplete = null, bool isAutoArrive = false)
        {
            // Deferred so CheckArriveFd runs only after the outside stops have had their locations
            // updated.
            Action uiAction = () => CheckArriveFd(stop, onComplete, isAutoArrive);

            Device.BeginInvokeOnMainThread(async () =>
            {
                await Task.Run(() =>
                {
                    var outsideStops = CheckOutsideStops(stop);
                    if (outsideStops.Any())
                    {
                        // The position is read once and applied to every outside stop.
                        var position = Resolver.Resolve<IPositionService>().GetPosition();
                        outsideStops.ForEach(s => { GeosenseService.UpdateLocation(s, position); });
                    }
                });

                uiAction?.Invoke();
            });
        }

        /// <summary>
        /// Shows the break and begin forms of the stop and starts the break.
        /// </summary>
        public void StartBreak(Stop stop, Action uiAction)
        {
            async Task ShowBreakFormsAsync(Stop s)
            {
                // The On_Break form must complete before On_Begin is shown, and only after both
                // does the break actually begin.
                await FDUtil.ShowStopFD(s, "On_Break", async () =>
                {
                    await FDUtil.ShowStopFD(s, "On_Begin", async () =>
                    {
                        s.ReportChildsFd = false;

                        await Task.Factory.StartNew(() =>
                        {
                            // The route delay for the stop's route is completed when route delays
                            // or pause stops are enabled.
                            if (Config.DelaySetup.RouteDelayEnabled() || Config.EnablePauseStop)
                            {
                                Routing.CompleteRouteDelay(s.ParentTrip.ParentRoute);
                            }

                            Routing.SetBeginForBreak(s, Config.ApplicationInfo.ApplicationMode == ApplicationMode.ThinClient);
                            GeosenseService.CancelAutoArrive(s, false);

                            // Pause stops also signal GPS tracking to stop.
                            if (s.StopType == StopTypes.Pause)
                            {
                                StopGpsEvent?.Invoke(this, EventArgs.Empty);
                            }

                            // uiAction runs on the UI thread only after the break status and the
                            // auto-arrive cancellation are applied.
                            Device.BeginInvokeOnMainThread(uiAction);
                        });
                    }, null, false, null);
                }, null, false, null);
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                await ShowBreakFormsAsync(stop);
            });
        }

        /// <summary>
        /// Tracks the rejection and leaves the current page.
        /// </summary>
        public void RejectStop(Action postRejectAction = null)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_REJECT_ORDER);

                // Queued instead of invoked inline, so it runs after this callback yields at the
                // PopAsync await.
                Device.BeginInvokeOnMainThread(() => { postRejectAction?.Invoke(); });

                await Navigation.PopAsync();
            });
        }
    }
}
