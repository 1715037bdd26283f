/*
 * Edits a live route and keeps the local database in step with it. It inserts stops, jobs and
 * items into the serviced trip, removes jobs and items, and cascades a miss onto dependent pickups
 * or deliveries. Stop sequences are renumbered by shifting every later stop up by one. Messages go
 * out through Comm: stop and job updates, reconcile, vehicle change, route verify, ad hoc payment,
 * acknowledgement and poll requests. A stop resequence response is turned into a
 * StopSequenceCommitEvent. DbService persists every change, Container builds up request builders
 * and processors, and Config feature flags choose between alternatives such as MWA and a plain
 * miss.
 */
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.Xml;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Events;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.MessageBuilders;
using Ralbebex.Mobile.Routing.Model;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Models.Payments;
using Ralbebex.Mobile.Persistence;
using Ralbebex.Mobile.Persistence.Routing.Services;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Collections;
using GARVEVEX.Foundation.Core.Services;
using Newtonsoft.Json;
using Ralbebex.Mobile.Core.Services;

namespace Ralbebex.Mobile.Routing.Services
{
    public partial class RoutingService : IRoutingService
    {
        public void NotifyReopenItemOnExistingStop(Stop stop)
        {
            var request = new StopRequestBuilder(Container).BuildManageStopRequest(stop, new MessageBuilders.MessageConfig(Commands.UpdateStopStatus), ManageStopAction.Update);
            // The send runs on a pool thread and is not awaited, so this method returns before the
            // update request has gone out.
            Task.Run(async () => await Comm.SendMessage(request));
        }

        /// <summary>
        /// Picks an anchor stop on the serviced trip and gives the new stop the sequence right
        /// after it. Later stops are then shifted up so sequences stay unique.
        /// </summary>
        private void AddStopBeforeStop(IRoute route, Stop stopToAdd, RoutingStatus status)
        {
            Stop stop = null;
            // The stops are sorted by Sequence, so First/Last/Find below mean earliest and latest
            // in route order.
            var stops = route.ServicedTrip.Stops.OrderBy(s => s.Sequence).ToList();

            if (status.IsPending())
            {
                // When the status is pending, the anchor is the last stop other than the final
                // depot, so the new stop goes after it.
                stop = stops.LastOrDefault(s => s != route.ServicedTrip.FinalDepot);
            }
            else if (stopToAdd.IsAdHocDepot)
            {
                // For an ad hoc depot, the stop before the first pending stop becomes the anchor.
                // Indexing stops[Sequence - 1] relies on sequences running contiguously from 0, so
                // that they match list positions. For example, a first pending stop at sequence 4
                // gives the stop at index 3.
                stop = stops.FirstOrDefault(s => s.Status.IsPending());

                if (stop is object && stop.Sequence > 0)
                {
                    stop = stops[stop.Sequence - 1];
                }
            }
            else
            {
                // Otherwise the new stop goes after the most recently departed stop.
                stop = stops.LastOrDefault(s => s.Status == RoutingStatus.DEPART);
            }

            if (stop == null)
            {
                // Fallbacks when no anchor was found: first the last stop that is final or
                // Incomplete, then the first stop in sequence order that is not the start depot.
                // The code below uses stop without a null check.
                stop = stops.LastOrDefault(s => s.HasFinalStatus || s.Status == RoutingStatus.Incomplete);

                if (stop == null)
                {
                    stop = stops.Find(s => s != route.ServicedTrip.StartDepot);
                }
            }

            // When the anchor is still pending at sequence 0, the new stop takes sequence 0 and
            // the shift starts from the new stop instead of the anchor.
            if (stop.Sequence == 0 && stop.Status.IsPending())
            {
                stopToAdd.Sequence = 0;
                ShiftSequenceFromStop(stopToAdd);
            }
            else
            {
                // For example, an anchor at sequence 3 gives the new stop 4, and the existing
                // stops at 4 and 5 move to 5 and 6.
                int i = stop.Sequence;
                stopToAdd.Sequence = i + 1;
                ShiftSequenceFromStop(stop);
            }

            // If the new stop is inserted after a departed stop, that stop's geo stops still
            // marked DEPART are set to Incomplete. Their pending jobs are also set to Incomplete,
            // and each change is saved.
            if (stop.Status == RoutingStatus.DEPART && stop.GeoStops != null)
            {
                stop.GeoStops.Where(s => s.Status == RoutingStatus.DEPART).ForEach(s =>
                {
                    s.Status = RoutingStatus.Incomplete;
                    DbService.Update(s);

                    if (s.HasJobs)
                    {
                        s.Jobs.Where(j => j.Status.IsPending()).ForEach(j =>
                        {
                            j.Status = RoutingStatus.Incomplete;
                            DbService.Update(j);
                        });
                    }
                });
            }
        }

