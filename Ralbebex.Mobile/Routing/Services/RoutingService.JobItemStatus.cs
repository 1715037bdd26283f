/*
 * Sets routing statuses on stops, jobs and items for RoutingService, writes each change through
 * DbService, and queues outgoing stop messages through SendStopRequest, often on background tasks.
 * Wireless stops skip the local status work and go to SetStatusForWirelessStop, which sends a
 * single STOPSTATUS message. Job status changes flow down through SetJobStatus and UpdateJobItems
 * to SetItemStatus, which also fills missing measure actuals. The field data methods use a
 * FieldDataRequestBuilder to send optional fields and pictures. AddStopToRoute puts a new stop
 * into the serviced trip and then sends its messages in a chain of background tasks.
 */
using GARVEVEX.Foundation.Core.Enums;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.GlympseInterfaces;
using Ralbebex.Mobile.Persistence.FieldData.Entities;
using Ralbebex.Mobile.Persistence.FieldData.Utils;
using Ralbebex.Mobile.Persistence.Interfaces;
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Models.Payments;
using Ralbebex.Mobile.Routing.MessageBuilders;
using Ralbebex.Mobile.Routing.Messages;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.FieldData.Entities;
using Unity;
using Task = System.Threading.Tasks.Task;

namespace Ralbebex.Mobile.Routing.Services
{
    public partial class RoutingService : IRoutingService
    {
        #region Single Stop Status Set Methods

        /// <summary>
        /// Ignores null stops and stops that already have a final status. A wireless stop gets only
        /// a STOPSTATUS message with action "Status": it gets no Glympse cancel, no restore-point
        /// removal and no cascade to jobs and items.
        /// </summary>
        private void SetTransferredOutForSingleStop(Stop stop)
        {
            if (stop == null || stop.HasFinalStatus)
                return;

            LogInfo($"{RoutingStatus.TROUT} stop:{stop}");

            if (stop.IsWirelessStop)
            {
                SetStatusForWirelessStop(stop, RoutingStatus.TROUT, "Status");
                return;
            }

            stop.Status = RoutingStatus.TROUT;

            if (Config.GlympseEnabled) Glympse.CancelTicket(stop, Config.GlympseSkipMsg);

            DbService.Update(stop);
            RestoreDictionary.RemovePoint(stop.Id);
            // The transfer is reported to the server with the UNDOCOMPLETENOTICE command.
            var command = Commands.UNDOCOMPLETENOTICE;
            var messageConfig = new MessageConfig(command);
            DbService.Update(stop);

            // The caller returns before jobs and items are marked. IsFinalStatusMessageQueued and
            // the cascade run only after SendStopRequest completes. If that call throws, they are
            // not reached and the exception stays inside this task.
            Task.Run(async () =>
            {
                await SendStopRequest(stop, messageConfig);
                stop.IsFinalStatusMessageQueued = true;
                DbService.Update(stop);
                // Every job and item is set to TROUT whatever its current status. UpdateJobItems,
                // by contrast, only changes pending items.
                stop.Jobs?.ForEach(job =>
                {
                    job.Status = RoutingStatus.TROUT;
                    DbService.Update(job);

                    job.Items?.ForEach(item =>
                    {
                        item.Status = RoutingStatus.TROUT;
                        DbService.Update(item);
                    });
                });
            });
        }

        /// <summary>
        /// Broadcasting happens only when BroadcastCompleteMessageEnabled is set. Any exception,
        /// including a failure to resolve the broadcaster, is logged as a warning and not rethrown,
        /// so callers are not interrupted by a broadcast failure.
        /// </summary>
        private void BroadcastStopMessages(Stop stop, IRequest req = null)
        {
            try
            {
                if (Config.BroadcastCompleteMessageEnabled)
                {
                    var broadcaster = Container.Resolve<IStatusMessageBroadcastService>();
                    broadcaster.BroadcastStopMessages(stop, req);
                }
            }
            catch (Exception)
            {
                Logger.Warning("Error broadcasting Stop Request");
            }
        }

