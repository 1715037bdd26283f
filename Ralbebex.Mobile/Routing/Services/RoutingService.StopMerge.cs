/*
 * Merges the state of a route already on the device into a freshly received route, and also
 * controls polling and dispatches inbound messages for the routing service. UpdateFixedStop finds
 * each old stop's counterpart on the new route through GetMirrorStop. It then either moves the old
 * progress onto that counterpart or puts the old stop back into the new trip's stop list, keeping
 * list positions aligned with Sequence values. UpdateReconcileStop and UpdateJobs carry job and
 * item progress across at a finer grain, and SetSelectedStop re-points the current selection at
 * objects in the new route. Polling runs on cancellable periodic tasks whose token sources are
 * shared across the class, and OnMessage routes each response by command code.
 */
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.Xml;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralbebex.Mobile.Routing.Services
{
    /// <summary>
    /// This service handles the interaction involved in requesting, retrieving, and processing route data.
    /// </summary>
    public partial class RoutingService : IRoutingService
    {
        #region IRoutingService Methods

        /// <summary>
        /// Reconciles one stop from the previous route into newRoute.ServicedTrip.Stops. Wireless
        /// stops keep their identity and status but are placed at the old sequence. Other stops
        /// keep the old Stop object, which takes the mirror's list slot and sequence.
        /// </summary>
        private void UpdateFixedStop(Route newRoute, Stop oldStop)
        {
            var mirrorStop = GetMirrorStop(newRoute, oldStop);
            if (oldStop.IsWirelessStop)
            {
                // The new route has no copy of this wireless stop, so the old object is
                // re-parented to the serviced trip and inserted at its own sequence as a list
                // index.
                if (mirrorStop == null)
                {
                    oldStop.TripId = newRoute.ServicedTrip.Id;
                    oldStop.ParentTrip = newRoute.ServicedTrip;
                    var prevStop = newRoute.ServicedTrip.Stops.FirstOrDefault(s => s.Sequence == oldStop.Sequence - 1);
                    if (prevStop != null)
                    {
                        ShiftSequenceFromStop(prevStop, false);
                    }
                    newRoute.ServicedTrip.Stops.Insert(oldStop.Sequence, oldStop);
                }
                else
                {
                    // The mirror inherits the old stop's Id, progress times and cart membership,
                    // and stops being flagged wireless, so later merges match it by comparison
                    // rather than by StopKey.
                    mirrorStop.Id = oldStop.Id;
                    mirrorStop.Initialize(mirrorStop.ParentTrip);
                    mirrorStop.Status = oldStop.Status;
                    mirrorStop.DepartTime = oldStop.DepartTime;
                    mirrorStop.ArrivedTime = oldStop.ArrivedTime;
                    mirrorStop.TimeOnStop = oldStop.TimeOnStop;
                    mirrorStop.IsUnloadCartMember = oldStop.IsUnloadCartMember;
                    mirrorStop.IsLoadCartMember = oldStop.IsLoadCartMember;
                    mirrorStop.UnloadCartGroupId = oldStop.UnloadCartGroupId;
                    mirrorStop.IsWirelessStop = false;

                    // The word comes from a localized resource, so the Contains test lowercases
                    // both sides, but the StartsWith test below is case-sensitive.
                    var unplanned = Localization.GetString("StopName_Unplanned", false);
                    if (!oldStop.IsBreak && oldStop.StopName.ToLower().Contains(unplanned.ToLower()))
                    {
                        string name = string.Empty;
                        if (!string.IsNullOrEmpty(mirrorStop.StopName))
                        {
                            name = mirrorStop.StopName;
                        }
                        else if (oldStop.StopName.StartsWith(unplanned))
                        {
                            // Skips the localized word plus the three characters after it. If the
                            // word were "Unplanned" (9 chars), "Unplanned - Acme" would become
                            // "Acme", since Substring(12) is taken.
                            name = oldStop.StopName.Substring(unplanned.Length + 3);
                        }
                        else
                        {
                            name = oldStop.StopName;
                        }

                        // The mirror is renamed only when it has no name of its own. For example,
                        // name "Acme" becomes "Acme - unplanned", using the lowercased localized
                        // word.
                        if (string.IsNullOrEmpty(mirrorStop.StopName))
                        {
                            mirrorStop.StopName = string.Format("{0} - {1}", name, unplanned.ToLower());
                        }
                    }

                    if (mirrorStop.Sequence != oldStop.Sequence)
                    {
                        // For sequence 0 the first list entry is used even if its Sequence
                        // differs. Otherwise only a stop already holding the old sequence is
                        // passed to ShiftSequenceFromStop.
                        var heldStop = oldStop.Sequence == 0
                                           ? newRoute.ServicedTrip.Stops.First()
                                           : newRoute.ServicedTrip.Stops.FirstOrDefault(s => s.Sequence == oldStop.Sequence);

                        if (heldStop != null)
                        {
                            ShiftSequenceFromStop(heldStop, true);
                        }

                        // The mirror is removed before reinserting, so it never appears twice; the
                        // insert index is the old sequence, interpreted against the list after
                        // removal.
                        newRoute.ServicedTrip.Stops.Remove(mirrorStop);

                        try
                        {
                            newRoute.ServicedTrip.Stops.Insert(oldStop.Sequence, mirrorStop);
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            // An index beyond the list count throws ArgumentOutOfRangeException,
                            // so the mirror is appended instead. Any other failure also falls back
                            // to appending, and Sequence is still set to the old value afterwards.
                            newRoute.ServicedTrip.Stops.Add(mirrorStop);
                        }
                        catch (Exception)
                        {
                            newRoute.ServicedTrip.Stops.Add(mirrorStop);
                        }

                        mirrorStop.Sequence = oldStop.Sequence;
                    }

                    // An ETA update is sent only in Individual ETA mode, when tracking is enabled
                    // and the old and new ETAs differ. The stop must also be arrived, or
                    // notification on route receipt must be configured.
                    if ((mirrorStop.Status == RoutingStatus.ARRIVE || Config.GlympseEnableNotificationOnRouteReceive)
                        && Config.GlympseETA == GlympseETAType.Individual
                        && !oldStop.EqualsETA(mirrorStop) && Config.GlympseEnabled && Config.GlympseEnabled)
                    {
                        Glympse.UpdateTicketEta(mirrorStop);
                    }

                }
            }
            else
            {
                if (mirrorStop != null)
                {
                    // Same ETA rule as for wireless stops, applied to a fixed stop whose copy
                    // exists on the new route.
                    if (mirrorStop.Status == RoutingStatus.ARRIVE || Config.GlympseEnableNotificationOnRouteReceive)
                    {
                        if (Config.GlympseETA == GlympseETAType.Individual && !oldStop.EqualsETA(mirrorStop) && Config.GlympseEnabled)
                        {
                            Glympse.UpdateTicketEta(mirrorStop);
                        }
                    }
                }

                if (mirrorStop != null)
                {
                    // The old stop keeps its own values and only fills gaps from the mirror; it
                    // then takes the mirror's sequence so it lands in the mirror's slot.
                    UpdateStopDetails(oldStop, mirrorStop);
                    oldStop.Sequence = mirrorStop.Sequence;
                    mirrorStop.IsUnloadCartMember = oldStop.IsUnloadCartMember;
                    mirrorStop.IsLoadCartMember = oldStop.IsLoadCartMember;
                    mirrorStop.UnloadCartGroupId = oldStop.UnloadCartGroupId;
                    // Job and item reconciliation runs only for a stop that is both a reconcile
                    // stop and the start depot.
                    if (oldStop.IsReconcileStop && oldStop.IsStartDepot)
                    {
                        UpdateReconcileStop(oldStop, mirrorStop);
                    }

                    // The old object replaces the mirror at the mirror's index, so the list length
                    // is unchanged. Its trip references are updated first so its jobs and items
                    // point at the new trip.
                    AssignStopToTrip(oldStop, newRoute.ServicedTrip);
                    newRoute.ServicedTrip.Stops[newRoute.ServicedTrip.Stops.IndexOf(mirrorStop)] = oldStop;
                }
                else if (mirrorStop == null)
                {
                    // A fixed stop with no match on the new route is kept by reinserting the old
                    // object at its own sequence.
                    PutStopBackIntoRoute(newRoute, oldStop);
                }
            }
           
        }

        /// <summary>
        /// Reconciles jobs and items of a start-depot reconcile stop in place on oldStop, using
        /// JobId and ItemId as keys. A single RouteUpdateAlert is published when any finished work
        /// had to be merged. Exceptions are logged and abort the merge partway, so changes already
        /// made remain.
        /// </summary>
        private void UpdateReconcileStop(Stop oldStop, Stop newStop)
        {
            try
            {
                var anyMergeEvents = false;
                // The new stop is checked by a container-built ReconcileStopBuilder before any
                // comparison with the old stop.
                Container.BuildUp(new ReconcileStopBuilder()).CheckStop(newStop);

                //JOBS
                var oldJobsWithFinal = oldStop.Jobs.Where(j => j.HasFinalStatus || j.HasFinishedItems);
                var jobsToKeep = newStop.Jobs.Except(oldStop.Jobs, j => j.JobId).ToList(); // Jobs that only exist in the new stop
                var jobsToRemove = oldStop.Jobs.Except(newStop.Jobs, j => j.JobId).ToList();// Jobs that only exist in the old stop
                // Jobs that vanish from the new stop but already reached a final status or have
                // finished items; these are the only jobs counted as merge events.
                var jobsToMerge = jobsToRemove.Intersect(oldJobsWithFinal, j => j.JobId); // Jobs that we should merge

                if (jobsToMerge.Any())
                {
                    anyMergeEvents = true;
                    jobsToMerge.ForEach(j => j.Status = RoutingStatus.ARRIVE);
                }

                // Each job being removed sets its parent stop back to ARRIVE before RemoveJobs
                // runs.
                jobsToRemove.ForEach(j => j.ParentStop.Status = RoutingStatus.ARRIVE);
                RemoveJobs(jobsToRemove);
               

                //get a map of job id to the job object
                var oldStopJobMap = oldStop.Jobs.ToDictionary(j => j.JobId, j => j);

                // Items of the new jobs whose JobId also exists on the old stop; these define
                // which item ids the old stop should end up with.
                var intersectingJobs = newStop.Jobs.Intersect(oldStop.Jobs, j => j.JobId);
                var allNewJobItems = intersectingJobs.SelectMany(j => j.Items);

                //ITEMS
                var oldItemList = oldStop.Items;
                // Old items whose ItemId is absent from every shared new job, including items of
                // jobs just removed.
                var itemsToRemove = oldItemList.Except(allNewJobItems, i => i.ItemId).ToList();
                // Finished items from merged jobs plus finished items being removed, deduplicated
                // by ItemId. Their payment data is cleared, and their presence alone marks a merge
                // event.
                var itemsToMerge = jobsToMerge.SelectMany(j => j.Items)
                    .Union(itemsToRemove, i => i.ItemId)
                    .Where(i => i.HasFinalStatus);
                if (itemsToMerge.Any())
                {
                    anyMergeEvents = true;
                    itemsToMerge.ForEach(i => i.ClearPaymentData());
                }

                itemsToRemove.ForEach(i =>
                {
                    // Each removed item is detached from its parent job's list before RemoveItems
                    // handles the rest.
                    i.ParentJob.Items.Remove(i);
                });
                    
                RemoveItems(itemsToRemove);
                
                // Items that are new to the old stop are attached to the old job with the same
                // JobId. That job exists in the map as long as each item's ParentJob is the shared
                // new job it came from.
                var itemsToAdd = new List<Item>(allNewJobItems.Except(oldItemList, i => i.ItemId));
                itemsToAdd.ForEach(i =>
                {
                    oldStopJobMap[i.ParentJob.JobId].AddItem(i);
                });

                // Jobs present only on the new stop have payment data cleared with the false
                // argument.
                jobsToKeep.ForEach(j => j.ClearPaymentData(false));

                if (anyMergeEvents)
                {
                    EventUtil.PublishEvent(this, RouteUpdateAlert);
                }

            }
            catch (Exception e)
            {
                Logger.Error(e, "Update Error -- Something went wrong while merging stops!");
            }
        }

        /// <summary>
        /// Fills only the old stop's missing values from the new stop. Empty strings, invalid dates
        /// and zero service times count as missing. Latitude and longitude are copied together only
        /// when both are exactly zero.
        /// </summary>
        private void UpdateStopDetails(Stop oldStop, Stop newStop)
        {
            if (string.IsNullOrEmpty(oldStop.Close))
            {
                oldStop.Close = newStop.Close;
            }
            if (string.IsNullOrEmpty(oldStop.Open))
            {
                oldStop.Open = newStop.Open;
            }
            if (!oldStop.ProjectedArrive.IsValidDateTime())
            {
                oldStop.ProjectedArrive = newStop.ProjectedArrive;
            }
            if (!oldStop.ProjectedDepart.IsValidDateTime())
            {
                oldStop.ProjectedDepart = newStop.ProjectedDepart;
            }
            if (oldStop.DeliveryServiceTime == 0)
            {
                oldStop.DeliveryServiceTime = newStop.DeliveryServiceTime;
            }
            if (oldStop.PlannedServiceTime == 0)
            {
                oldStop.PlannedServiceTime = newStop.PlannedServiceTime;
            }

            //patch fixed stops for latlong
            if (oldStop.Longitude == 0M && oldStop.Latitude == 0M)
            {
                oldStop.Latitude = newStop.Latitude;
                oldStop.Longitude = newStop.Longitude;
            }
        }

        /// <summary>
        /// Obtains the copy of the stop on the new route that should receive the older state of the stop.
        /// Breaks are matched by StopKey, wireless stops by StopKey and customer number.
        /// All other stops are matched by comparing them to the old stop.
        /// </summary>
        /// <param name="newRoute">The new mobileroute message.</param>
        /// <param name="oldStop">The stop to be compared to.</param>
        private Stop GetMirrorStop(IRoute newRoute, Stop oldStop)
        {
            var newStops = newRoute.ServicedTrip.Stops;

            if (!String.IsNullOrEmpty(oldStop.StopKey))
            {
                if (oldStop.IsBreak)
                {
                    return newStops.FirstOrDefault(s => s.StopKey == oldStop.StopKey);
                }
                else if (oldStop.IsWirelessStop)
                {
                    return newStops.FirstOrDefault(s => s.StopKey == oldStop.StopKey && s.CustomerNumber == oldStop.CustomerNumber);
                }
            }

            // Reached for stops that are neither breaks nor wireless, and for any stop with an
            // empty StopKey. The first stop whose CompareTo returns 0 wins.
            return newStops.FirstOrDefault(s => s.CompareTo(oldStop) == 0);
        }

        /// <summary>
        /// Updates jobs that have final status.
        /// </summary>
        private void UpdateJobs(Stop oldStop, Stop mirrorStop)
        {
           // Each old job is matched by CompareTo against the mirror stop's jobs. A matched mirror
           // job takes the old Id and is re-initialized and re-bound to the mirror stop before any
           // state is moved.
           oldStop.Jobs.ForEach(
                oldJob =>
                {
                    var mirrorJob = mirrorStop.Jobs.FirstOrDefault(j => j.CompareTo(oldJob) == 0);
                    if (mirrorJob != null)
                    {
                        mirrorJob.Id = oldJob.Id;
                        mirrorJob.Initialize(mirrorJob.ParentStop);
                        mirrorJob.SetDependencies(mirrorStop);

                        // A finished old job overrides an unfinished mirror job. It is re-parented
                        // to the mirror stop and its trip and swapped into the mirror job's
                        // position.
                        if (oldJob.HasFinalStatus && !mirrorJob.HasFinalStatus)
                        {
                            oldJob.ParentStop = mirrorStop;
                            oldJob.ParentTrip = mirrorStop.ParentTrip;
                            oldJob.StopId = mirrorStop.Id;
                            if (oldJob.HasItems)
                            {
                                oldJob.Items.ForEach(
                                    i =>
                                    {
                                        i.ParentTrip = mirrorStop.ParentTrip;
                                    }
                                    );
                            }
                            mirrorStop.Jobs[mirrorStop.Jobs.IndexOf(mirrorJob)] = oldJob;
                        }

                        // Disjoint from the case above, because it needs an unfinished old job;
                        // item-level merging happens only when the job is still pending or has
                        // finished items.
                        if (!oldJob.HasFinalStatus && oldJob.HasItems && (oldJob.Status.IsPending() || oldJob.HasFinishedItems))
                        {

                            oldJob.Items.ForEach(oldItem =>
                                                     {
                                                         var mirrorItem = mirrorJob.Items.FirstOrDefault(i => i.CompareTo(oldItem) == 0);
                                                         if (mirrorItem != null)
                                                         {
                                                             mirrorItem.Id = oldItem.Id;
                                                             mirrorItem.Initialize(mirrorItem.ParentJob, true);
                                                             // An old item that has progressed replaces its
                                                             // still-pending mirror at the same index, by
                                                             // inserting before the mirror and then removing the
                                                             // mirror.
                                                             if (oldItem.Status.NotPending() && mirrorItem.Status.IsPending())
                                                             {
                                                                 oldItem.SetDependencies(mirrorJob);
                                                                 mirrorJob.Items.Insert(mirrorJob.Items.IndexOf(mirrorItem), oldItem);
                                                                 mirrorJob.Items.Remove(mirrorItem);
                                                             }
                                                         }
                                                         else if (oldItem.Status.NotPending())
                                                         {
                                                             // A progressed item with no counterpart is appended
                                                             // to the mirror job, so finished work is never
                                                             // dropped.
                                                             oldItem.SetDependencies(mirrorJob);
                                                             mirrorJob.Items.Add(oldItem);
                                                         }
                                                     });
                        }
                    }
                    else if (oldJob.HasFinalStatus || (oldJob.HasItems && oldJob.Items.Any(i => i.Status.NotPending())))
                    {
                        // An old job with no counterpart is kept only if it is final or has at
                        // least one progressed item, and it is moved under the mirror stop.
                        mirrorStop.Jobs.Add(oldJob);
                        oldJob.ParentStop = mirrorStop;
                        oldJob.ParentTrip = mirrorStop.ParentTrip;
                        oldJob.StopId = mirrorStop.Id;
                    }
                });
        }

        private void SetSelectedStop(Route newRoute, IRoute oldRoute)
        {
                // Wireless selections are found again by StopKey, others by StopId.
                // oldRoute.SelectedStop must be non-null, because it is dereferenced here.
                Stop newSelectedStop = oldRoute.SelectedStop.IsWirelessStop
                                           ? newRoute.ServicedTrip.Stops.FirstOrDefault(s => s.StopKey == oldRoute.SelectedStop.StopKey)
                                           : newRoute.ServicedTrip.Stops.FirstOrDefault(s => s.StopId == oldRoute.SelectedStop.StopId);

                if (newSelectedStop != null)
                {
                    newRoute.SelectedStop = newSelectedStop;

                    // Job and then item selection are restored only when each parent level
                    // matched. A missing job or item leaves newRoute's own value for that level
                    // untouched.
                    if (oldRoute.SelectedJob != null)
                    {
                        Job newSelectedJob = newSelectedStop.Jobs.FirstOrDefault(j => j.JobId == oldRoute.SelectedJob.JobId);
                        if (newSelectedJob != null)
                        {
                            newRoute.SelectedJob = newSelectedJob;

                            if (oldRoute.SelectedItem != null)
                            {
                                Item newSelectedItem = newSelectedJob.Items.FirstOrDefault(i => i.ItemId == oldRoute.SelectedItem.ItemId);
                                if (newSelectedItem != null)
                                {
                                    newRoute.SelectedItem = newSelectedItem;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // No matching stop clears the selected stop; the selected job and item are not
                    // touched here.
                    newRoute.SelectedStop = null;
                }

        }

        private void PutStopBackIntoRoute(Route route, Stop stop)
        {
            AssignStopToTrip(stop, route.ServicedTrip);
            // Stops from the previous sequence onward are shifted before inserting at the stop's
            // own sequence; a sequence greater than the list count places the stop at the end.
            Stop then = route.ServicedTrip.Stops.FirstOrDefault(s => s.Sequence == stop.Sequence - 1);
            if (then != null)
            {
                ShiftSequenceFromStop(then, false);
            }
            // Example: a stop with Sequence 7 in a list of 5 stops is inserted at index 5, the
            // end, instead of throwing.
            route.ServicedTrip.Stops.Insert(Math.Min(stop.Sequence, route.ServicedTrip.Stops.Count), stop);
        }

        /// <summary>
        /// Teardown order matters: updates are refused and the route reset before polling and
        /// tracking stop. The service then re-registers itself as the container's IRoutingService
        /// instance and announces the abandonment.
        /// </summary>
        public void AbandonRoute()
        {
            LogInfo("Abandoning route");
            AcceptRouteUpdates(false);
            ResetRoute();
            
            StopPolling();
            
            Glympse.Stop();
            
            Container.RegisterInstance<IRoutingService>(this);
            EventUtil.PublishEvent(this, RouteAbandonedEvent);
        }

        /// <summary>
        /// Points the stop, every job and every job's items at the given trip, so all three levels
        /// stay consistent after a stop changes trips.
        /// </summary>
        private void AssignStopToTrip(Stop stop, Trip trip)
        {
            // Assign trip to stop, its jobs and their items
            stop.TripId = trip.Id;
            stop.ParentTrip = trip;

            if (stop.HasJobs)
            {
                stop.Jobs.ForEach(j =>
                    {
                        j.ParentTrip = trip;

                        if (j.HasItems)
                        {
                            j.Items.ForEach(i => i.ParentTrip = trip);
                        }
                    });
            }
        }

        #endregion

        #region Polling

        /// <summary>
        /// Starts the poller based on a configurable amount of seconds.
        /// </summary>
        public void StartPolling(TimeSpan interval, bool sendImmediately = false)
        {
            // Any running configurable and stop-complete polls are cancelled first, so repeated
            // calls never stack periodic tasks.
            StopPolling();

            if (sendImmediately)
            {
                // With sendImmediately, one poll runs synchronously before the periodic schedule
                // starts; the periodic task receives false instead.
                ConfigurablePoll(true);
            }

            LogInfo(string.Format("Polling started at {0:0.00} minute intervals", interval.TotalMinutes));
            // The token comes from _configurableTokenSource, so StopPolling ends this task.
            PeriodicTask.Run(() => ConfigurablePoll(false), interval, _configurableTokenSource.GetToken());
        }

        /// <summary>
        /// Stops the configurable poll and the stop-complete poll.
        /// </summary>
        public bool StopPolling()
        {
            // The returned flag is whatever cancelling the configurable token source reports;
            // cancelling the stop-complete poll does not affect it.
            var ret = _configurableTokenSource.Cancel();

            CancelStopCompletePoll();

            LogInfo("Polling stopped");
            return ret;
        }

        #region Polling: private methods

        /// <summary>
        /// Starts an aggressive poll every 20 seconds, used while waiting for a route to come back.
        /// </summary>
        private void StartShortPolling()
        {
            // Cancelling first keeps at most one aggressive poll tied to _shortTokenSource.
            CancelShortPolling();

            LogInfo("Starting aggresive poll");
            PeriodicTask.Run(AggresivePoll, TimeSpan.FromSeconds(20), _shortTokenSource.GetToken());
        }
        /// <summary>
        /// Shortpoll cancel.
        /// </summary>
        public void CancelShortPolling()
        {
            _shortTokenSource.Cancel();
        }
        /// <summary>
        /// Cancels the stop-complete poll.
        /// </summary>
        public void CancelStopCompletePoll()
        {
            _stopCompletePollTokenSource.Cancel();
        }
        #endregion
        /// <summary>
        /// Starts a manual poll, given a context which calls ConfigurablePoll.
        /// </summary>
        public void StartManualPoll(string context = null)
        {
            // A manual poll is a single call with false as the first argument and the caller's
            // context, and no schedule is involved.
            ConfigurablePoll(false, context);
        }

        #endregion

        #region Inbound Messages

        [SubscribesTo("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
        public void OnMessage(object sender, MessageEventArgs e)
        {
            // A null event is ignored, and a forced communication exception is reported as a
            // non-demo request failure with the HTTP status code.
            if (e == null) return;

            if (e.ForceCommException)
            {
                PublishRouteRequestFailedEvent(false, e.HttpErrorStatusCode);
                return;
            }
            
            // Handle the message here
            switch (e.Command)
            {
                case Communication.Enums.Commands.RequestRoute:
                    ProcessRequestRouteResp(e);
                    break;

                case Communication.Enums.Commands.Poll:
                    ProcessPollResp(e);
                    break;

                default:
                    // Commands outside the enum cases are dispatched by raw code to verify,
                    // resequence and transfer handlers. Every other code is treated as a poll
                    // response.
                    switch ((int)e.Command)
                    {
                        case 305: ProcessRouteVerifyResp(e); break;
                        case 309: ProcessStopResequenceResponse(e); break;
                        case 310: ProcessTransferStopsIn(e); break;

                        default: ProcessPollResp(e); break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Process the response to the wireless request route message.  This could be from an
        /// inbound request or an active driver submitting the end of their day.
        /// </summary>
        private void ProcessRequestRouteResp(MessageEventArgs e)
        {
            LogInfo("Request route response arrived");
            try
            {
                if (e.IsValid)
                {
                    // Only a valid message body is deserialized; an invalid message publishes a
                    // non-demo failure with its HTTP status instead.
                    var resp = Serializer.Deserialize<RequestRouteResponse>(e.ResponseBody);

                    switch (WirelessResponseCodeUtil.Parse(resp.Res))
                    {
                        // Invalid demo data reports a demo failure and skips route handling entirely.
                        case WirelessResponseCodes.INVALID_DEMO_DATA:
                            PublishRouteRequestFailedEvent(true);
                            break;

                        default:
                            // The not-available event is raised whenever RouteExists is false,
                            // even if a Route object is also present.
                            if (!resp.RouteExists)
                            {
                                EventUtil.PublishEvent(this, RouteNotAvailableEvent);
                            }

                            if (resp.Route != null)
                            {
                                // The route is normalized by depart, begin and empty-depot
                                // handling before the received event is published. Payment
                                // measures are converted only after publishing.
                                HandleDepartStatus(resp.Route);
                                HandleBeginStatus(resp.Route);
                                HandleEmptyDepots(resp.Route);
                                PublishRouteReceivedEvent(resp.Route);
                                ConvertPaymentMeasures(resp.Route);
                            }
                            else
                            {
                                // Without a route, aggressive polling waits for one, except in
                                // demo or 2020 mode.
                                if (!Config.IsDemoMode && !Config.Is2020Mode)
                                {
                                    StartShortPolling();
                                }
                            }
                            break;
                    }
                }
                else
                {
                    PublishRouteRequestFailedEvent(false, e.HttpErrorStatusCode);
                }
            }
            catch (Exception exc)
            {
                // Any failure while parsing or handling the response is logged and not rethrown,
                // so the message handler never throws from here.
                Logger.Error(exc, "Routing -- Request processing exception");
            }
        }
        #endregion
    }
}