        public void AddJobToRoute(IRoute route, Stop parentStop, Job jobToAdd)
        {
            LogInfo("Adding job to existing stop");
            // Parent links and StopId are set before the insert so the stored row points at the
            // parent stop.
            jobToAdd.ParentStop = parentStop;
            jobToAdd.ParentTrip = route.ServicedTrip;
            jobToAdd.StopId = parentStop.Id;
            DbService.Insert(jobToAdd);

            if (jobToAdd.Items.Any())
            {
                AddItemsToRoute(route, jobToAdd, jobToAdd.Items);
            }

            // The check keeps the job from being listed twice if the caller already added it to
            // the stop.
            if (!parentStop.Jobs.Contains(jobToAdd))
            {
                parentStop.Jobs.Add(jobToAdd);
            }

            // The update is only sent when the job's stop is the one currently selected on the
            // route.
            if (route.SelectedStop == parentStop)
            {
                SendJobRequest(jobToAdd, new MessageBuilders.MessageConfig(Commands.UpdateStopStatus));
            }
        }

        /// <summary>
        /// A null or empty list is ignored. Each item is linked to the job before its measures and
        /// barcodes get their ids, because those ids are derived from the item's Id.
        /// </summary>
        public void AddItemsToRoute(IRoute route, Job parentJob, List<Item> itemsToAdd)
        {
            if (itemsToAdd == null || !itemsToAdd.Any())
            {
                return;
            }

            LogInfo("Adding items to existing job");
            itemsToAdd.ForEach(i =>
            {
                i.SetDependencies(parentJob);

                if (i.HasMeasures)
                {
                    i.Measures.IntializeItems(i.Id);
                    DbService.InsertOrReplaceAll(i.Measures.MeasureItems);
                }

                if (i.HasBarcodes)
                {
                    i.Barcodes.InitializeDbIds(i.Id);
                    DbService.InsertOrReplaceAll(i.Barcodes.BarcodeList);
                }

                parentJob.AddItem(i);
            });

            // The items are written in one batch after the loop. Insert-or-replace means adding an
            // item that is already stored overwrites its row.
            DbService.InsertOrReplaceAll(itemsToAdd);
        }

        /// <summary>
        /// Only the database rows are deleted; the items are not taken out of any in-memory job
        /// list here.
        /// </summary>
        public void RemoveItems(List<Item> itemsToRemove)
        {
            if (itemsToRemove == null || !itemsToRemove.Any())
            {
                return;
            }

            LogInfo("Removing items from existing job");
            itemsToRemove.ForEach(i =>
            {
                DbService.Delete(i);
            });
        }

        public void RemoveJobs(List<Job> jobsToRemove)
        {
            if (jobsToRemove == null || !jobsToRemove.Any())
            {
                return;
            }

            LogInfo("Removing jobs from existing stop");
            // Each job's items are deleted before the job row itself.
            jobsToRemove.ForEach(j =>
            {
                if (j.HasItems)
                {
                    RemoveItems(j.Items);
                }

                DbService.Delete(j);
            });
        }