        /// <summary>
        /// Final messages go out only once no geo stop is still active and at least one is final.
        /// For example, COMPLETE, SKIP and GEO stops send messages, but a single PENDING stop sends
        /// nothing. An empty list passes All and fails Any. PublishStopStatusCompleteEvent runs in
        /// every case.
        /// </summary>
        private async Task ProcessFinalMessagesForGeoStops(List<Stop> geoStops)
        {
            if (geoStops.All(s => s.HasFinalStatus || s.Status == RoutingStatus.SKIP || s.Status == RoutingStatus.GEO))
            {
                if (geoStops.Any(s => s.HasFinalStatus))
                {
                    var odometerConfigService = Resolver.Resolve<IOdometerConfigService>();
                    var stops = geoStops.Where(s => s.OkToSendGeoStopStatus).ToList();
                    foreach (var s in stops)
                    {
                        // COMPLETESTOP is the fallback for any final status not named in the
                        // switch. A MISSED geo stop is reported with ARRIVEGEOSTOP.
                        Commands cmd = Commands.COMPLETESTOP;
                        switch (s.Status)
                        {
                            case RoutingStatus.COMPLETE:
                                cmd = Commands.COMPLETESTOP;
                                break;
                            case RoutingStatus.MISSED:
                                cmd = Commands.ARRIVEGEOSTOP;
                                break;
                            case RoutingStatus.InComplete:
                                cmd = Commands.INCOMPLETEGEOSTOPWITHFIELDDATA;
                                break;
                        }
                        var cfg = new MessageConfig(cmd)
                        {
                            ReportOdometer = odometerConfigService.CheckOnCompleteStop(s)
                        };
                        // Stops are awaited one at a time, so each stop's message is queued and
                        // flagged before the next stop is handled.
                        await SendStopRequest(s, cfg);
                        s.IsFinalStatusMessageQueued = true;
                        DbService.Update(s);
                    }
                    if (Config.UnloadCartEnabled)
                    {
                        // The group id comes from the first sent stop that has a non-empty
                        // UnloadCartGroupId. If no such stop exists, null is passed on.
                        var unloadCartGroupId = stops.FirstOrDefault(s => !string.IsNullOrEmpty(s.UnloadCartGroupId))?.UnloadCartGroupId;
                        SendUnloadCartFieldDataForStopGroup(unloadCartGroupId);
                    }
                }
            }
            PublishStopStatusCompleteEvent();
        }

        /// <summary>
        /// Requires a non-null stop. The arrival time goes back to DateTime.MinValue, and the
        /// signee and time-at-stop are cleared before the single DbService.Update saves the stop.
        /// </summary>
        public void SetStopToPending(Stop stop)
        {
            LogInfo($"Set stop to pending: {stop}");

            stop.ArrivedTime = default(DateTime);
            stop.Status = RoutingStatus.PENDING;

            RouteDbWriter.DeleteSignee(stop);
            TimeSpentAtStopUtil.ResetTimeOnStop(stop);

            DbService.Update(stop);
        }

        /// <summary>
        /// Runs only when Is2020Mode or EnableVoidStops is set. StopVoided and the cleared stop
        /// invoice are set before SetStopToPending, so its DbService.Update writes them together
        /// with the PENDING status. The NOTIFYVOID message is then sent in the background.
        /// </summary>
        public void SetVoidForStop(Stop stop)
        {
            if (stop == null || (!Config.Is2020Mode && !Config.EnableVoidStops))
                return;

            LogInfo($"Void stop: {stop}");


            AppCenter.TrackFeature(AppFeatures.FT_VOID_STOP);

            var service = Container.Resolve<IFieldDataSqlService>();

            // Only the values of the "Stop-Begin" forms at STOP level for this stop's type and id
            // are deleted. Values of other forms remain.
            var fieldDataForms = service.GetFieldDataForms("Stop-Begin", RouteLevel.STOP, stop.StopType, stop.Id);
            foreach (var fieldDataForm in fieldDataForms)
            {
                foreach (var fiedDataField in fieldDataForm.Fields)
                {
                    var fieldDataValues = service.GetFieldDataValues(fiedDataField.Id, stop.Id);
                    if (fieldDataValues != null && fieldDataValues.Any())
                        fieldDataValues.ForEach(v => service.DeleteFieldDataValue(v));
                }
            }

            stop.StopVoided = true; //marker for Request Builder
            ClearStopPaymentData(stop);

            SetStopToPending(stop);

            RestoreDictionary.RemovePoint(stop.Id);

            var messageConfig = new MessageConfig(Commands.NOTIFYVOID);

            Task.Run(async () => { await SendStopRequest(stop, messageConfig); });
        }

