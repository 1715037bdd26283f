using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Actions;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using Unity;

namespace Ralbebex.Mobile.Ui.Helpers
{

    public class StopReplicator
    {
        /// <summary>
        /// Maps each old job Id to its clone on the new stop.
        /// </summary>
        public class OldJobToNewJobMap : Dictionary<string, Job>
        {
            private readonly Dictionary<string, bool> jobIsPartiallyServicedMap; 

            public OldJobToNewJobMap()
            {
                // Get a template for every job and its partially serviced status
                jobIsPartiallyServicedMap = Resolver.Resolve<Routing.Model.Interfaces.IRoute>().ServicedTrip.Stops
                    .Where(s => s.IsCustomerStop && s.HasJobs)
                    .SelectMany(s => s.Jobs)
                    .GroupBy(j => j.JobId)
                    .ToDictionary(g => g.Key, g => g.Any(j => j.JobInvoice != null && j.JobInvoice.ProductServiceReceiptCount > 0));
            }

            public Job AddClonedJobToStop(Stop newStop, Job oldJob, RoutingStatus status)
            {
                var newJob = oldJob.CloneJob(newStop);
                newJob.Status = status;
                newStop.Jobs.Add(newJob);

                // The dictionary indexer throws if this JobId is not on a customer stop with jobs.
                newJob.IsPartiallyServiced = jobIsPartiallyServicedMap[newJob.JobId];

                // Adding the same old job Id twice throws, which is why empty jobs are checked
                // against the map first.
                this.Add(oldJob.Id, newJob);

                return newJob;
            }
        }

        public Stop SourceStop { get; set; }
        public List<Item> Items { get; set; }

        private IUnityContainer Container => Resolver.Resolve<IUnityContainer>();

        /// <summary>
        /// Creates a new split section from the source stop using the items provided.  The new stop 
        /// will be added just after the source stop.
        /// </summary>
        public Stop CreateNewStop(Stop sourceStop, List<Item> items, bool reopenItems = false)
        {
            SourceStop = sourceStop;
            Items = items;

            // Get the new stop
            var newStop = CloneStop(reopenItems);

            // Set to pending in route so it is added on sequence after
            var statusToAdd = RoutingStatus.PENDING;
            // When a signer is required, the new stop comes after the source stop, stays linked to
            // it and is added as complete.
            if (newStop.AuthSignerRequired)
            {
                // Move the signee to the new stop to the later split.
                newStop.Sequence = newStop.Sequence +1;

                sourceStop.AuthSignerKeptOpenStop = newStop;
                
                // Add after other stops to not mess up sequencing
                statusToAdd = RoutingStatus.COMPLETE;

                // clear signee because setting the new stop's signature circularly sets the other signature
                newStop.Signee = null;
            }

            // Add the new stop to the route.
            Resolver.Resolve<IRoutingService>().AddStopToRoute(SourceStop.ParentTrip.ParentRoute, newStop, statusToAdd, insertStop: false);

            return newStop;
        }

        private Stop CloneStop(bool reopenItems = false)
        {
            // Create Stop
            var newStop = SourceStop.CloneStop(includeJobs: false);
            newStop.Status = RoutingStatus.PENDING;
            // Every split keeps the first stop's Id, so splitting a split still points back to the
            // original stop.
            newStop.OriginalStopId = SourceStop.OriginalStopId ?? SourceStop.StopId;
            // A fresh Id keeps the new stop separate from the source stop.
            newStop.StopId = System.Guid.NewGuid().ToString();

            // Map of old job id/job key to new job
            var newJobMap = BuildJobMapForItems(newStop);

            // Clone Items if we kept some on old stop
            var newPalletFactory = Container.BuildUp(new PalletSurrogateFactory(newStop.ParentTrip));
            // Items are cloned only into jobs already created by BuildJobMapForItems.
            CloneItemsToJobs(Items, newJobMap, newPalletFactory, reopenItems);
            // Throws when no item found a job and no signer is needed, because the new stop would
            // be empty.
            if (newStop.AuthSignerRequired == false && newStop.HasJobs == false)
            {
                // we didn't copy any items or signee to the new stop
                throw new System.InvalidOperationException("no jobs for items on cloned stop");
            }

            // Must come after the items are cloned, since the factory collects surrogates as items
            // are added.
            newStop.PalletSurrogates = newPalletFactory.Surrogates;

            return newStop;
        }

        public Item CloneItemToJob(Item item, Job job, PalletSurrogateFactory palletFactory, bool reopenItems)
        {
            var newItem = item.CloneItem(job, reopenItems);
            palletFactory.AddItem(newItem);
            job.Items.Add(newItem);
            return newItem;
        }

        public void CloneItemsToJobs(List<Item> items, OldJobToNewJobMap newJobsMap, PalletSurrogateFactory palletFactory, bool reopenItems)
        {
            if (newJobsMap != null)
            {
                foreach (var item in items)
                {
                    // Items with no JobId, or whose job was not cloned, are left on the source
                    // stop only.
                    if (item.JobId != null && 
                        newJobsMap.TryGetValue(item.JobId, out var job))
                    {
                        CloneItemToJob(item, job, palletFactory, reopenItems);
                    }
                }
            }
        }

        protected OldJobToNewJobMap BuildJobMapForItems(Stop newStop)
        {
            var newJobMap = new OldJobToNewJobMap();

            // A HashSet clones a job once even when several items share it.
            var oldJobs = new HashSet<Job>();
            foreach (var item in Items)
            {
                if (item.ParentJob != null)
                {
                    oldJobs.Add(item.ParentJob);
                }
            }
            
            if (oldJobs.Count > 0)
            {
                foreach (Job oldJob in oldJobs.ToList())
                {
                    newJobMap.AddClonedJobToStop(newStop, oldJob, RoutingStatus.PENDING);
                }
            }

            // Empty jobs move only with the signer stop, and jobs already cloned are skipped.
            if (newStop.AuthSignerRequired)
            {
                // add any empty jobs on the old stop to the new stop
                // this prevents us from duplicating empty jobs when one empty job is split to 2 sections
                SourceStop.ForEachJob(
                    new JobAction(j =>
                    {
                        if (j.IsEmpty && newJobMap.ContainsKey(j.Id) == false)
                        {
                            newJobMap.AddClonedJobToStop(newStop, j, j.Status);
                        }
                    }));
            }

            // Returns null when there are no jobs. CloneItemsToJobs then copies nothing.
            return newJobMap.Count > 0 ? newJobMap : null;
        }
    }
}