        /// <summary>
        /// Declared async void, so callers cannot await the send or catch its errors. The request
        /// carries just the one item.
        /// </summary>
        public async void Add2020ReconcileItemToRoute(IRoute route, Item item)
        {
            var request = new ReconcileRequest();
            request.AddItem(item);
            await Comm.SendMessage(request);
        }

        public async Task GroupStops(Stop targetStop, List<Stop> selectedStops)
        {
            // A fresh processor is built per call, and Container.BuildUp injects its dependencies
            // before use.
            var gsProcessor = Container.BuildUp(new GroupStopsProcessor());
            await gsProcessor.GroupStops(targetStop, selectedStops);
        }

        public async Task UngroupStop(Stop targetStop, List<Job> selectedJobs)
        {
            var gsProcessor = Container.BuildUp(new GroupStopsProcessor());
            await gsProcessor.UngroupStop(targetStop, selectedJobs);
        }

        public bool ScanEnabled(Stop stop)
        {
            return DeliveryUtil.ScanEnabled(stop, Config);
        }

        public async Task SendVehicleChangeRequest(string vehicleId)
        {
            // The new truck id is stored on the current route before the request is sent. With no
            // route loaded, only the request goes out.
            var route = Route;
            if (route != null)
            {
                route.TruckId = vehicleId;
                DbService.Update(route);
            }

            var stopUpdateRequestBuilder = Container.BuildUp(new StopUpdateRequestBuilder());
            await stopUpdateRequestBuilder.SendVehicleChangeRequest(vehicleId);
        }

        public async Task SendRouteVerifyRequest(string routeNames)
        {
            var stopUpdateRequestBuilder = Container.BuildUp(new StopUpdateRequestBuilder());
            await stopUpdateRequestBuilder.SendRouteVerifyRequest(routeNames);
        }

        /// <summary>
        /// Every stop that is not the final depot and has no final status is marked, as MWA when
        /// Config.EnableMWA is set and as a miss otherwise. For example, two open stops plus the
        /// final depot gives two marked stops and a result of true. When nothing is open, it
        /// returns false.
        /// </summary>
        public bool MissOpenStopsExceptFinalDepot()
        {
            bool missedStops = false;
            var route = Container.ResolveOrNull<IRoute>();
            route.ServicedTrip.Stops.Where(s => s.StopType != StopTypes.FINALDEPOT && !s.HasFinalStatus)
                .ForEach(s =>
                {
                    if (Config.EnableMWA)
                    {
                        SetMWAForStop(s, true);
                    }
                    else
                    {
                        SetMissForStop(s, true);
                    }

                    missedStops = true;
                });

            return missedStops;
        }

        public async Task SendAdHocPaymentMessage(AdHocPayment payment)
        {
            var adHocPaymentRequestBuilder = new AdHocPaymentRequestBuilder();
            var adHocPaymentRequest = adHocPaymentRequestBuilder.CreateAdHocPaymentRequest(payment);
            await Comm.SendMessage(adHocPaymentRequest);
        }

        public bool AllowCompleteStop(Stop stop)
        {
            return RouteConfigUtil.AllowCompleteStop(stop, Config);
        }

        private void SendAckMessage(Route route)
        {
            var simpleRequestBuilder = new SimpleRequestBuilder(Container);
            var request = simpleRequestBuilder.BuildAckRequest(route, eAckFCodes.FullPayloadRecieved);
            // The acknowledgement is sent without awaiting, so this method does not wait for the
            // send to complete.
            Comm.SendMessage(request);
        }

        private void AggresivePoll()
        {
            LogInfo("Sending aggresive poll message");
            SendPoll(true);
        }