        /// <summary>
        /// Clears invoices and partial credits in memory only. This method makes no DbService
        /// calls, so the nulls are kept only if a caller saves the entities.
        /// </summary>
        public void ClearStopPaymentData(Stop stop)
        {
            stop.StopInvoice = null;
            if (stop.HasJobs)
                foreach (var j in stop.Jobs)
                {
                    j.JobInvoice = null;

                    if (j.HasItems)
                        foreach (var i in j.Items)
                            i.PartialCredit = null;
                }
        }

        /// <summary>
        /// Reconcile jobs skip the dependent handling. Other jobs either have their dependent
        /// pickups and deliveries removed or, when CanRemoveDependentJobs is false, have their
        /// dependent items closed. Pending items are then marked NONMANIFEST with RemainingPcs 0.
        /// Unlike SetJobStatus, this does not fill the job's measures.
        /// </summary>
        public void SetMissForJob(Job job)
        {
            if (job == null || job.HasFinalStatus)
                return;

            job.Status = RoutingStatus.MISSED;

            DbService.Update(job);
            if (!job.IsReconcileJob)
                if (CanRemoveDependentJobs(job))
                {
                    RemoveDependentPickups(job);
                    RemoveDependentDeliveries(job);
                }
                else
                {
                    CloseDependentItems(job);
                }

            UpdateJobItems(job, RoutingStatus.NONMANIFEST);
        }

        /// <summary>
        /// Changes only the job status. Its items and measures keep their values.
        /// </summary>
        public void SetSkipForJob(Job job)
        {
            if (job == null || job.HasFinalStatus)
                return;

            job.Status = RoutingStatus.SKIP;
            DbService.Update(job);
        }

        /// <summary>
        /// CloseDependentItems is called even when SetJobStatus returned early because the job was
        /// null or already final.
        /// </summary>
        public void SetExceptionForJob(Job job)
        {
            SetJobStatus(job, RoutingStatus.NONMANIFEST);
            CloseDependentItems(job);
        }

        public void SetCompleteForJob(Job job)
        {
            SetJobStatus(job, RoutingStatus.COMPLETE);
        }

        public void SetBeginForJob(Job job)
        {
            // Runs before the status guard in SetJobStatus, so the begin time is captured even for
            // a job that already has a final status.
            job.CaptureBeginTimeIfNeed();
            SetJobStatus(job, RoutingStatus.BEGIN);
        }

        /// <summary>
        /// BEGIN only changes and saves the job status. Any other status also fills missing measure
        /// actuals and passes the status down to pending items.
        /// </summary>
        private void SetJobStatus(Job job, RoutingStatus routingStatus)
        {
            if (job == null || job.HasFinalStatus)
                return;

            job.Status = routingStatus;
            DbService.Update(job);

            if (routingStatus != RoutingStatus.BEGIN)
            {
                SetMeasuresToComplete(job.Measures, true);
                UpdateJobItems(job, routingStatus);
            }
        }

        /// <summary>
        /// Only empty actuals are filled. For example, planned 5 with no actual becomes actual 5,
        /// while an existing actual of 3 stays 3.
        /// </summary>
        private void SetMeasuresToComplete(Measures measures, bool updateDb)
        {
            if (measures != null && measures.MeasureItems != null && measures.MeasureItems.Any())
                measures.MeasureItems.ForEach(m =>
                {
                    if (!m.ActualValue.HasValue)
                    {
                        m.ActualValue = m.PlannedValue;
                        if (updateDb)
                            DbService.Update(m);
                    }
                });
        }

