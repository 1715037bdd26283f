/*
 * Builds reconcile jobs on a depot stop by cloning item-bearing jobs from the trip's other stops
 * onto the depot, then saves the depot through the routing service. CheckStop is the entry point:
 * it ignores stops not flagged as reconcile stops and picks either the 2020-mode path or the older
 * delivery path. In 2020 mode an item checker decides which items qualify and a stop filter
 * decides which customer stops are copied. Items on intact pallets are also gathered into pallet
 * surrogates, and barcodes of items left out are collected on the depot so they can be ignored
 * there. The older path clones every delivery job between the reconcile stop and the next depot,
 * numbering jobs and items as it goes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Actions;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Unity;

namespace Ralbebex.Mobile.Routing.Helpers
{
    public class ReconcileStopBuilder
    {
        /// <summary>
        /// These properties are filled by Unity property injection, so they stay null on an
        /// instance created with new that is never built up.
        /// </summary>
        [Dependency]
        public IConfiguration Config { get; set; }

        [Dependency]
        public IUnityContainer Container { get; set; }

        [Dependency]
        public IRoutingService Routing { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }

        [Dependency]
        public IReconcileService Reconcile { get; set; }

        public void CheckStop(Stop stop)
        {
            if (stop.IsReconcileStop)
            {
                // Config.Is2020Mode alone chooses the builder; the stop type is checked only
                // inside each path.
                if (Config.Is2020Mode) Check2020Stop(stop);
                else CheckDeliveryStop(stop);
            }
        }

        /// <summary>
        /// Runs only for stops other than the final depot when BuildReconcileList is set, and only
        /// on a stop with no jobs yet, so a filled stop is never rebuilt. If no later start or
        /// final depot exists, nothing is added and nothing is saved.
        /// </summary>
        protected void CheckDeliveryStop(Stop stop)
        {
            if (stop.StopType != StopTypes.FINALDEPOT && Config.BuildReconcileList)
            {
                if (!stop.HasJobs)
                {
                    // The first later start or final depot in list order bounds the range. For
                    // example, a reconcile stop at sequence 1 and a final depot at 7 copy from
                    // stops 2 through 6.
                    Stop final = stop.ParentTrip.Stops.Where(s => s.Sequence > stop.Sequence).FirstOrDefault(s => s.StopType == StopTypes.FINALDEPOT || s.StopType == StopTypes.STARTDEPOT);
                    if (final != null)
                    {
                        Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_RECONCILE_DEPARTURE);
                        AddReconcileItems(stop, final.Sequence);
                        return;
                    }
                }
                else
                {
                    Logger.Warning("BuildReconcileList enabled but depot already has jobs");
                }
            }
        }

        /// <summary>
        /// A start depot gets departure items when start-depot reconciliation or load confirmation
        /// is on. A final depot gets arrival items only when CreateReconcileItems is set and the
        /// driver can receive. An ad hoc depot follows its own ReconcileType, and every other stop
        /// type is ignored.
        /// </summary>
        protected void Check2020Stop(Stop stop)
        {
            switch (stop.StopType)
            {
                case StopTypes.STARTDEPOT:
                    if (Config.StartDepotReconciliationRequired || Config.ConfirmLoad.IsEnabled()) Add2020DepartReconcileItems(stop);
                    return;
                case StopTypes.FINALDEPOT:
                    if (Config.CreateReconcileItems && Resolver.Resolve<IDriverOptionsService>().GetDriverOptions().CanReceive)
                    {
                        Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_RECONCILE_ARRIVAL);
                        Add2020ArriveReconcileItems(stop);
                    }
                    return;
                case StopTypes.ADHOCDEPOT:
                    // An ad hoc depot whose ReconcileType is neither Arrival nor Departure gets no
                    // items.
                    if (stop.ReconcileType == ReconcileType.Arrival) Add2020ArriveReconcileItems(stop);
                    else if (stop.ReconcileType == ReconcileType.Departure) Add2020DepartReconcileItems(stop);
                    return;
                default:
                    return;
            }
        }

        protected void Add2020DepartReconcileItems(Stop depot)
        {
            DepartReconcileItemChecker itemChecker = new DepartReconcileItemChecker(Config);
            Add2020DepotReconcileItems(depot, itemChecker, DepartReconcileStopFilter);
        }

        /// <summary>
        /// Intermediate depots take only stops with a final status that are not transferred; other
        /// depots take any stop that is not transferred.
        /// </summary>
        public void Add2020ArriveReconcileItems(Stop depot)
        {
            ArrivalReconcileItemChecker itemChecker = new ArrivalReconcileItemChecker(Config);
            if (depot.IsIntermediateDepot)
            {
                Add2020DepotReconcileItems(depot, itemChecker, AdHocDepotArriveFilter);
            }
            else
            {
                Add2020DepotReconcileItems(depot, itemChecker, AnyNotTransferredStopFilter);
            }
        }

        protected bool AnyNotTransferredStopFilter(Stop stop)
        {
            return !stop.Status.IsTransferred();
        }

        protected bool AdHocDepotArriveFilter(Stop stop)
        {
            return stop.HasFinalStatus && AnyNotTransferredStopFilter(stop);
        }

        /// <summary>
        /// Stops already marked depart-reconciled are skipped, so their barcodes go to the ignore
        /// set instead.
        /// </summary>
        protected bool DepartReconcileStopFilter(Stop stop)
        {
            return !stop.IsDepartReconciled;
        }

        protected delegate bool StopFilter(Stop stop);

        /// <summary>
        /// Does nothing when the checker is disabled. Jobs whose JobId is already on the depot are
        /// skipped, so running this again for the same depot does not clone those jobs a second
        /// time.
        /// </summary>
        protected void Add2020DepotReconcileItems(Stop depot, ReconcileItemChecker itemChecker, StopFilter stopFilter)
        {
            if (itemChecker.Enabled)
            {
                Trip trip = depot.ParentTrip;
                // This is a deferred LINQ query, so PreprocessStops and the loop below each
                // enumerate trip.Stops afresh.
                var stopsToCheck = trip.Stops.Where(s => s.IsCustomerStop);
                itemChecker.PreprocessStops(stopsToCheck);

                // Runs before the GetPallet lookups below; a trip with no pallets skips it.
                trip.Pallets?.Initialize(trip.Id);
                PalletSurrogateFactory palletSurrogateFactory = Container.BuildUp(new PalletSurrogateFactory(trip));

                bool isArriveReconcile = (itemChecker.ReconcileType == ReconcileType.Arrival);
                palletSurrogateFactory.ReconcileType = itemChecker.ReconcileType;

                // Replaced on each run, so barcodes from an earlier run are not carried over.
                depot.ItemBarcodesToIgnore = new HashSet<string>();
                HashSet<string> existingJobIds = new HashSet<string>();
                if (depot.HasJobs)
                {
                    depot.Jobs.ForEach(j => existingJobIds.Add(j.JobId));
                }

                List<Job> reconcileJobs = new List<Job>();
                foreach (var stop in stopsToCheck)
                {
                    if (stopFilter(stop))
                    {
                        if (stop.HasJobs)
                        {
                            foreach (var job in stop.Jobs)
                            {
                                if (job.HasItems && !existingJobIds.Contains(job.JobId))
                                {
                                    Job reconcileJob = job.CloneJob(depot);
                                    reconcileJob.IsReconcileJob = true;
                                    // Falls back to the customer stop's number when the source job
                                    // has no OriginalCustomerNumber.
                                    reconcileJob.ReconcileCustomerNumber = job.OriginalCustomerNumber ?? stop.CustomerNumber;
                                    reconcileJob.ReconcileType = itemChecker.ReconcileType;
                                    reconcileJob.Status = RoutingStatus.Na;

                                    List<Item> items = new List<Item>();
                                    foreach (var item in job.Items)
                                    {
                                        bool reconciled = false;
                                        var pallet = trip.GetPallet(item.PalletId);
                                        // An item with no pallet or a broken pallet is checked on
                                        // its own. An item on an intact pallet is checked through
                                        // the pallet instead, and an intact pallet the checker
                                        // rejects leaves the item unreconciled.
                                        if (pallet == null || pallet.IsBroken)
                                        {
                                            if (itemChecker.CanBeReconciled(item))
                                            {
                                                Item reconcileItem = CreateReconcileItem(item, reconcileJob, isArriveReconcile);
                                                if (reconcileItem != null)
                                                {
                                                    items.Add(reconcileItem);
                                                    reconciled = true;
                                                }
                                            }
                                        }
                                        else if (pallet != null && itemChecker.CanBeReconciled(pallet))
                                        {
                                            // Pallet items go into the local list and into a
                                            // surrogate, so a job with only pallet items is kept.
                                            item.CanBeReconciled = itemChecker.CanBeReconciledIfPalletBroken(item, pallet);
                                            Item reconcileItem = CreateReconcileItem(item, reconcileJob, isArriveReconcile);
                                            if (reconcileItem != null)
                                            {
                                                palletSurrogateFactory.AddItem(reconcileItem);
                                                items.Add(reconcileItem);
                                                reconciled = true;
                                            }
                                        }

                                        // Covers items the checker rejected and items whose piece
                                        // count came out at zero or below.
                                        if (!reconciled)
                                        {
                                            AddItemBarcodesToIgnore(depot, item);
                                        }
                                    }

                                    // Jobs that produced no reconcile items are dropped, but their
                                    // skipped items' barcodes are already in the ignore set.
                                    if (items.Count > 0)
                                    {
                                        reconcileJob.Items = items;
                                        reconcileJobs.Add(reconcileJob);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // this stop is not being reconciled, so any barcodes on its items need to be ignored if they show up on depot stop
                        stop.ForEachItem(item =>
                        {
                            AddItemBarcodesToIgnore(depot, item);
                        });
                    }
                }

                var surrogates = palletSurrogateFactory.Surrogates;
                // The depot is saved even with no jobs when surrogates exist, and then its
                // existing jobs are kept ahead of the new ones.
                if (reconcileJobs.Count > 0 || surrogates != null)
                {
                    if (depot.HasJobs)
                    {
                        reconcileJobs.InsertRange(0, depot.Jobs);
                    }
                    depot.Jobs = reconcileJobs;
                    depot.PalletSurrogates = surrogates;
                    // Saved only when something was added.
                    Routing.SaveStop(depot);
                }
            }
        }

        protected void AddItemBarcodesToIgnore(Stop depot, Item item)
        {
            // A null Barcodes or BarcodeList adds nothing, and repeated barcodes collapse in the
            // HashSet. ItemBarcodesToIgnore must already be set, as it is at the start of each
            // run.
            item.Barcodes?.BarcodeList?.ForEach(bc => depot.ItemBarcodesToIgnore.Add(bc.Key));
        }

        /// <summary>
        /// Departure items keep their full Pcs. Arrival items that are not adjusted lose pieces
        /// already arrive-reconciled; for example, Pcs 10 with ArriveReconciledPcs 4 gives 6.
        /// Adjusted items use ActualPcs for arrival purposes, Pcs minus ActualPcs for departure
        /// purposes, and full Pcs otherwise. Returns null when the result is zero or less.
        /// </summary>
        protected Item CreateReconcileItem(Item item, Job reconcileJob, bool isArriveReconcile)
        {
            Item reconcileItem = null;
            // The purpose-id sets are initialized on every call, before either set is read below.
            Reconcile.InitHashSetsForReconcileItemPurposes(Config);
            int pcs = item.Pcs;

            if (isArriveReconcile)
            {
                if (item.IsAdjusted)
                {
                    if (Reconcile.ArrivalReconcilePurposeIds.Contains(item.PurposeId))
                    {
                        pcs = item.ActualPcs;
                    }
                    else if (Reconcile.DepartureReconcilePurposeIds.Contains(item.PurposeId))
                    {
                        // For example, Pcs 10 with ActualPcs 7 leaves 3 pieces to reconcile.
                        pcs = item.Pcs - item.ActualPcs;
                    }
                }
                else
                {
                    pcs = pcs - item.ArriveReconciledPcs;
                }
            }

            if (pcs > 0)
            {
                reconcileItem = new Item();
                reconcileItem.CopyItem(item, reconcileJob);
                reconcileItem.Pcs = pcs;
                reconcileItem.RemainingPcs = pcs;
                // The copy starts unworked: all pieces remain and none are counted as actual.
                reconcileItem.ActualPcs = 0;
                reconcileItem.Status = RoutingStatus.Na;
                reconcileItem.CanBeReconciled = item.CanBeReconciled;

                // reinitialized these descending from jstop fields
                reconcileItem.FieldDataCollected = false;
            }

            return reconcileItem;
        }

        /// <summary>
        /// Copies delivery jobs that have items from stops strictly between the reconcile stop and
        /// untilSeq. Only delivery stops, or pickup stops that carry a delivery job, are included.
        /// The stop is saved even when nothing was found, and its existing jobs are then left as
        /// they are.
        /// </summary>
        protected void AddReconcileItems(Stop reconcileStop, int untilSeq)
        {
            var reconcileJobs = new List<Job>();
            var customerStops = reconcileStop.ParentTrip.Stops.OrderBy(s => s.Sequence);
            // Both counters run across all stops, so item numbering continues from one job to the
            // next.
            int jobSeq = 0;
            int itemSeq = 0;
            foreach (var stop in customerStops)
            {
                if (stop.Sequence > reconcileStop.Sequence && stop.Sequence < untilSeq && (stop.StopType == StopTypes.DELIVERY || (stop.StopType == StopTypes.PICKUP && stop.Jobs.Any(j => j.JobType == StopTypes.DELIVERY))))
                {
                    if (stop.HasJobs)
                    {
                        foreach (var job in stop.Jobs)
                        {
                            if (job.JobType == StopTypes.DELIVERY && job.HasItems)
                            {
                                Job reconcileJob = job.CloneJob(reconcileStop);
                                List<Item> items = new List<Item>();
                                foreach (var item in job.Items)
                                {
                                    Item reconcileItem = item.CloneItem(reconcileJob);
                                    // With ReconcileReverseSortOnStart items are numbered 0, -1,
                                    // -2 and so on, so an ascending sort lists the last items
                                    // first; otherwise they run 0, 1, 2.
                                    reconcileItem.Sequence = Config.ReconcileReverseSortOnStart ? itemSeq-- : itemSeq++;
                                    items.Add(reconcileItem);
                                }

                                if (items.Count > 0)
                                {
                                    reconcileJob.Items = items;
                                    reconcileJob.IsReconcileJob = true;
                                    reconcileJob.ReconcileCustomerNumber = stop.CustomerNumber;
                                    reconcileJob.ReconcileStopId = stop.StopId;
                                    reconcileJob.Sequence = jobSeq++;
                                    reconcileJobs.Add(reconcileJob);
                                }
                            }
                        }
                    }
                }
            }

            if (reconcileJobs.Count > 0)
            {
                reconcileStop.Jobs = reconcileJobs;
            }

            Routing.SaveStop(reconcileStop);
        }
    }
}