        private void ConfigurablePoll(bool sendImmediately = false, string context = null)
        {
            // The poll is skipped only when it is not immediate, the route is in 2020 mode, a stop
            // is being serviced, and the context is not "AdHocDepotRouteUpdate". An ad hoc depot
            // update or an immediate poll therefore always gets through.
            if (!sendImmediately && Config.Is2020Mode && Route.ServicedTrip.HasStopInService && context != "AdHocDepotRouteUpdate")
            {
                LogInfo("Skipped poll because the stop is being serviced");
                return;
            }

            LogInfo("Sending poll message");
            SendPoll(false, sendImmediately, context);
        }

        private void SendPoll(bool aggressive, bool sendImmediately = false, string context = null)
        {
            var ls = Resolver.Resolve<ILoginService>();
            // Polling is stopped instead of sent when the user is logged out or route updates are
            // not being accepted.
            if (ls.IsLoggedIn == false || !acceptRouteUpdates)
            {
                StopPolling();
                return;
            }

            var simpleRequestBuilder = new SimpleRequestBuilder(Container);
            var request = simpleRequestBuilder.BuildPollRequest(aggressive);
            request.SendImmediately = sendImmediately;
            request.Context = context;
            Comm.SendMessage(request);
        }

        /// <summary>
        /// Returns true except in one case: a pickup whose only delivery dependent also depends on
        /// another pickup that is still open or Verified, and whose item count differs from this
        /// pickup's. In that case removal is allowed only when partial delivery is disabled. For
        /// example, a delivery of 5 items fed by two pickups of 3 and 2 gives false when partial
        /// delivery is allowed.
        /// </summary>
        private bool CanRemoveDependentJobs(Job job)
        {
            if (job.JobType.IsPickup() && job.HasDependencies && job.DependentJobs.Where(j => j.JobType.IsDelivery()).Count() == 1)
            {
                var delvJob = job.DependentJobs.Where(j => j.JobType.IsDelivery()).First();
                if (delvJob.DependentJobs.Any(j => j.JobType.IsPickup() && j.Id != job.Id && (!j.HasFinalStatus || j.Status == RoutingStatus.Verified)) && delvJob.Items.Count() != job.Items.Count())
                    return !Config.AllowPartialDelivery;
            }
            return true;
        }

        private void CloseDependentItems(Job job)
        {
            var dependentJobs = job.DependentJobs;
            if (dependentJobs == null)
                return;

            // Dependent items are matched to this job's items by ItemId, Vol and Pcs together, and
            // each match is closed and saved.
            dependentJobs.SelectMany(j => j.Items)
                         .Where(i => job.Items.Any(ji => ji.ItemId == i.ItemId && ji.Vol == i.Vol && ji.Pcs == i.Pcs))
                         .ForEach(i => 
                         {
                             i.Status = RoutingStatus.Closed;
                             DbService.Update(i);
                         });
        }

        private void RemoveDependentDeliveries(Job job)
        {
            // Deliveries are only cascaded from a pickup that has dependencies.
            // RemoveDependentPickups applies no such check.
            if (job.JobType.IsPickup() && job.HasDependencies)
            {
                RemoveDependentJobs(job, j => j.JobType.IsDelivery(), "delivery");
            }
        }

        private void RemoveDependentPickups(Job job)
        {
            RemoveDependentJobs(job, j => j.JobType.IsPickup(), "pickup");
        }