        /// <summary>
        /// Only pending items change. COMPLETE calls UpdateServiceQty(0), NONMANIFEST zeroes
        /// RemainingPcs, and any other status only refreshes the timestamp before SetItemStatus.
        /// </summary>
        private void UpdateJobItems(Job job, RoutingStatus routingStatus)
        {
            if (job.HasItems)
                job.Items.ForEach(i =>
                {
                    if (i.Status.IsPending())
                    {
                        i.TStamp = DateTime.Now;
                        if (routingStatus == RoutingStatus.COMPLETE)
                            i.UpdateServiceQty(0);
                        else if (routingStatus == RoutingStatus.NONMANIFEST)
                            i.RemainingPcs = 0;

                        SetItemStatus(i, routingStatus);
                    }
                });
        }

        #endregion

        #region Single Item Status Set Methods

        /// <summary>
        /// The quantity and timestamp are changed in memory before the pending check. For an item
        /// that is not pending, SetItemStatus returns without saving them.
        /// </summary>
        public void SetCompleteForItem(Item item)
        {
            item.UpdateServiceQty(0);
            item.TStamp = DateTime.Now;

            SetItemStatus(item, RoutingStatus.COMPLETE);
        }

        public void SetExceptionForItem(Item item)
        {
            item.RemainingPcs = 0;
            item.TStamp = DateTime.Now;

            SetItemStatus(item, RoutingStatus.NONMANIFEST);
        }

        /// <summary>
        /// Does not go through SetItemStatus, so any item is reopened whatever its status, and
        /// LoadedOnCart and measures are left unchanged.
        /// </summary>
        public void SetReopenForItem(Item item)
        {
            item.RemainingPcs = 0;
            item.TStamp = DateTime.Now;
            item.Status = RoutingStatus.REOPENED; // this will remove the 'E' status.

            DbService.Update(item);
        }

        private void SetItemStatus(Item item, RoutingStatus routingStatus)
        {
            if (item == null || item.Status.NotPending())
                return;

            item.Status = routingStatus;
            // LoadedOnCart takes whatever loadingCartInProgress holds at the time of the call.
            item.LoadedOnCart = loadingCartInProgress;

            SetMeasuresToComplete(item.Measures, true);
            DbService.Update(item);
            Logger.Information(item.GetServiceItemLogInfo());
        }
        #endregion

        #region Misc Other Methods

        /// <summary>
        /// Because this method is async void, callers cannot await it, and an exception after the
        /// await is not returned to them.
        /// </summary>
        public async void SetBeginForBreak(Stop stop, bool isMerchandiser)
        {
            if (stop == null)
                return;

            LogInfo($"Begin stop: {stop}");

            if (stop.IsWirelessStop)
            {
                SetStatusForWirelessStop(stop, RoutingStatus.MERCH, "Status");
                return;
            }

            if (Config.IsDeliveryMode && stop.IsMandatoryBreakDelivery)
            {
                AppCenter.TrackFeature(AppFeatures.FT_BREAK);

                var breakTimer = Resolver.Resolve<IBreakTimer>();
                // The break period is cut down to whole seconds. For example, 90.7 s gives 90700
                // ms, divided by 1000 gives 90, and times 1000 gives 90000.
                breakTimer.StartTimer(((long)stop.MandatoryBreakPeriod.TotalMilliseconds / 1000) * 1000);
            }

            // A merchandiser stop holds MERCH while STARTWORKTIMERCHANDISER is sent, then switches
            // to BEGIN. Only BEGIN reaches the DbService.Update at the end.
            stop.Status = isMerchandiser ? RoutingStatus.MERCH : RoutingStatus.BEGIN;

            await SendStopRequest(stop, new MessageConfig(isMerchandiser
                ? Commands.STARTWORKTIMERCHANDISER
                : Commands.ARRIVESTOP));

            if (isMerchandiser)
                stop.Status = RoutingStatus.BEGIN;

            TimeSpentAtStopUtil.StartTimer(stop, true);

            DbService.Update(stop);
        }

