/*
 * Moves route stops through their status changes (arrive, accept, reject, pause and resume, miss
 * or MWA, skip, complete, MDR and transferred-out) and sends a driver activity request. Most stop
 * methods follow one path: return early for a null or already-final stop, hand wireless stops to
 * SetStatusForWirelessStop, then set the new status and cascade it to jobs and items. After that
 * they persist through DbService, drop or add the stop's restore point, and queue a stop request
 * whose command matches the new status. Timing at a stop is kept by TimeSpentAtStopUtil, which
 * arrival starts and which pause, miss, skip and complete stop or extend. Completion also
 * publishes a begin event before any work and a complete event afterwards. Several sends run on
 * background tasks that are not awaited, so persistence of IsFinalStatusMessageQueued can happen
 * after the public method has returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Logging;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.GlympseInterfaces;
using Ralbebex.Mobile.Persistence.FieldData.Services;
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Routing.Enums;
using Ralbebex.Mobile.Routing.Events;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.MessageBuilders;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Model;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Unity;
using EntityBase = GARVEVEX.Foundation.Core.Models.EntityBase;
using Route = Ralbebex.Mobile.Routing.Model.Models.Route;

namespace Ralbebex.Mobile.Routing.Services
{
    /// <summary>
    /// The service instance that provides mechanisms to update the route manifest.
    /// </summary>
    public partial class RoutingService : IRoutingService
    {
        /// <summary>Sends the Driver Activity Request</summary>
        public async Task SendDriverActivityRequest(DateTime startTime, string workflowId, string ownerId)
        {
            // The builder is kept in a variable because the same instance is handed to
            // TrySendImagePicture once the activity request has been sent; that picture step is
            // not awaited here.
            var requestBuilder = new SimpleRequestBuilder(Container);
            var message = requestBuilder.BuildDriverActivityRequest(workflowId, startTime, ownerId);
            await Comm.SendMessage(message);
            TrySendImagePicture(requestBuilder);
        }

        public async Task SetArriveForStop(Stop stop, bool reportOdometer = false, bool invokeFinalDepotAutoComplete = true, bool isAutoArrive = false)
        {
            // Null, already-final and already-arrived stops return before anything runs, so a
            // repeated arrive call neither restarts the timer nor sends a second STOPOPEN.
            if (stop == null || stop.HasFinalStatus || stop.Status == RoutingStatus.ARRIVE)
            {
                // Stop has already arrived, should not update
                return;
            }

            LogInfo($"Arrive stop: {stop}, mode: {(isAutoArrive ? ServiceMode.Geosensing : ServiceMode.Manual)}");

            // Features are tracked only for automatic arrivals; a stop that is none of customer,
            // final depot or start depot records no feature.
            if (isAutoArrive)
            {
                if (stop.IsCustomerStop)
                {
                    AppCenter.TrackFeature(AppFeatures.FT_GEOSENSING_ARRIVE_CUSTOMER);
                }
                else if (stop.IsFinalDepot)
                {
                    AppCenter.TrackFeature(AppFeatures.FT_GEOSENSING_ARRIVE_FINAL_DEPOT);
                }
                else if (stop.IsStartDepot)
                {
                    AppCenter.TrackFeature(AppFeatures.FT_GEOSENSING_ARRIVE_START_DEPOT);
                }
            }

            // The timer starts before the wireless branch, so wireless stops are timed even though
            // the rest of this method is skipped for them.
            TimeSpentAtStopUtil.StartTimer(stop);

            if (Config.ScanRouteEnabled
                && stop.IsFinalDepot
            )
            {
                Container.Resolve<IScanRouteService>().ResetDummyStop();
            }

            // Wireless stops leave here, before the status is set, the restore point is added,
            // STOPOPEN is sent or the final depot auto-complete is started; their handling is left
            // entirely to SetStatusForWirelessStop.
            if (stop.IsWirelessStop)
            {
                SetStatusForWirelessStop(stop, RoutingStatus.ARRIVE, reportOdometer: reportOdometer);
                return;
            }

            stop.Status = RoutingStatus.ARRIVE;
            stop.IsAutoArrive = isAutoArrive;

            if (Config.GlympseEnabled)
            {
                Glympse.CancelTicket(stop, null);
            }

            // The arrived status is persisted before the restore point is added and before the
            // STOPOPEN request is queued.
            DbService.Update(stop);
            // restore point
            await Task.Run(() =>
            {
                // Adding the restore point runs on the thread pool but is awaited, so the method
                // does not go on to send until the point is recorded.
                RestoreDictionary.Add(stop);
            });

            var messageConfig = new MessageConfig(Commands.MCMD_STOPOPEN)
            {
                ReportOdometer = reportOdometer
            };

            // The STOPOPEN send is discarded rather than awaited, so this method can return, and
            // start the final depot timer below, before the message has been sent.
            _ = Task.Run(async () => await SendStopRequest(stop, messageConfig));

            // invoke AutoFinalDepot complete timer
            if (invokeFinalDepotAutoComplete && stop.StopType == StopTypes.FINALDEPOT)
            {
                Container.Resolve<IGeosenseService>().StartFinalDepotAutoComplete(stop);
            }
        }

        /// <summary>
        /// Only a stop in UNKNOWN status is accepted: it becomes PENDING, is saved, and true is
        /// returned. Any other status leaves the stop untouched, sends nothing and returns false.
        /// </summary>
        public bool SetAcceptForStop(Stop stop, bool sendAccept = false)
        {
            var hadProblems = false;

            if (stop.Status == RoutingStatus.UNKNOWN)
            {
                stop.Status = RoutingStatus.PENDING;
                DbService.Update(stop);

                if (sendAccept)
                {
                    // BuildUp supplies the container's dependencies to the new builder; the accept
                    // request is sent in the background after the stop has already been saved as
                    // PENDING.
                    var builder = Container.BuildUp(new StopUpdateRequestBuilder());
                    _ = Task.Run(async () => await builder.SendAcceptStopRequest(stop));
                }

                hadProblems = true;
            }
            return hadProblems;
        }

        public bool SetRejectForStop(Stop stop, bool sendReject = false)
        {
            var hadProblems = false;
            if (stop.Status == RoutingStatus.UNKNOWN)
            {
                LogInfo($"Rejecting stop: {stop}");

                // Rejecting does not set a status: the stop is taken out of the serviced trip's
                // stop list and the whole route is saved again.
                Route.ServicedTrip.Stops.Remove(stop);
                SaveRoute(Route as Route);

                // The reject request still receives the stop object even though it is no longer in
                // the route.
                if (sendReject)
                {
                    var builder = Container.BuildUp(new StopUpdateRequestBuilder());
                    _ = Task.Run(async () => await builder.SendRejectStopRequest(stop));
                }

                hadProblems = true;
            }
            return hadProblems;
        }

        public void SetPauseForStop(Stop stop)
        {
            if (stop == null || stop.HasFinalStatus)
            {
                return;
            }

            AppCenter.TrackFeature(AppFeatures.FT_PAUSE_STOP);
            LogInfo($"Pause stop: {stop}");

            // In 2020 mode a pause is purely local (status DELAYED, timer stopped, saved) with no
            // message; in delivery mode SendPauseRequest decides what to do; in any other mode
            // only tracking and logging happen.
            if (Config.Is2020Mode)
            {
                // Set Stop status to Delayed
                stop.Status = RoutingStatus.DELAYED;
                TimeSpentAtStopUtil.StopTimer(stop);
                DbService.Update(stop);
            }
            else if (Config.IsDeliveryMode)
            {
                SendPauseRequest(stop, true);
            }
        }

        public void EndPauseForStop(Stop stop)
        {
            if (stop == null || stop.HasFinalStatus)
            {
                return;
            }

            LogInfo($"Resume/EndPause for stop: {stop}");

            if (Config.Is2020Mode)
            {
                // Resuming in 2020 mode restarts the timer and puts the stop back to ARRIVE,
                // mirroring the DELAYED state that SetPauseForStop sets.
                TimeSpentAtStopUtil.StartTimer(stop, true);
                // Set Stop status to Arrive after Resuming
                stop.Status = RoutingStatus.ARRIVE;
                DbService.Update(stop);
            }
            else if (Config.IsDeliveryMode)
            {
                SendPauseRequest(stop, false);
            }
        }

        /// <summary>
        /// Chooses one of three pause paths. A stop with more than one geo stop gets a route-level
        /// delay request and keeps its own status. A stop whose jobs exist and none has begun
        /// switches between DELAYED and ARRIVE and also sends a route-level request. Any other stop
        /// keeps its status, has its timer stopped or restarted, and gets a stop-level delay
        /// request.
        /// </summary>
        private void SendPauseRequest(Stop stop, bool isPaused)
        {
            if (stop == null)
            {
                return;
            }

            // GeoStops being null makes the comparison false, and a single geo stop (count 1) also
            // fails it, so both cases fall through to the job checks.
            if (Config.EnableGeoStops
                && stop.GeoStops?.Count() > 1
            )
            {
                // Each geo stop records whether it was inside its geofence at the moment of the
                // pause or resume.
                stop.GeoStops.ForEach(s => s.SkippedInGeoFence = s.IsInGeoFence);
                SendDelayRequestForPause(Route, isPaused);
            }
            else if (stop.Jobs?.Any(j => j.Status == RoutingStatus.BEGIN) == false)
            {
                stop.Status = isPaused ? RoutingStatus.DELAYED : RoutingStatus.ARRIVE;
                DbService.Update(stop);
                SendDelayRequestForPause(Route, isPaused);
            }
            else
            {
                if (isPaused)
                {
                    TimeSpentAtStopUtil.StopTimer(stop);
                }
                else
                {
                    TimeSpentAtStopUtil.StartTimer(stop, true);
                }

                SendStopDelayRequestForPause(stop, isPaused);
            }
        }

        public void SetMissForStop(Stop stop, bool forced = false)
        {
            SetMissForStop(stop, RoutingStatus.MISSED, forced);
        }

        public void SetMWAForStop(Stop stop, bool forced = false)
        {
            SetMissForStop(stop, RoutingStatus.MWA, forced);
        }

        /// <summary>
        /// This is the shared body for both MISSED and MWA; the status passed in decides the stop
        /// status and, further down, the command that is sent.
        /// </summary>
        private void SetMissForStop(Stop stop, RoutingStatus stopMissStatus, bool forced)
        {
            if (stop == null || stop.HasFinalStatus)
            {
                return;
            }

            LogInfo(stopMissStatus.ToString() + " stop:" + stop);

            // remove stop member from its load cart group
            if (stop.IsLoadCartMember)
            {
                stop.IsLoadCartMember = false;
            }

            // Wireless stops return after the load cart membership has been cleared but before any
            // status, job or message handling done here.
            if (stop.IsWirelessStop)
            {
                SetStatusForWirelessStop(stop, stopMissStatus, forced: forced);
                return;
            }

            stop.Status = stopMissStatus;

            if (Config.GlympseEnabled)
            {
                Glympse.CancelTicket(stop, Config.GlympseMissMsg);
            }

            // if stop status is Undefined, then set it as pending before send mstop request
            if (stop.Status == RoutingStatus.UNKNOWN)
            {
                stop.Status = RoutingStatus.PENDING;
            }

            // The timer is stopped because a missed stop will not be serviced any further.
            TimeSpentAtStopUtil.StopTimer(stop, true);

            DbService.Update(stop);

            // Outside 2020 mode every job on the missed stop becomes MISSED, and each of its items
            // goes back to PENDING with the current time as service time.
            if (!Config.Is2020Mode && stop.HasJobs)
            {
                stop.Jobs.ForEach(j =>
                {
                    // set job as MISSED
                    j.Status = RoutingStatus.MISSED;
                    DbService.Update(j);

                    // set items status to PENDING and update items in database.
                    if (j.HasItems)
                    {
                        j.Items.ForEach(i =>
                        {
                            i.Status = RoutingStatus.PENDING;
                            i.ServiceTime = DateTime.Now;
                            DbService.Update(i);
                        });
                    }

                    //Only Delete Job if its not a forced Miss action and if stop/job can move
                    if (!forced)
                    {
                        // move pickup(s) to stop for miss
                        if (CanRemoveDependentJobs(j))
                        {
                            RemoveDependentPickups(j);
                            RemoveDependentDeliveries(j);
                        }
                        else
                        {
                            // If dependent stops (jobs couldnt be removed
                            // and you missed the linehaul stop, close item(s)
                            CloseDependentItems(j);
                        }
                    }
                });
            }

            // The restore point is dropped because the stop now has a final status.
            RestoreDictionary.RemovePoint(stop.Id);

            // For customer stops with geo stops enabled, the final messages are produced by
            // ProcessFinalMessagesForGeoStops instead of MSTOP/MWA; its result is not awaited
            // here.
            if (Config.EnableGeoStops && stop.IsCustomerStop)
            {
                //put in Final Miss msgs and Geostop Final Miss msgs into Queue
                ProcessFinalMessagesForGeoStops(stop.GeoStops);
            }
            else
            {
                // MISSED maps to MCMD_MSTOP; the only other value passed in, MWA, maps to
                // MCMD_MWA.
                var cmd = stopMissStatus == RoutingStatus.MISSED ? Commands.MCMD_MSTOP : Commands.MCMD_MWA;

                var config = new MessageConfig(cmd)
                {
                    Forced = forced
                };

                DbService.Update(stop);
                // The background work keeps this order: send the request, send unload cart field
                // data, then mark the final message as queued and save. The flag is set only if
                // SendStopRequest returns without throwing.
                Task.Run(async () =>
                {
                    await SendStopRequest(stop, config);
                    SendUnloadCartFieldDataForStopGroup(stop.UnloadCartGroupId);
                    stop.IsFinalStatusMessageQueued = true;
                    DbService.Update(stop);
                });
            }
        }

        public void SetSkipForStop(Stop stop)
        {
            if (stop == null || stop.HasFinalStatus)
            {
                return;
            }

            LogInfo($"Skip stop: {stop}");

            // clear the enroute time stamp
            stop.EnroutedTime = new DateTime();
            // clear the arrive time stamp
            stop.ArrivedTime = new DateTime();

            if (stop.IsWirelessStop)
            {
                SetStatusForWirelessStop(stop, RoutingStatus.SKIP);
                return;
            }

            stop.Status = RoutingStatus.SKIP;
            // Records whether the skip happened inside the stop's geofence.
            stop.SkippedInGeoFence = stop.IsInGeoFence;

            RouteDbWriter.DeleteSignee(stop);

            // The Glympse ticket is cancelled only when Glympse is enabled and notifications on
            // route receive are turned off.
            if (!Config.GlympseEnableNotificationOnRouteReceive && Config.GlympseEnabled)
            {
                Glympse.CancelTicket(stop, Config.GlympseSkipMsg);
            }

            TimeSpentAtStopUtil.StopTimer(stop, true);

            DbService.Update(stop);

            // Revisit stops keep their jobs as they are, as do jobs closed during depart
            // reconcile. Every other job becomes SKIP with its begin time cleared.
            if (stop.HasJobs && !stop.IsRevisit)
            {
                // set job as SKIPPED
                // set job's items' state as PENDING.
                stop.Jobs
                    .Where(j => !j.ClosedDuringDepartReconcile)
                    .ForEach(j =>
                {
                    j.Status = RoutingStatus.SKIP;

                    // clear job's begin time stamp
                    j.BeginTime = new DateTime();

                    // if skip stop, then set all items to 'Pending'.
                    if (j.HasItems)
                    {
                        // Items already in EXCEPTION on a dependent stop keep their status. For
                        // example, if a dependent stop holds item "A" as EXCEPTION, item "A" on
                        // this job is not reset to PENDING.
                        var itemIds = GetExceptionItemIdsOnStops(j.DependentStops);

                        j.Items
                            .Where(i => !i.ClosedDuringDepartReconcile && !itemIds.Contains(i.ItemId))
                            .ForEach(
                        i =>
                        {
                            i.Status = RoutingStatus.PENDING;
                            DbService.Update(i);
                        });
                    }

                    // The job is saved after its items, so the SKIP status is stored even for jobs
                    // without items.
                    DbService.Update(j);
                });
            }

            RestoreDictionary.RemovePoint(stop.Id);

            // Unlike miss and complete, SKIP is sent in every case, and the geo stop final
            // processing below runs in addition to it rather than instead of it.
            Task.Run(async () => await SendStopRequest(stop, new MessageConfig(Commands.MCMD_SKIP)));

            // GeoStops - process state fo all Final Stops
            if (Config.EnableGeoStops)
            {
                ProcessFinalMessagesForGeoStops(stop.GeoStops);
            }
        }

        /// <summary>
        /// A null list gives an empty set through the ?? fallback. Otherwise the set holds the
        /// distinct ItemIds of every EXCEPTION item on every job of the given stops.
        /// </summary>
        private HashSet<string> GetExceptionItemIdsOnStops(List<Stop> stops)
        {
            return new HashSet<string>(stops?.SelectMany(s => s.Jobs).SelectMany(j => j.Items)
                .Where(i => i.Status == RoutingStatus.EXCEPTION)
                .Select(i => i.ItemId).Distinct() ?? Enumerable.Empty<string>());
        }

        /// <summary>
        /// The complete event is raised first; a route update pending event follows only when
        /// RouteUpdateManager already holds an update.
        /// </summary>
        private void PublishStopStatusCompleteEvent()
        {
            // Raise stop status complete event
            EventUtil.PublishEvent(this, StopStatusCompleteEvent);

            // Publish route update pending event if any route update is received.
            if (RouteUpdateManager.HasUpdate)
            {
                PublishRouteUpdatePendingEvent(new RouteUpdatePendingEventArgs());
            }
        }

        public async Task SetCompleteForStop(
            Stop stop,
            bool reportOdometer = false,
            bool isAutoComplete = false,
            bool sendDepartStop = false,
            Action callback = null)
        {
            // The notification screen and the begin event come before the null check, so the begin
            // event is published even for a null stop, with Stop set to null.
            if (stop?.HasNotifications ?? false)
            {
                //Show Notifications screen if glympse is enabled and notification is defined for configured notification type
                Container.Resolve<IConfirmNotificationContactsService>().ShowConfirmationScreen(stop, "On_Complete");
            }

            EventUtil.PublishEvent(this, StopStatusBeginEvent, new StopStatusChangeEventArgs()
            {
                Status = RoutingStatus.COMPLETE,
                Stop = stop
            });

            if (stop == null)
            {
                return;
            }

            if (isAutoComplete)
            {
                if (stop.IsCustomerStop)
                {
                    AppCenter.TrackFeature(AppFeatures.FT_GEOSENSING_COMPLETE_CUSTOMER);
                }
                else if (stop.IsFinalDepot)
                {
                    AppCenter.TrackFeature(AppFeatures.FT_GEOSENSING_COMPLETE_FINAL_DEPOT);
                }
                else if (stop.IsDepot)
                {
                    AppCenter.TrackFeature(AppFeatures.FT_GEOSENSING_COMPLETE_DEPOT);
                }
            }

            // upon completing the stop, remove it from the load cart group
            if (stop.IsLoadCartMember)
            {
                stop.IsLoadCartMember = false;
            }

            // GeoStops: cannot update the final status individually
            if (stop.HasFinalStatus)
            {
                DbService.Update(stop);
                PublishStopStatusCompleteEvent();
                return;
            }

            LogInfo($"Complete stop: {stop}, mode: {(isAutoComplete ? ServiceMode.Geosensing : ServiceMode.Manual)}");

            // Completing the final depot cancels the auto-complete timer that arrival started and
            // stops further route updates from being accepted.
            if (stop.StopType == StopTypes.FINALDEPOT)
            {
                Container.Resolve<IGeosenseService>().CancelAutoCompleteFinalDepot();
                AcceptRouteUpdates(false);
            }

            // An existing valid depart time is kept; only an invalid one is replaced with the
            // current time.
            if (!stop.DepartTime.IsValidDateTime())
            {
                stop.DepartTime = DateTime.Now;
            }

            if (stop.IsWirelessStop)
            {
                // Wireless stops still get the complete event, raised after their handler has run.
                SetStatusForWirelessStop(stop, RoutingStatus.COMPLETE, reportOdometer: reportOdometer);
                PublishStopStatusCompleteEvent();
                return;
            }

            // Cancel any glypmse events before attempting to complete the stop
            if (Config.GlympseEnabled)
            {
                Glympse.CancelTicket(stop, null);
            }

            stop.Status = RoutingStatus.COMPLETE;
            stop.IsAutoComplete = isAutoComplete;

            // On a reconcile stop, pending jobs and their pending items are completed here
            // directly. Items of jobs that were not pending are left unchanged.
            if (stop.IsReconcileStop)
            {
                stop.ForEachJob(j =>
                {
                    if (j.Status.IsPending())
                    {
                        j.Status = RoutingStatus.COMPLETE;
                        DbService.Update(j);

                        j.ForEachItem(i =>
                        {
                            if (i.Status.IsPending())
                            {
                                i.Status = RoutingStatus.COMPLETE;
                                DbService.Update(i);
                            }
                        });
                    }
                });
            }

            // update stop measures
            SetMeasuresToComplete(stop.Measures, true);

            if (!Config.Is2020Mode && stop.HasJobs)
            {
                // set pending jobs to complete
                if (stop.Jobs.All(j => !j.IsReconcileJob))
                {
                    stop.Jobs
                        .Where(j => j.Status.IsPending() || j.Status == RoutingStatus.BEGIN)
                        .ForEach(
                    j =>
                    {
                        SetCompleteForJob(j);
                    });
                }
            }

            // if all geo stops have been completed then Stop time should end 
            if (stop.GeoStops.All(s => s.HasFinalStatus))
            {
                TimeSpentAtStopUtil.StopTimer(stop);
            }
            // if all geo stops havent been completed then accumlate the current time for geo stop time
            else if (stop.HasFinalStatus)
            {
                TimeSpentAtStopUtil.AddSpentTime(stop);
            }

            DbService.Update(stop);
            RestoreDictionary.RemovePoint(stop.Id);

            // GeoStop - process state of all Final Stops           
            if (Config.EnableGeoStops && stop.IsCustomerStop)
            {
                //put in Final complete msgs and Geostop Final complete msgs into Queue
                await ProcessFinalMessagesForGeoStops(stop.GeoStops);
                callback?.Invoke();
            }
            else
            {
                var config = new MessageConfig(Commands.MCMD_MDONE)
                {
                    ReportOdometer = reportOdometer
                };

                DbService.Update(stop);
                // If the send throws, the exception is only logged at debug level. The flag stays
                // unset, and the depart, unload cart data, complete event and callback steps are
                // all skipped.
                try
                {
                    await SendStopRequest(stop, config);
                    stop.IsFinalStatusMessageQueued = true;
                    DbService.Update(stop);

                    if (sendDepartStop)
                    {
                        // The depart is sent only after MDONE has been queued and the flag saved.
                        DepartStop(stop);
                    }

                    SendUnloadCartFieldDataForStopGroup(stop.UnloadCartGroupId);
                    // Raise stop status complete event
                    PublishStopStatusCompleteEvent();

                    callback?.Invoke();
                }
                catch (Exception exception)
                {
                    Logger.Debug($"Error sending Stop Request:\n{exception.Message}");
                }
            }
        }

        /// <summary>
        /// There is no final-status guard. The stop is set to COMPLETE in memory only, and it is
        /// saved after MDR has been sent in the background, together with the queued flag.
        /// </summary>
        public void SetMDRForStop(Stop stop)
        {
            if (stop == null)
            {
                return;
            }

            Logger.Information("Miss stop due to reconcile:{stop}", stop);

            // GeoStop - does not apply, as this is Future component of reconcile
            stop.Status = RoutingStatus.COMPLETE;

            var config = new MessageConfig(Commands.MCMD_MDR);
            Task.Run(async () =>
            {
                await SendStopRequest(stop, config);
                stop.IsFinalStatusMessageQueued = true;
                DbService.Update(stop);
            });
        }

        public void SetTransferredOutForStops(List<Stop> stops)
        {
            // A null list is ignored; each stop is handed on to SetTransferredOutForSingleStop one
            // at a time.
            stops?.ForEach(stop => SetTransferredOutForSingleStop(stop));
        }
    }
}
