/*
 * Reconciles a trip's start depot, or an ad hoc stop, against the reconcile items it carries.
 * ReconcileStop is the entry point. A run first rebuilds ItemMap from every stop on the trip and
 * clears JobsWithExceptionedItems and ReconciledItems. It then walks the depot's job items and
 * pallet surrogate items, matching each one to a local item and updating and persisting that local
 * item. CheckJobsAndStops then closes out jobs and stops from what was recorded.
 * SendReconcileRequest reads the ReconciledItems list that the run filled, so it must come after
 * DoStartDepotReconciliation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.MessageBuilders;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Unity;

namespace Ralbebex.Mobile.Routing.Helpers
{
    public class StartDepotReconciler : IDepotReconciler
    {
        [Dependency] public IConfiguration Config { get; set; }
        [Dependency] public IUnityContainer Container { get; set; }
        [Dependency] public IRoutingService Routing { get; set; }
        [Dependency] public ILoggerService Logger { get; set; }
        [Dependency] public IRoutingDatabaseService DbService { get; set; }

        protected ReconcileItemMap ItemMap { get; set; }
        /// <summary>
        /// The key is the local job that gets closed. The value is the reconcile-side job, whose
        /// status CheckJobsAndStops reads to choose between a miss and an exception.
        /// </summary>
        protected Dictionary<Job, Job> JobsWithExceptionedItems { get; set; }

        public void ReconcileStop(Stop stop)
        {
            switch (stop.StopType)
            {
                case StopTypes.STARTDEPOT:
                {
                    // Outside 2020 mode reconciliation always runs; in 2020 mode it runs only when
                    // the configuration requires it.
                    if (!Config.Is2020Mode || Config.StartDepotReconciliationRequired)
                    {
                        DoStartDepotReconciliation(stop);

                        // The request is skipped only when all three hold: delivery mode is on,
                        // the stop has dependent stops, and none of the stop's items is a
                        // reconcile item.
                        if ((!Config.IsDeliveryMode || !stop.HasDependentStops) || stop.Items.Any(i => i.IsReconcileItem))
                            SendReconcileRequest(stop);
                    }

                    break;
                }
                case StopTypes.AdHoc:
                {
                    // Unlike a start depot, an ad hoc stop always sends its request once
                    // reconciliation is enabled.
                    if (Config.AdHocDepotDepartEnabled)
                    {
                        DoStartDepotReconciliation(stop);
                        SendReconcileRequest(stop);
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Holds the incoming reconcile items rather than the local ones, because these are what
        /// the request reports.
        /// </summary>
        private List<Item> ReconciledItems { get; set; }

        private void DoStartDepotReconciliation(Stop startDepot)
        {
            // BuildUp injects the container's dependencies into the new map before it is used.
            ItemMap = Container.BuildUp(new ReconcileItemMap());
            ItemMap.BuildItemMap(startDepot.ParentTrip.Stops);
            JobsWithExceptionedItems = new Dictionary<Job, Job>();
            ReconciledItems = new List<Item>();

            // Pallets are reconciled after the job items, and the job and stop checks run last,
            // once every item status is settled.
            if (startDepot.HasJobs)
            {
                startDepot.Jobs.ForEach(reconcileJob => { ReconcileItems(reconcileJob.Items, false); });
            }
            ReconcilePallets(startDepot);
            CheckJobsAndStops();
        }

        protected void ReconcileItems(List<Item> reconcileItems, bool servicedOnPallet)
        {
            foreach (var reconcileItem in reconcileItems)
            {
                // Incoming items with no local match fall through to the dependent-pickup handling
                // below.
                var item = ItemMap.GetMatchingItem(reconcileItem);
                if (item != null)
                {
                    if (Config.Is2020Mode)
                    {
                        // The adjustment is cloned before RemainingPcs changes so that it counts
                        // in the total. For example, 10 remaining pieces plus an adjustment total
                        // of -2 gives 8.
                        CloneAdjustment(item, reconcileItem);
                        item.RemainingPcs += item.GetAdjustmentTotal(false);
                        if (item.HasAdjustments)
                        {
                            DbService.InsertOrReplaceAll(item.Adjustments.AdjustmentList);
                        }
                    }
                    
                    // Only the first closed item of a job records that job; later ones are skipped
                    // by the ContainsKey check.
                    if (reconcileItem.Status == RoutingStatus.Closed)
                    {
                        item.ClosedDuringDepartReconcile = true;
                        Routing.SetExceptionForItem(item);

                        if (item.ParentJob != null && !JobsWithExceptionedItems.ContainsKey(item.ParentJob))
                        {
                            JobsWithExceptionedItems.Add(item.ParentJob, reconcileItem.ParentJob);
                        }
                    }
                    else if (!reconcileItem.Status.IsPending())
                    {
                        // Applies to any status that is neither closed nor pending. The incoming
                        // item's delivered count is set to its expected count.
                        reconcileItem.ActualPcs = reconcileItem.Pcs;

                        if (reconcileItem.HasMeasureChanges)
                        {
                            // Values are copied by index, so the local measure list must have at
                            // least as many entries, in the same order.
                            for (int i = 0; i < reconcileItem.Measures.MeasureItems.Count; i++)
                            {
                                item.Measures.MeasureItems[i].ActualValue = reconcileItem.Measures.MeasureItems[i].ActualValue;
                            }

                            DbService.InsertOrReplaceAll(item.Measures.MeasureItems);
                        }

                        // Only the pallet path passes true, so job-level items never get this
                        // flag.
                        if (servicedOnPallet && reconcileItem.PalletInfo != null)
                            reconcileItem.PalletInfo.ServicedOnPallet = true;
                    }

                    // Every matched item is recorded, pending ones included, and each local item
                    // is persisted once, whatever its status.
                    ReconciledItems.Add(reconcileItem);
                    DbService.Update(item);
                }
                else
                {
                    // An unmatched item can still close work: this happens when its parent is a
                    // closed pickup job with exactly one dependent job. All of that job's items
                    // are then closed and the job is recorded against the pickup job.
                    if (reconcileItem.ParentJob.HasDependencies &&
                        StopTypesUtil.IsPickup(reconcileItem.ParentJob.JobType) &&
                        reconcileItem.ParentJob.DependentJobs.Count == 1 &&
                        reconcileItem.ParentJob.Status == RoutingStatus.Closed)
                    {
                        var dependentJob = reconcileItem.ParentJob.DependentJobs.First();
                        dependentJob.Items.ForEach(i => i.Status = RoutingStatus.Closed);
                        if (!JobsWithExceptionedItems.ContainsKey(dependentJob))
                        {
                            JobsWithExceptionedItems.Add(dependentJob, reconcileItem.ParentJob);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the first incoming adjustment is cloned, re-keyed to the local item's Id; if there
        /// is none, the miss is only logged.
        /// </summary>
        protected void CloneAdjustment(Item item, Item reconcileItem)
        {
            if (reconcileItem.HasAdjustments)
            {
                item.AddAdjustment(reconcileItem.Adjustments.AdjustmentList[0].CloneAdjustment(item.Id));
            }
            else
            {
                Logger.Error("Missing adjustment for item {0} during reconcile", reconcileItem.Id);
            }
        }

        /// <summary>
        /// Only jobs whose items are all closed are finished. A job becomes a miss when its
        /// recorded reconcile-side job is OnSite; otherwise, including when that value is null, it
        /// becomes an exception. The HashSet completes each parent stop at most once.
        /// </summary>
        protected void CheckJobsAndStops()
        {
            var parentStops = new HashSet<Stop>();
            foreach (var job in JobsWithExceptionedItems.Keys) 
            {
                if (job.Items.All(i => i.Status == RoutingStatus.Closed)) 
                {
                    job.ClosedDuringDepartReconcile = true;
                    if (JobsWithExceptionedItems[job]?.Status == RoutingStatus.OnSite)
                    {
                        Routing.SetMissForJob(job);
                    }
                    else
                    {
                        Routing.SetExceptionForJob(job);
                    }
                    parentStops.Add(job.ParentStop);
                }
            }

            // We don't have status for stop per se, but we can do something similar in 2020
            // We can complete a delivery as checked in on departure reconiliation if all items across
            // all jobs with this stop as a parent have all satisfied status (ex and complete)
            // We use a minimal complete because order event processing is not necessary in the context
            // of a delivery depot (no previous events for delivery departures stops).
            if (Config.Is2020Mode) 
            {
                foreach (var stop in parentStops) 
                {
                    // A stop completes only when every job on it has a final status, not just the
                    // jobs closed here.
                    if (stop.Jobs.All(jb => jb.HasFinalStatus)) 
                    {
                        Routing.SetCompleteForStop(stop, false, false, false, null);
                    }
                }
            }
        }

        /// <summary>
        /// Items on every surrogate are reconciled as serviced on pallet, whether or not the
        /// surrogate is closed. The set of closed pallet IDs is created only when one is found.
        /// </summary>
        protected void ReconcilePallets(Stop depot)
        {
            if (depot.PalletSurrogates != null)
            {
                HashSet<string> closedPallets = null;
                foreach (var surrogate in depot.PalletSurrogates)
                {
                    if (surrogate.Status == RoutingStatus.Closed)
                    {
                        closedPallets ??= new HashSet<string>();
                        closedPallets.Add(surrogate.Pallet.PalletId);
                    }

                    ReconcileItems(surrogate.Items, true);
                }

                if (closedPallets != null)
                    ClosePallets(depot.ParentTrip, closedPallets);
            }
        }

        protected void ClosePallets(Trip trip, HashSet<string> palletIds)
        {
            // The same pallet appears as a surrogate on customer stops, so closing it at the depot
            // closes it on those stops too, matched by PalletId.
            foreach (Stop s in trip.Stops.Where(s => s.IsCustomerStop))
            {
                if (s.PalletSurrogates == null) continue;

                foreach (var surrogate in s.PalletSurrogates)
                {
                    if (palletIds.Contains(surrogate.Pallet.PalletId))
                    {
                        surrogate.Status = RoutingStatus.Closed;
                        surrogate.Pallet.ClosedDuringDepartReconcile = true;
                    }
                }
            }
        }

        protected void SendReconcileRequest(Stop stop)
        {
            // Sends the items collected by the most recent reconciliation run of this instance.
            ReconcileRequestBuilder.SendReconcileRequest(stop, ReconciledItems);
        }
    }
}
