/*
 * Drives an item's status change (complete, exception or reopen) through a chain of measure
 * confirmation, field-data forms, routing updates, job and stop follow-ups and odometer checks.
 * SetItemStatus is the entry point. It stores the caller's changed and unchanged callbacks in two
 * shared fields, may first send BEGIN for jobs, and then dispatches to a servicing method chosen
 * by the status and CompleteOption, or to the reconcile variants on a reconcile stop. Each step
 * runs in the submit callback of the previous form or page, and a cancel at any step ends in
 * ItemStatusUnchanged. Each stored callback fires at most once per SetItemStatus call, because
 * ItemStatusChanged and ItemStatusUnchanged clear it after use.
 */
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Dvir;
using Ralbebex.Mobile.FieldData;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.Persistence.FieldData.Utils;
using Ralbebex.Mobile.Persistence.FieldData;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.MessageBuilders;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Util;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Controls.Interfaces;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Dialogs;
using GARVEVEX.Foundation.Ui.Dialogs.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using Xamarin.Forms;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Ui.Views;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class ItemStatusUtil : ServiceUtil
    {
        /// <summary>
        /// The option's int value is stored with the item's last action. ALLITEMS and NoPrompt both
        /// complete the item and, once the job has no pending items, the job. FIRSTITEM only
        /// collects field data and leaves the status unchanged. LASTITEM completes the item and the
        /// job but has no rollback if the job change is refused. None selects no action in
        /// ServiceItem.
        /// </summary>
        public enum CompleteOption
        {
            ALLITEMS,
            FIRSTITEM,
            LASTITEM,
            // Completes all without the measure confirmation (the measures were just entered).
            NoPrompt,
            None
        }
        protected delegate void ItemOnPalletAction(Item item);
        /// <summary>
        /// Created lazily by the JobStatusUtil property on first use and reused after that.
        /// </summary>
        private JobStatusUtil _jobStatusUtil;

        /// <summary>
        /// Resolved from the container on every access rather than cached.
        /// </summary>
        public FieldDataUtil FDUtil => Container.Resolve<FieldDataUtil>();

        protected JobStatusUtil JobStatusUtil
        {
            get
            {
                if (_jobStatusUtil == null)
                    _jobStatusUtil = new JobStatusUtil(Container);
                return _jobStatusUtil;
            }
        }

        /// <summary>
        /// Set by SetItemStatus from the caller's callback. ItemStatusChanged runs it and then
        /// nulls it, so later calls in the same flow do nothing.
        /// </summary>
        protected Action _ItemStatusChanged { get; set; }

        protected Action _ItemStatusUnchanged { get; set; }

        /// <summary>
        /// Only the first call after SetItemStatus has an effect, because the field is nulled
        /// afterwards, and only that call checks whether the job's items are all finished. A call
        /// without an item, as ProcessCompleteItem makes, gets no job check, since
        /// CheckForAllItemsCompleted ignores a null job.
        /// </summary>
        void ItemStatusChanged(Item item = null)
        {
            if (_ItemStatusChanged != null)
            {
                _ItemStatusChanged();
                CheckForAllItemsCompleted(item?.ParentJob);
            }
            _ItemStatusChanged = null;
        }

        /// <summary>
        /// Runs the cancel or rejection callback once and clears it, so later calls do nothing.
        /// </summary>
        void ItemStatusUnchanged()
        {
                _ItemStatusUnchanged?.Invoke();
                _ItemStatusUnchanged = null;
        }

        /// <summary>
        /// Both callbacks start as no-ops, so a status-changed call made before any SetItemStatus
        /// still runs the job check.
        /// </summary>
        public ItemStatusUtil(IUnityContainer container) : base(container)
        {
            _ItemStatusChanged = () => { };
            _ItemStatusUnchanged = () => { };
        }

        public async Task SetItemStatus(Item item, RoutingStatus option,
                                        ItemStatusUtil.CompleteOption completeOption = ItemStatusUtil.CompleteOption.ALLITEMS,
                                        Action itemStatusChanged = null, Action itemStatusUnchanged = null)
        {
            if (item == null)
                return;
            // Both callbacks are replaced on every call, so a second SetItemStatus made before the
            // first flow finishes overwrites the first caller's callbacks.
            _ItemStatusChanged = itemStatusChanged ?? (() => { });
            _ItemStatusUnchanged = itemStatusUnchanged ?? (() => { });

            // The stamp is set up front, before any form or page is shown.
            item.TStamp = DateTime.Now;

            // Reconcile stops skip the BEGIN handling and use the reconcile servicing paths.
            if (item.ParentStop.IsReconcileStop)
            {
                await ReconcileItem(option, item);
                return;
            }
            // This is an exact type match, so objects of a type derived from Item skip the BEGIN
            // step and go straight to servicing.
            if (item.GetType() == typeof(Item))
            {
                List<Job> jobList = null;
                // With first-stop timing, only the item's own job is started, and only if its
                // BEGIN is unsent. With first-item timing, the next branch replaces this list with
                // every job on the stop whose BEGIN is unsent, for example 2 of 3 jobs.
                if (!item.ParentJob.IsBeginMessageAlreadySent && Config.JobServiceTime == CaptureJobServiceTime.WhenFirstStopCompletedOrExceptioned)
                    jobList = new List<Job> { item.ParentJob };
                if (Config.JobServiceTime == CaptureJobServiceTime.WhenFirstItemCompletedOrExceptioned)
                    jobList = item.ParentJob.ParentStop.Jobs.Where(j => !j.IsBeginMessageAlreadySent).ToList();
                if (jobList != null && jobList.Any())
                {
                    // Servicing is passed as the continuation, so the item is serviced only from
                    // within the BEGIN status flow.
                    await JobStatusUtil.SetJobsStatusAsync(jobList, RoutingStatus.BEGIN, async () => await ServiceItem(option, completeOption, item), 0);
                    return;
                }
            }

            // Reached when no job needs BEGIN, including when the BEGIN list is empty.
            await ServiceItem(option, completeOption, item);
        }

        /// <summary>
        /// Only COMPLETE and EXCEPTION are handled on a reconcile stop. Other statuses do nothing
        /// and fire no callback.
        /// </summary>
        private async Task ReconcileItem(RoutingStatus option, Item item)
        {
            switch (option)
            {
                case RoutingStatus.COMPLETE:
                    // Recorded as ALLITEMS whatever option the caller passed.
                    Routing.UpdateLastActionForItem(item, option, (int)ItemStatusUtil.CompleteOption.ALLITEMS);
                    await CompleteReconcileItem(item);
                    break;
                case RoutingStatus.EXCEPTION:
                    await ExceptionReconcileItem(item);
                    break;
            }
        }

        private async Task ServiceItem(RoutingStatus option, ItemStatusUtil.CompleteOption completeOption, Item item)
        {
            // The action is recorded before any form is shown, so it is stored even if the user
            // cancels later.
            Routing.UpdateLastActionForItem(item, option, (int)completeOption);
            switch (option)
            {
                case RoutingStatus.COMPLETE:
                    switch (completeOption)
                    {
                        case ItemStatusUtil.CompleteOption.ALLITEMS:
                            await ServiceCompleteItem(item);
                            break;
                        case ItemStatusUtil.CompleteOption.FIRSTITEM:
                            await ServiceFirstCompleteItem(item);
                            break;
                        case ItemStatusUtil.CompleteOption.LASTITEM:
                            await ServiceLastCompleteItem(item);
                            break;
                        // None and any other unlisted option reach no case and do nothing here.
                        case ItemStatusUtil.CompleteOption.NoPrompt:
                            await ServiceCompleteItem(item, false);
                            break;
                    }
                    break;
                case RoutingStatus.EXCEPTION:
                    await ServiceExceptionItem(item);
                    break;
                case RoutingStatus.REOPENED:
                    await ServiceReopenedItem(item);
                    break;
            }
        }

        private async Task CompleteReconcileItem(Item item)
        {
            // The busy state is captured now because showing the form may change it, and the
            // submit callback restores it.
            var (isBusy, busyTitle) = (progressIndicator.IsBusy, progressIndicator.CurrentTitle);
            var fdId = IdentifyCompleteFd(item);
            await FDUtil.ShowItemFD(item, fdId, async () =>{
                if (isBusy)
                    SetBusy(busyTitle);
                // The routing update runs off the calling thread, and the job status is reconciled
                // only after it finishes.
                await Task.Run(() => Routing.SetCompleteForItem(item));
                UpdateReconcileJobStatus(item, () => ItemStatusChanged(item));
            },
                    ItemStatusUnchanged, isBusy);
        }

        /// <summary>
        /// The chain runs the confirm-measure page, then the item field-data form, then the item
        /// task, then the job step once the job has no pending items. Passing null tasks, as
        /// FIRSTITEM does, leaves only FieldDataCollected set and the changed callback fired.
        /// </summary>
        private async Task ProcessCompleteItem(Item item, Func<Task> serviceItemTask, Func<Task> serviceJobTask, bool okToConfirmMeasure)
        {
            await Task.Run(() => 
            {
                // This flag only decides whether the first measure's value is saved for restoring
                // on cancel. Whether the confirm page appears is decided by ConfirmExpectedMeasure
                // from ManualPromptOnMeasure.
                bool confirmMeasure = okToConfirmMeasure && Config.Is2020Mode && (item.Measures?.HasMeasures ?? false);
                Measure cnfMeasure = null;
                decimal? initMeasureActVal = null;
                if (confirmMeasure)
                {
                    // Only the first measure is snapshotted, and its value is put back if the item
                    // form is cancelled.
                    initMeasureActVal = (cnfMeasure = item.Measures.MeasureItems.First()).ActualValue;
                }
                // The busy state is read before the confirm page, which hides the indicator, and
                // is re-applied when the item form is submitted.
                var isBusy = progressIndicator.IsBusy;
                var busyTitle = progressIndicator.CurrentTitle;
                ConfirmExpectedMeasure(item, item.ManualPromptOnMeasure, async () =>
                {
                    await FDUtil.ShowItemFD(item, IdentifyCompleteFd(item), async () =>
                    {
                        if (isBusy)
                            SetBusy(busyTitle);

                        item.FieldDataCollected = true;
                        if (serviceItemTask != null)
                            await serviceItemTask();
                        // Called without an item, so no all-finished job check runs here, and it
                        // consumes the changed callback before the job step.
                        ItemStatusChanged();
                        // Example: a job with items A (complete) and B being completed has no
                        // pending items once B is set complete above, so the job step runs.
                        if (serviceJobTask != null && JobHasNoPendingItems(item.ParentJob))
                        {
                            // In 2020 mode the job completion form replaces serviceJobTask, so
                            // that task's rejection rollback does not apply.
                            if (Config.Is2020Mode)
                                await FDUtil.ShowJobFD(item.ParentJob, "On_Complete", async () =>
                                {
                                    await Task.Run(() => Routing.SetCompleteForJob(item.ParentJob));
                                    await CheckOdometerIfJobsComplete(item);
                                });
                            else
                                serviceJobTask();
                        }
                    }, () =>
                    {
                        // Cancel path: restore the snapshotted measure value, then report no
                        // change.
                        if (confirmMeasure)
                            cnfMeasure.ActualValue = initMeasureActVal;
                        ItemStatusUnchanged();
                    }, isBusy);
                }, ItemStatusUnchanged);
            });
        }

        private async Task ServiceFirstCompleteItem(Item item)
        {
            // With no item or job task, field data is collected but the item keeps its status.
            await ProcessCompleteItem(item, null, null, true);
        }

        private async Task ServiceLastCompleteItem(Item item)
        {
            // The measure snapshot is kept only when the item has a purpose that enables scan
            // completion. An empty PurposeId turns it off.
            bool confirmMeasure = !String.IsNullOrEmpty(item.PurposeId) && PurposeMap.GetById(item.PurposeId).ScanCompletesItemEnabled;
            Func<Task> serviceItemTask = async () => await Task.Run(() => Routing.SetCompleteForItem(item));
            Func<Task> serviceJobTask = async () =>
            {
                // Job completion here has no rejection callback, so nothing is rolled back if it
                // is refused.
                await Task.Run(() => JobStatusUtil.SetJobStatus(item.ParentJob, RoutingStatus.COMPLETE, () => { }));
                await CheckOdometerIfJobsComplete(item);
            };
            await ProcessCompleteItem(item, serviceItemTask, serviceJobTask, confirmMeasure);
        }

        public async Task ServiceCompleteItem(Item item, bool confirmMeasure = true)
        {
            // UNKNOWN and MinValue mark that serviceItemTask never ran, so the rejection callback
            // restores status and stamp only when both were captured.
            var previousStatus = RoutingStatus.UNKNOWN;
            var previousTstamp = DateTime.MinValue;
            Func<Task> serviceItemTask = async () => {
                // Captured just before the item is set complete, so a refused job completion can
                // put the item back.
                previousStatus = item.Status;
                previousTstamp = item.TStamp;
                await Task.Run(() => Routing.SetCompleteForItem(item)); 
            };
            Func<Task> serviceJobTask = async () =>
            {
                // The second callback runs when the job status change is not applied. It reverts
                // the item and reports no change.
                await JobStatusUtil.SetJobStatus(item.ParentJob, RoutingStatus.COMPLETE, () => { }, 
                    ()=>
                        {
                            if(previousStatus != RoutingStatus.UNKNOWN && previousTstamp != DateTime.MinValue)
                            {
                                item.Status = previousStatus;
                                item.TStamp = previousTstamp;
                            }
                            ItemStatusUnchanged();
                        });
                await CheckOdometerIfJobsComplete(item);
            };
            await ProcessCompleteItem(item, serviceItemTask, serviceJobTask, confirmMeasure);
        }

        /// <summary>
        /// Resolved on every access.
        /// </summary>
        private IProgressIndicator progressIndicator => Resolver.Resolve<IProgressIndicator>();

        /// <summary>
        /// Hides the indicator if it is shown and returns whether it was, so a later submit can
        /// show it again.
        /// </summary>
        private (bool wasBusy, string busyTitle) DisableBusyIfNeeded()
        {
            var wasBusy = progressIndicator.IsBusy;
            if (wasBusy)
                progressIndicator.SetBusy(false);
            return (wasBusy, progressIndicator.CurrentTitle);
        }

        private void SetBusy(string title)
        {
            progressIndicator.SetBusy(true, title);
        }

        /// <summary>
        /// When not in 2020 mode, when the item has no measures, or when skip is set, onSubmit runs
        /// immediately on the calling thread. Otherwise the indicator is hidden while the confirm
        /// page is open and restored on submit, while cancel leaves it hidden. A null item invokes
        /// neither callback.
        /// </summary>
        public void ConfirmExpectedMeasure(Item item, bool skip, Action onSubmit = null, Action onCancel = null)
        {
            if (item == null)
                return;

            if (!Config.Is2020Mode || !(item.Measures?.HasMeasures ?? false) || skip)
            {
                onSubmit?.Invoke();
                return;
            }

            var busyStatus = DisableBusyIfNeeded();
            var confirmMeasurePage = ConfirmMeasurePage.Resolve(Container, item, () =>
                        {
                            if (busyStatus.wasBusy)
                                SetBusy(busyStatus.busyTitle);

                            onSubmit?.Invoke();
                        }, onCancel);

            // The page is launched on the main thread, so this method can be called from inside
            // Task.Run, as ProcessCompleteItem does.
            Navigation.LaunchPageOnMainThread(confirmMeasurePage);
        }

        //Adjusted for Multi-Pallet since for a stop with a single job, all items' statuses changed to COMP 
        // after scanning dock door pallet items do not remove from left off list 
        // adjusted for this edge case checking if lastPendingItem is same as item

        private bool JobHasNoPendingItems(Job job, Item lastPendingItem = null)
        {
            // Example: for job items X (complete) and Y (pending) with lastPendingItem Y, Y is
            // excluded and the result is true.
            var items = lastPendingItem != null ? job?.Items.Where(i => i != lastPendingItem) : job?.Items;
            if(items == null)
            {
                // No job means there are no items to inspect, and that is reported as false.
                return false;
            }
            // An empty item list yields true, because All over no elements is true.
            return items.All(i => i.Status != RoutingStatus.PENDING);
        }

        /// <summary>
        /// Only pallet surrogates are expanded. Any other item is ignored and the action never
        /// runs.
        /// </summary>
        private void ProcessPalletItems(Item item, ItemOnPalletAction action)
        {
            if (item is PalletSurrogate ps)
            {
                ps.Items.ForEach((i) => {
                    // Each contained item is flagged as serviced on the pallet and takes the
                    // pallet's scanned state before the action sees it.
                    i.PalletInfo.ServicedOnPallet = true;
                    // issue with scan completing itemfield data for pallt
                    i.IsScanned = ps.IsScanned;
                    action(i);
                });
            }
        }

        private async Task ExceptionReconcileItem(Item item)
        {
            // Cancel reports no change. Submit sets the item to exception and then reconciles the
            // job.
            await FDUtil.ShowItemFD(item, "On_Exception", async () => {
                await Task.Run(() => Routing.SetExceptionForItem(item));
                UpdateReconcileJobStatus(item, () =>
                    {
                        ItemStatusChanged(item);
                        // Matching items in dependent jobs get the exception with the
                        // depart-reconcile flag set.
                        SetDependentItemsStatus(item, RoutingStatus.EXCEPTION, true);
                    });
            },
                    ItemStatusUnchanged);
        }

        private void UpdateReconcileJobStatus(Item item, Action onDone = null)
        {
            // There is nothing to decide until every item of the job is finished, but the callback
            // still runs.
            if (item.ParentJob == null || !item.ParentJob.HasAllItemsCompleted)
            {
                onDone?.Invoke();
                return;
            }
            // Any completed item makes the job complete. For example, items complete, exception
            // and exception give COMPLETE, while all exceptions give EXCEPTION.
            var status = item.ParentJob.Items.Any(i => i.Status == RoutingStatus.COMPLETE) ?
                                                RoutingStatus.COMPLETE : RoutingStatus.EXCEPTION;
            if (!Config.Is2020Mode)
            {
                var isBusy = progressIndicator.IsBusy;
                // If the job update is refused, the item goes back to PENDING and no change is
                // reported.
                JobStatusUtil.SetJobStatus(item.ParentJob, status, 
                                        () =>
                                        {
                                            onDone?.Invoke();
                                        },
                                        () => 
                                        {
                                            item.Status = RoutingStatus.PENDING;
                                            ItemStatusUnchanged();
                                        });
            }
            else
            {
                // In 2020 mode the status is assigned directly after the callback, without going
                // through JobStatusUtil.
                onDone?.Invoke();
                item.ParentJob.Status = status;
            }
        }

        public void CheckForAllItemsCompleted(Ralbebex.Mobile.Routing.Model.Models.Job parentJob)
        {
            // On iOS nothing happens. Elsewhere, a job with all items completed sends the user
            // back to the job list on the main thread.
            if (!ExtDevice.iOS && (parentJob?.HasAllItemsCompleted ?? false))
                Device.BeginInvokeOnMainThread(() => Navigation.ReturnToPage<JobListPage>(false));
        }

        /// <summary>
        /// Copies the status onto items with the same ItemId in dependent jobs. Statuses other than
        /// COMPLETE and EXCEPTION only set the reconcile flag.
        /// </summary>
        private void SetDependentItemsStatus(Item item, RoutingStatus status, bool closedDuringDepartReconcile = false)
        {
            var parentJob = item.ParentJob;
            if (parentJob == null)
                return;
            var dependentJobs = parentJob.DependentJobs;
            if (dependentJobs == null)
                return;

            dependentJobs
                .SelectMany(dj => dj.Items.Where(i => i.ItemId == item.ItemId))
                .ToList()
                .ForEach(i =>
                {
                    i.ClosedDuringDepartReconcile = closedDuringDepartReconcile;
                    switch (status)
                    {
                        case RoutingStatus.COMPLETE:
                            Routing.SetCompleteForItem(i);
                            break;
                        case RoutingStatus.EXCEPTION:
                            Routing.SetExceptionForItem(i);
                            break;
                    }
                });
        }

        /// <summary>
        /// The flow is the item's exception form, then, once every item of the job is finished, a
        /// job form chosen by whether all items are exceptions, then dependent jobs, stops and
        /// JOBCMPL. Cancelling a job form restores the item through RestoreUtil and reports no
        /// change.
        /// </summary>
        private async Task ServiceExceptionItem(Item item)
        {
            var parentJob = item.ParentJob;

            void RestoreItem(Item i)
            {
                var restoreUtil = new RestoreUtil(Container);
                restoreUtil.RestoreItems(new List<Item> { i }, false);
                ItemStatusUnchanged();
            }

            async Task ShowJobCompleteFd()
            {
                await FDUtil.ShowJobFD(parentJob, "On_Complete", async () =>
                {
                    await Task.Run(() => Routing.SetCompleteForJob(parentJob));
                    await CheckOdometerIfJobsComplete(item);
                }, () => RestoreItem(item));
            }

            await FDUtil.ShowItemFD(item, "On_Exception", async () =>
            {
                await Task.Run(() => Routing.SetExceptionForItem(item));
                // While the job still has unfinished items, only the item changes.
                if (parentJob == null || !parentJob.HasAllItemsCompleted)
                {
                    ItemStatusChanged();
                    return;
                }
                // If all items are exceptions, set job exception
                if (parentJob.Items.All(i => i.Status == RoutingStatus.EXCEPTION))
                {
                    await FDUtil.ShowJobFD(parentJob, "On_Exception", async () =>
                    {
                        // With the reconcile exception menu, an all-exception job is still closed
                        // through the job completion form after its exception form.
                        if (Config.ShowException == ShowExceptionMenu.RECONCILE)
                        {
                            await ShowJobCompleteFd();
                        }
                        else
                        {
                            await Task.Run(() => Routing.SetExceptionForJob(parentJob));
                            await CheckOdometerIfJobsComplete(item);
                        }
                    }, () => RestoreItem(item));
                }
                else
                {
                    await ShowJobCompleteFd();
                }

                // parentJob is non-null here because of the earlier return, and its current status
                // is copied to the dependent items.
                SetDependentItemsStatus(item, parentJob.Status);
                parentJob?.DependentJobs?.ForEach(job =>
                {
                    // Finished dependent jobs are closed as exception, or as complete under the
                    // reconcile menu setting.
                    if (job.HasFinishedAllItems)
                    {
                        if (Config.ShowException != ShowExceptionMenu.RECONCILE)
                            Routing.SetExceptionForJob(job);
                        else
                            Routing.SetCompleteForJob(job);
                    }
                    // When every job on the dependent job's stop is complete or exception, the
                    // stop's MWA flag is cleared.
                    if (job.ParentStop.Jobs.All(j =>
                            j.Status == RoutingStatus.COMPLETE ||
                            j.Status == RoutingStatus.EXCEPTION))
                    {
                        Routing.SetMWAForStop(job.ParentStop, false);
                    }
                });

                // JOBCMPL is sent once per job. It is skipped if already sent or if any item is
                // still pending.
                if (!parentJob.IsCompleteMessageAlreadySent && !parentJob.Items.Where(i => i.Status == RoutingStatus.PENDING).Any())
                    await Routing.SendJobRequest(parentJob, new MessageConfig(Commands.JOBCMPL));

                // This does nothing if CheckOdometerIfJobsComplete already consumed the changed
                // callback.
                ItemStatusChanged();
            }, ItemStatusUnchanged);

        }

        private async Task ServiceReopenedItem(Item item)
        {
            // Uses the same stop selection as reopening several selected items.
            await ReopenItems(new List<Item> { item });
        }

        /// <summary>
        /// Adds items to a stop already cloned from their original stop. A job missing from that
        /// stop is cloned as PENDING, and the item that triggered the clone is queued and copied
        /// after the loop through jobMap. Items whose job is found are cloned straight into it.
        /// </summary>
        async Task ReopenItemsOnExistingStop(Stop stop, List<Item> items, Action<int, int> progressAction = null)
        {
            if (items?.Any() == true)
            {
                await Task.Run(() =>
                {
                    var replicator = new StopReplicator();
                    var jobMap = new StopReplicator.OldJobToNewJobMap();
                    
                    // create base job mapping dictionary of existing stop
                    // jobs in new stop will be mapped to job in existing stop

                    var existingJobMap = stop.Jobs.ToDictionary(j => j.JobId, j => j);
                    
                    var palletFactory = Container.BuildUp(new PalletSurrogateFactory(stop.ParentTrip));
                    var itemsToNewJobs = new List<Item>();

                    // Progress is reported before each item, so the calls run from (1, n) to (n,
                    // n).
                    var finished = 1;
                    items.ForEach(i =>
                    {
                        Logger.Information("Reopening item '" + i.ItemId + "' on existing stop '" +
                                            stop.StopId + "', original stop '" + stop.OriginalStopId + "'");
                        progressAction?.Invoke(finished, items.Count);
                        if (!existingJobMap.TryGetValue(i.ParentJob.JobId, out var newJob))
                        {
                            newJob = (jobMap.AddClonedJobToStop(stop, i.ParentJob,RoutingStatus.PENDING));
                            
                            // Recorded under the clone's JobId, so later items whose parent job
                            // has that id use the clone directly.
                            existingJobMap.Add(newJob.JobId, newJob);
                            itemsToNewJobs.Add(i);

                        }
                        else
                        {   // if pallet item on stop, existing pallet may be updated
                            replicator.CloneItemToJob(i, newJob, palletFactory, true);
                        }
                        // The source item is marked reopened whichever branch cloned it.
                        Routing.SetReopenForItem(i);
                        finished++;
                    });

                    // add items that had jobs not on stop
                    replicator.CloneItemsToJobs(itemsToNewJobs, jobMap, palletFactory, true);

                    // add pallets to stop
                    if (palletFactory.Surrogates?.Any() == true)
                    {
                        // Merged by PalletId with any existing surrogates, with a null list
                        // treated as empty.
                        stop.PalletSurrogates = (stop.PalletSurrogates ?? Enumerable.Empty<PalletSurrogate>()).Union(palletFactory.Surrogates, (p) => p.PalletId).ToList();
                    }

                    // The notification and save happen once, after all items are added.
                    Routing.NotifyReopenItemOnExistingStop(stop);
                    Routing.SaveStop(stop);

                });
            }
        }

        /// <summary>
        /// Reopen items that have been selected.  There are two pathways depending on whether
        /// the user is reopening items that have already been reopened or for the first time.
        /// 
        /// Items already been reopened:  If the user reopens an item on the original stop and
        /// another previously selected item has already been reopened, the item will get
        /// added to the previously reopened stop, as a whole.  This will include items that
        /// were not selected.
        /// 
        /// Items not already being reopened:  If none of the selected items have been reopened
        /// before, a new stop will be copied from the original stop.  The items will be replicated
        /// properly so that all items that were not selected are not reopened on the new stop.
        /// </summary>
        /// <param name="items"></param>
        /// <param name="progressAction"></param>
        /// <returns></returns>
        public async Task ReopenItems(List<Item> items, Action<int, int> progressAction = null)
        {
            // Requires a non-empty list, and the first item's stop decides the target. If that
            // stop is itself a clone, its OriginalStopId points back to the source stop, so
            // repeated reopens target the same original.
            var targetStopId = items[0].ParentStop.OriginalStopId ?? items[0].ParentStop.StopId;
            
            // Only a pending customer stop on the same trip, cloned from that original, is reused.
            Stop newStop = items[0].ParentTrip.Stops
                                .Where(s => s.IsCustomerStop && s.Status.IsPending())
                                .FirstOrDefault(s => s.OriginalStopId == targetStopId);

            if (newStop == null)
            {
                Logger.Information("Creating new cloned stop from original stop '" + items[0].ParentStop.StopId + "'");
                await ReopenItemsOnNewStop(items, progressAction);
                return;
            }

            await ReopenItemsOnExistingStop(newStop, items, progressAction);
        }

        public async Task ReopenItemsOnNewStop(List<Item> items, Action<int, int> progressAction = null)
        {
            if (items?.Any() == true)
            {
                await Task.Run(() =>
                {
                    var replicator = new StopReplicator();
                    // The first item's stop is the source, and only the given items are reopened
                    // on the new stop.
                    var newStop = replicator.CreateNewStop(items[0].ParentStop, items, true);

                    var finished = 1;
                    items.ForEach(item =>
                    {
                        progressAction?.Invoke(finished, items.Count);
                        Logger.Information("Reopening item '" + item.ItemId + "' on new cloned stop '" +
                                            newStop.StopId + "'");
                        Routing.SetReopenForItem(item);
                        finished++;
                    });
                });
            }
        }

        /// <summary>
        /// Example: with item-level scan keys, a scanned item on a pickup or delivery job gets
        /// On_Complete, while an unscanned item, or one on another job type, gets
        /// On_ManualComplete. Without item-level scan keys, every item gets On_Complete.
        /// </summary>
        public string IdentifyCompleteFd(Item item)
        {
            if (Config.ScanKey.Undefined || !Config.ScanKey.IsItemLevel)
            {
                return "On_Complete";
            }
            if (item.IsScanned && item.ParentJob != null)
            {
                if (item.ParentJob.JobType.IsPickup()) 
                {
                    return "On_Complete";
                }
                else if (item.ParentJob.JobType.IsDelivery()) 
                {

                    return "On_Complete";
                }
            }
            return "On_ManualComplete";
        }

        /// <summary>
        /// After the post-trip safety check, and only if every stop is complete, this runs the
        /// scorecard, the end odometer and the end-of-trip form, ends the trip off the main thread
        /// and pops to the root page.
        /// </summary>
        private void TryEndTrip(Item item)
        {
            var trip = item.ParentTrip;
            var route = trip.ParentRoute;
            var util = new RouteUtil(Container);
            util.CheckForPostTripSafetyCheck(route, () =>
            {
                if (trip.HasAllStopsCompleted)
                {
                    var checkOd = OdometerUtil.CheckEndTrip(Config);
                    ScoreCardUtil.OpenScoreCard(() =>
                    {
                        OdometerService.CheckOdometer(checkOd, Localization.GetString("Odometer_End"), async () =>
                        {
                            await FDUtil.ShowRouteFD(route, "On_EndOfTrip", async () =>
                            {
                                await Task.Run(() => RouteUtil.EndTrip(Routing, route, checkOd, false));
                                Device.BeginInvokeOnMainThread(async () => await Navigation.PopToRootAsync());
                            });
                        });
                    });
                }
            }, null);
        }

        private async Task CheckOdometerIfJobsComplete(Item item)
        {
            // 2020 mode skips the stop odometer check and only reports the change.
            if (Config.Is2020Mode)
            {
                ItemStatusChanged();
                return;
            }
            // Until every job on the stop has a final status, nothing is reported here.
            if (item.ParentStop.Jobs.All(j => j.HasFinalStatus))
            {
                CompleteStopAndCheckOdometer(item);
                ItemStatusChanged();
            }
        }

        public void CompleteStopAndCheckOdometer(Item item)
        {
            // Whether an odometer reading is needed comes from the stop and the configuration.
            var reportOdometer = OdometerUtil.CheckOnCompleteStop(item.ParentStop, Config);
            OdometerService.CheckOdometer(reportOdometer, Formatter.GetStopOdometerLabel(item.ParentTrip.ParentRoute, "Odometer_End"), () => { });
        }

        /// <summary>
        /// On submit of the stop completion form, the stop is completed and then the end-of-trip
        /// chain is tried.
        /// </summary>
        private Task CheckForFdOnCompleteStop(Item item, bool reportOdometer = false)
        {
            return FDUtil.ShowStopFD(item.ParentStop, "On_Complete", async () =>
            {
                //completed stop
                await Task.Run(() => Routing.SetCompleteForStop(item.ParentStop, reportOdometer, false));
                TryEndTrip(item);
            });
        }

        /// <summary>
        /// Returns true for every item and configuration.
        /// </summary>
        public static bool ItemCompleteEnabled(Item item, IConfiguration config)
        {
            return true;
        }

        /// <summary>
        /// In 2020 mode, manual complete is allowed when the stop needs no scan, the item has no
        /// purpose, or its purpose doesn't require scanning items. Otherwise it is allowed when
        /// scanning isn't required, or else when the configuration allows the scan-required prompt.
        /// </summary>
        public static bool ItemManualCompleteEnabled(Item item)
        {
            var config = Resolver.Resolve<IConfiguration>();
            if (config.Is2020Mode)
            {
                return !item.ParentStop.ScanRequired || String.IsNullOrEmpty(item.PurposeId) || !PurposeMap.GetById(item.PurposeId).ScanItemsRequired;
            }
            else if (!config.ScanRequired)
                return true;

            return config.ScanRequiredPrompt;
        }

        // multiple FD on checked items not allowed workflows
        public bool CheckedItemsContainsFD(List<Ralbebex.Mobile.Routing.Model.Models.Item> checkedItems, Func<Item, bool> hasFd, bool checkSingleItem = false)
        {
            // A single item is checked only when checkSingleItem is set, and an empty list returns
            // false.
            if (checkedItems.Count > 1 || (checkedItems.Count == 1 && checkSingleItem))
            {
                // A single item with draft form data gets its own toast. A single item without
                // drafts falls through to the hasFd check.
                if (checkedItems.Count == 1 &&
                        checkedItems.First().HasDrafts(FDFormInstanceType.FormData))
                {
                    new Toast("Common_LastItemContainsDraftFD").Show();
                    return true;
                }
                else foreach (var item in checkedItems)
                    {
                        if (hasFd(item))
                        {
                            new Toast("Common_CheckedItemsContainsFD").Show();
                            return true;
                        }
                    }
            }

            return false;
        }

        // multiple FD on checked items not allowed workflows

        public bool CheckedItemsContainsFD(List<ItemTierModel> checkedItems, Func<Item, bool> hasFd)
        {
            // This overload never checks a single item and posts its toast on the main thread.
            if (checkedItems.Count > 1)
            {
                foreach (var item in checkedItems)
                {
                    if (hasFd(item.Item))
                    {
                        Device.BeginInvokeOnMainThread(() => new Toast("Common_CheckedItemsContainsFD").Show());
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