        /// <summary>
        /// There is no final-status check on this path: a non-wireless stop is set to COMPLETE and
        /// sent COMPLETESTOP whatever its current status. The message is sent in the background and
        /// the timer is stopped without waiting for it.
        /// </summary>
        public void SetEndForBreak(Stop stop)
        {
            if (stop == null)
                return;

            LogInfo($"End stop: {stop}");

            if (stop.IsWirelessStop)
            {
                SetStatusForWirelessStop(stop, RoutingStatus.COMPLETE, "Status");
                return;
            }

            stop.Status = RoutingStatus.COMPLETE;
            DbService.Update(stop);
            Task.Run(async () => { await SendStopRequest(stop, new MessageConfig(Commands.COMPLETESTOP)); });
            TimeSpentAtStopUtil.StopTimer(stop, false);
        }

        /// <summary>
        /// The message is queued on a background task while the status is saved on the calling
        /// thread, so the save can finish before the message is sent.
        /// </summary>
        public void SetStatusForWirelessStop(Stop stop, RoutingStatus status, string action = null, bool forced = false,
            bool reportOdometer = false)
        {
            if (stop == null || stop.HasFinalStatus)
                return;

            stop.Status = status;
            var messageConfig = new MessageConfig(Commands.STOPSTATUS)
            {
                Action = action,
                ReportOdometer = reportOdometer,
                Forced = forced
            };
            Task.Run(async () => { await SendStopRequest(stop, messageConfig); });
            DbService.Update(stop);
        }

        /// <summary>
        /// Field data is sent only when route-level optional fields or R-fields exist. Pictures are
        /// tried in every case.
        /// </summary>
        public void SendRouteFieldData(string action)
        {
            var builder = new FieldDataRequestBuilder(Container);

            var optionalFields = builder.BuildOptionalFields(action);
            if (optionalFields.Fields.Any() || optionalFields.RFields.Any())
            {
                var config = new MessageConfig(Commands.SENDROUTEFIELDDATA);
                var fieldDataRequest = builder.BuildFieldDataRequest(optionalFields, config);
                Comm.SendMessage(fieldDataRequest);
            }

            TrySendImagePicture(builder);
        }

        /// <summary>
        /// Closed optional form instances are marked as sent when either the fields or at least one
        /// picture went out. If neither did, they stay unsent.
        /// </summary>
        public void SendOptionalFieldData(EntityBase routeEntity, string action, string formName)
        {
            var config = new MessageConfig(Commands.SENDROUTEFIELDDATA)
            {
                Action = action,
                FormName = formName
            };
            var builder = new FieldDataRequestBuilder(Container);
            var fieldDataList = builder.BuildEntityFieldData(routeEntity, config);
            var optionalFields = builder.BuildOptionalFields(routeEntity, fieldDataList);

            bool hasOptionalFieldsToSend = false;
            if (optionalFields.Fields.Any() || optionalFields.RFields.Any())
            {
                var fieldDataRequest = builder.BuildFieldDataRequest(optionalFields, config);
                Comm.SendMessage(fieldDataRequest);
                hasOptionalFieldsToSend = true;
            }

            bool hasPicturesToSend = TrySendImagePicture(builder);

            if (hasOptionalFieldsToSend || hasPicturesToSend)
            {
                var instances = FDFormInstanceUtil.GetFormInstances(routeEntity, FDFormInstanceType.Optional, FormState.Closed);
                instances.ForEach(i => FDFormInstanceUtil.SetOptionalFormAsSent(i));
            }
        }

        private bool TrySendImagePicture(RequestBuilder builder)
        {
            return builder.TrySendImagePictures();
        }