        private void RemoveDependentJobs(Job job, JobFilter jobFilter, string desc)
        {
            // Only dependents that pass the filter and are not yet final are touched, so repeated
            // calls leave already-closed jobs alone.
            var jobsToRemove = job.DependentJobs?.Where(j => jobFilter(j) && !j.HasFinalStatus);
            if (jobsToRemove != null)
            {
                jobsToRemove.ForEach(j =>
                {
                    j.Status = RoutingStatus.MISSED;
                    DbService.Update(j);

                    j.Items?.ForEach(i =>
                    {
                        i.Status = RoutingStatus.Closed;
                        DbService.Update(i);
                    });

                    LogInfo($"Missed dependent {desc} job: {j}");

                    // Final depots, trailers and break stops are never marked missed. Any other
                    // stop is marked only when every one of its jobs is MISSED, so a job with
                    // another final status keeps the stop open.
                    if (!(j.ParentStop.StopType == StopTypes.FINALDEPOT || j.ParentStop.StopType == StopTypes.Trailer) && !j.ParentStop.IsBreak)
                    {
                        if (j.ParentStop.Jobs.All(jb => jb.Status == RoutingStatus.MISSED))
                        {
                            j.ParentStop.Status = (Config.EnableMWA) ? RoutingStatus.MissedWarning : RoutingStatus.MISSED;
                            DbService.Update(j.ParentStop);
                            LogInfo($"Missed dependent {desc} stop: {j.ParentStop}");
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Increments by one the sequence of every stop after the given stop, or from it when
        /// includingStop is true, and saves each stop. The message is logged before the null check,
        /// so a null stop is logged and then ignored.
        /// </summary>
        private void ShiftSequenceFromStop(Stop stop, bool includingStop = false)
        {
            LogInfo($"Shift sequence from stop: {stop}");
            if (stop == null) return;

            List<Stop> stops = null;
            // For example, a wireless stop at sequence 0 that is not yet on its trip shifts all
            // the trip's stops. Stops at 0, 1 and 2 become 1, 2 and 3.
            if (stop.IsWirelessStop && stop.Sequence == 0 && !stop.ParentTrip.Stops.Contains(stop))
            {
                // Has no sequence and parent trip doesn't contain the stop, so use all the stops
                // on the trip.
                stops = stop.ParentTrip.Stops;
            }
            else
            {
                stops = stop.ParentTrip.Stops.Where(s => includingStop ? s.Sequence >= stop.Sequence : s.Sequence > stop.Sequence).ToList();
            }

            
            stops.ForEach(s =>
            {
                s.Sequence++;
                DbService.Update(s);
            });
        }

        /// <summary>
        /// Every routing log line gets the "Routing -- " prefix.
        /// </summary>
        protected void LogInfo(string info)
        {
            Logger.Information($"Routing -- {info}");
        }

        public List<string> GetRouteUpdateLog()
        {
            return routeUpdateLog.Entries;
        }

        private void ProcessStopResequenceResponse(MessageEventArgs e)
        {
            // Invalid responses are dropped without publishing anything.
            if (e.IsValid)
            {
                LogInfo("Commit stop sequence response arrived");
                var wr = Serializer.Deserialize<BaseResponse>(e.ResponseBody);
                // The commit counts as successful only when the response code parses to Ok.
                var args = new Routing.Events.StopSequenceCommitEventArgs(wr.Res.Parse(WirelessResponseCodes.Ok));
                EventUtil.PublishEvent(this, StopSequenceCommitEvent, args);
            }
        }

        /// <summary>
        /// Records feature usage before sending the new order to the server. Local sequences are
        /// saved separately through UpdateStopSequence.
        /// </summary>
        public async Task CommitStopSequence(IEnumerable<Stop> stops)
        {
            AppCenter.TrackFeature(AppFeatures.FT_REORDER_STOPS);

            var stopUpdateRequestBuilder = Container.BuildUp(new StopUpdateRequestBuilder());
            await stopUpdateRequestBuilder.SendStopResequenceRequest(stops);
        }

        /// <summary>
        /// Saves each stop as given; callers must already have set the sequences.
        /// </summary>
        public void UpdateStopSequence(IEnumerable<Stop> stops)
        {
            foreach (var stop in stops)
            {
                DbService.Update(stop);
            }
        }

        public void UpdateLastActionForStop(Stop stop, RoutingStatus routingStatus)
        {
            // Only the last status change is recorded; the stop's Status itself is left unchanged.
            stop.LastStatusChange = routingStatus;
            DbService.Update(stop);
        }
    }
}