        /// <summary>
        /// Copies each actual measure of the item into the planned value of the item with the same
        /// ItemId in dependent jobs. For example, a pickup actual of 4 becomes a planned 4 on the
        /// matching delivery. Measures without an actual value are skipped.
        /// </summary>
        public void ChangeDependentDeliveryMeasuresForItem(Item item)
        {
            if (item == null || item.ParentJob == null || !item.ParentJob.HasDependencies) return;

            item.ParentJob.DependentJobs.Where(j => j.Items.Any(i => i.ItemId == item.ItemId)).ForEach(j =>
            {
                var mirrorItem = j.Items.FirstOrDefault(i => i.ItemId == item.ItemId);
                if (mirrorItem != null)
                    item.Measures.MeasureItems.ForEach(m =>
                    {
                        var mirrorMeasure = mirrorItem.Measures.MeasureItems.FirstOrDefault(msr => msr.MeasureId == m.MeasureId);
                        if (mirrorMeasure != null)
                            if (m.ActualValue != null)
                            {
                                mirrorMeasure.PlannedValue = (Decimal)m.ActualValue;
                                DbService.Update(mirrorMeasure);
                            }
                    });
            });
        }

        /// <summary>
        /// The new stop's sequence is set up in one of two ways: it is shifted into place when
        /// insertStop is true, and otherwise placed before an existing stop.
        /// </summary>
        public void AddStopToRoute(IRoute route, Stop stopToAdd, RoutingStatus status, bool reportOdometer = false,
            bool addJobs = true, bool insertStop = false, bool sendManageRouteReq = true)
        {
            LogInfo("Start adding stop to route");
            if (stopToAdd == null || route == null) return;

            if (insertStop)
                ShiftSequenceFromStop(stopToAdd, true);
            else
                AddStopBeforeStop(route, stopToAdd, status);

            //must add stop to datamodel
            var prevInd = stopToAdd.Sequence > route.ServicedTrip.Stops.Count
                ? route.ServicedTrip.Stops.Count
                : stopToAdd.Sequence;
            // The index is clamped to the list size. For example, sequence 7 with 5 stops appends
            // at index 5, while sequence 2 inserts at index 2.
            route.ServicedTrip.Stops.Insert(prevInd, stopToAdd);
            stopToAdd.Status = status;

            DbService.InsertOrReplace(stopToAdd);

            // A wireless stop reports its creation with a STOPSTATUS "Create" message, and its
            // jobs are not added. Other stops add their jobs only when addJobs is set.
            if (stopToAdd.IsWirelessStop)
            {
                SetStatusForWirelessStop(stopToAdd, status, "Create", false,
                    reportOdometer);
            }
            else if (addJobs && stopToAdd.HasJobs)
            {
                stopToAdd.Jobs.ForEach(j => { AddJobToRoute(route, stopToAdd, j); });
            }

            SaveStop(stopToAdd);

            SetGeoStops(route);

            // ADDSTOPONROUTE goes first, and only for non-wireless stops when sendManageRouteReq
            // is set. ContinueWith runs the second step even if the first faults. The arrival
            // message awaited inside it is not awaited by this method.
            Task.Run(async () =>
            {
                if (sendManageRouteReq && !stopToAdd.IsWirelessStop)
                    await SendStopRequest(stopToAdd,
                        new MessageConfig(Commands.ADDSTOPONROUTE));
            }).ContinueWith(async t =>
            {
                if (status.NotPending())
                {
                    route.SelectedStop = stopToAdd;
                    if (status == RoutingStatus.BEGIN)
                    {
                        // MultiStopModification mode starts a BEGIN stop with
                        // STARTWORKTIMERCHANDISER. Other modes use ARRIVESTOP.
                        var command = Config.ApplicationInfo.ApplicationMode == ApplicationMode.MultiStopModification
                            ? Commands.STARTWORKTIMERCHANDISER
                            : Commands.ARRIVESTOP;
                        await SendStopRequest(stopToAdd, new MessageConfig(command));
                    }
                }
            });


            // The arrival time and timer are set on the calling thread after SaveStop, while the
            // background messages may still be pending.
            if (stopToAdd.IsStarted)
            {
                stopToAdd.ArrivedTime = DateTime.Now;
                TimeSpentAtStopUtil.StartTimer(stopToAdd, false);
            }

            EventUtil.PublishEvent(this, StopSequenceUpdateEvent);
        }

        #endregion
    }
}
