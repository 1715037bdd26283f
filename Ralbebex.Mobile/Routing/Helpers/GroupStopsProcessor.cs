/*
 * Merges the jobs, items and pallet surrogates of several stops into one target stop, and splits
 * chosen jobs off a stop into a new stop, writing changed rows through DbService and then sending
 * a stop-update message. Grouping runs MoveJobs, which reparents jobs, merges items into matching
 * jobs and pallets by PalletId, and then calls UpdateDb. Ungrouping rebuilds the source stop from
 * the jobs that stay, clones it for the chosen jobs, moves them with MoveJobsForUngroup, trims
 * each stop's pallets and adds the new stop to the route. The injected properties must be set
 * before either public method runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.MessageBuilders;
using Unity;
using Ralbebex.Mobile.Routing.Model.Models.Payments;

namespace Ralbebex.Mobile.Routing.Helpers
{
    public class GroupStopsProcessor
    {
        [Dependency]
        public IUnityContainer Container { get; set; }

        //Injected Services
        [Dependency]
        public ILoggerService Logger { get; set; }

        [Dependency]
        public IRoutingDatabaseService DbService { get; set; }

        [Dependency]
        public IRoutingService RoutingService { get; set; }

        /// <summary>
        /// Moving and persisting happen before the request is built, so the message sees the stops
        /// already regrouped.
        /// </summary>
        public async Task GroupStops(Stop targetStop, List<Stop> sourceStops)
        {
            MoveJobs(targetStop, sourceStops);
            await Container.BuildUp(new StopUpdateRequestBuilder()).SendGroupStopsRequest(targetStop, sourceStops);            
        }


        protected void MoveJobs(Stop targetStop, List<Stop> sourceStops)
        {
            // These are gathered across all source stops for one UpdateDb call; movedItems also
            // receives items merged into existing jobs or pallets, which never enter movedJobs.
            List<Job> movedJobs = new List<Job>();
            List<Item> movedItems = new List<Item>();
            List<PalletSurrogate> movedPalletSurrogates = new List<PalletSurrogate>();

            foreach (var s in sourceStops)
            {
                if (s.HasJobs)
                {
                    foreach (var job in s.Jobs)
                    {
                        /* This is where we MoveJobsAndItemsFromStopToStop. We need to keep in mind that although we're 
                           "moving" an entire stop's job, we should NOT assume the job need not be merged with an
                           existing job at the target stop or with the source job that has now been moved.
                           We could re-use much of the logic in MoveJobsAndItemsFromPalletSurrageteToPalletSurrogate,
                           although these containers use different types. There can be more than a couple of items in these containers,
                           and some of the handling is slightly different, so let's make a new method.
                        */

                        // First, see if the job already exists at the target stop.
                        var mergedJob = targetStop.Jobs?.Where(j => j.JobId == job.JobId && j.JobKey == job.JobKey).FirstOrDefault();
                        // A match needs both JobId and JobKey; if the target has no Jobs list,
                        // every source job lands here.
                        if (mergedJob == null)
                        {
                            // Job is not being merged, but maybe with some of the items.
                            CreateNewCustomerLocation(job);
                            // This and CreateNewCustomerLocation read job.ParentStop, so they run
                            // before SetDependencies links the job to targetStop; an existing
                            // OriginalCustomerNumber is never overwritten.
                            if (job.OriginalCustomerNumber == null)
                                job.OriginalCustomerNumber = job.ParentStop.CustomerNumber;
                            job.SetDependencies(targetStop);
                            movedJobs.Add(job);
                        }
                        // Does "mergedJob" have any items, whether moving or merging?
                        ProcessItems(targetStop, mergedJob, job, movedItems);
                    }
                }

                if (s.PalletSurrogates != null)
                {
                    foreach (var palletSurrogate in s.PalletSurrogates)
                    {
                        // Looks among the target's own pallets first, then among pallets moved in
                        // earlier iterations of this call, so two source stops sharing a PalletId
                        // end up as one pallet.
                        var pallet = targetStop.PalletSurrogates?.FirstOrDefault(p => p.PalletId == palletSurrogate.PalletId) ?? movedPalletSurrogates?.FirstOrDefault(p => p.PalletId == palletSurrogate.PalletId);
                        // On a match only the items are copied over and recorded; the source
                        // pallet object itself is not kept.
                        if (pallet != null)
                        {
                            foreach (var t in palletSurrogate.Items)
                            {
                                pallet.Items.Add(t);
                                movedItems.Add(t);
                            }
                        }
                        else
                        {
                            palletSurrogate.Initialize(targetStop);
                            movedPalletSurrogates.Add(palletSurrogate);
                        }
                    }
                }

                // Emptying the source stops means a job or pallet cannot remain in two stops, and
                // GROUPED marks the stop as merged.
                s.Jobs = null;
                s.PalletSurrogates = null;

                s.Status = RoutingStatus.GROUPED;
            }

            //move the jobs
            if (movedJobs.Count > 0 || movedItems.Count > 0 || movedPalletSurrogates.Count > 0)
            {
                // Runs before the append, so it only fills missing locations of jobs already on
                // the target; moved jobs got theirs in the loop above.
                targetStop.Jobs?.ForEach(j => CreateNewCustomerLocation(j));
                targetStop.Jobs = AppendList(targetStop.Jobs, movedJobs);
                targetStop.PalletSurrogates = AppendList(targetStop.PalletSurrogates, movedPalletSurrogates);

                // Nothing is written when nothing moved, even though the source stops were still
                // cleared and marked GROUPED above.
                UpdateDb(targetStop, sourceStops, movedJobs, movedItems, movedPalletSurrogates); // movedPalletSurrogates isn't needed for Trip.PalletSurrogates, since we're already appending them to targetStop.PalletSurrogates
            }
        }

        /// <summary>
        /// Sends each item of sourceJob either into the matched job, where it replaces a finished
        /// copy, or to the target stop, and records every one in movedItems; with foundJob null,
        /// all items take the second path.
        /// </summary>
        private void ProcessItems(Stop targetStop, Job foundJob, Job sourceJob, List<Item> movedItems)
        {
            var itemMap = foundJob?.Items.ToDictionary(i => i.ItemId);

            foreach (var item in sourceJob.Items ?? Enumerable.Empty<Item>())
            {
                bool moved = false;
                // Replacement needs the target copy to be COMPLETE or COLLECTED_AS_LOOSE and the
                // source copy to be neither. Example: target item A COMPLETE and source A pending
                // means source A replaces target A in foundJob; if both are COMPLETE, source A
                // falls to the !moved path.
                if (foundJob != null && itemMap.TryGetValue(item.ItemId, out var targetItem) && (targetItem.Status == ItemStatus.COMPLETE || targetItem.Status == ItemStatus.COLLECTED_AS_LOOSE))
                {
                    // The target already has a completed item
                    if (item.Status != ItemStatus.COMPLETE && item.Status != ItemStatus.COLLECTED_AS_LOOSE)
                    { 
                        // The source item has not been completed yet, so replace the target item with the source item.
                        foundJob.Items.Remove(targetItem);
                        item.SetDependencies(foundJob);
                        foundJob.Items.Add(item);
                        movedItems.Add(item);
                        moved = true;
                    }
                }


                if (!moved)
                {
                    // The item is linked to the stop, not a job; this covers unmatched jobs and
                    // every item that replaced nothing.
                    item.SetDependencies(targetStop);
                    movedItems.Add(item);
                }
            }
        }


        /// <summary>
        /// Builds a location from the job's ParentStop address and customer fields only when none
        /// is set.
        /// </summary>
        private void CreateNewCustomerLocation(Job job)
        {
            if (job.CustomerLocation == null)
            {
                job.CustomerLocation = new CustomerLocation()
                {
                    City = job.ParentStop.City,
                    Country = job.ParentStop.Country,
                    State = job.ParentStop.State,
                    Street = job.ParentStop.Address,
                    Zip = job.ParentStop.PCode,
                    Number = job.ParentStop.CustomerNumber,
                    Name = job.ParentStop.StopName
                };
            }
        }


        /// <summary>
        /// Moves selected jobs whose ParentStop equals sourceStop, with all their items, and
        /// returns them; jobs from other stops are ignored, and if sourceStop has no jobs nothing
        /// is written.
        /// </summary>
        protected List<Job> MoveJobsForUngroup(Stop targetStop, Stop sourceStop, List<Job> selectedJobs)
        {
            List<Job> movedJobs = new List<Job> ();
            List<Item> movedItems = new List<Item>();

            if (sourceStop.HasJobs)
            {
                foreach (var job in selectedJobs)
                {
                    if (job.ParentStop.Equals(sourceStop))
                    {
                        job.SetDependencies(targetStop);
                        movedJobs.Add(job);
                        if (job.HasItems)
                        {
                            foreach (var item in job.Items)
                            {
                                item.SetDependencies(targetStop);
                                movedItems.Add(item);
                            }
                        }
                    }
                }
            }

            //move the jobs
            if (movedJobs.Count > 0)
            {
                targetStop.Jobs = AppendList(targetStop.Jobs, movedJobs);

                // Jobs are removed after the append so each job sits in one stop's list; pallets
                // are left for CleanPalets.
                sourceStop.Jobs.RemoveAll(j => movedJobs.Contains(j));

                var sourceStops = new List<Stop> { sourceStop };

                // No pallet list is passed, so UpdateDb writes no pallet rows here.
                UpdateDb(targetStop, sourceStops, movedJobs, movedItems);
            }

            return movedJobs;
        }

        /// <summary>
        /// Appends in place and returns the same list, creating one only when targetList is null
        /// and movedList is not empty; with nothing to add, targetList is returned as is, possibly
        /// null.
        /// </summary>
        private List<T> AppendList<T>(List<T> targetList, List<T> movedList)
        {
            if (!movedList.Any())
            {
                return targetList;
            }

            if (targetList == null)
            {
                targetList = new List<T>();
            }

            targetList.AddRange(movedList);

            return targetList;
        }

        protected void UpdateDb(Stop targetStop, List<Stop> sourceStops, List<Job> movedJobs, List<Item> movedItems, 
            List<PalletSurrogate> movedPalletSurrogates = null)
        {
            DbService.InsertOrReplace(targetStop);
            DbService.InsertOrReplaceAll(sourceStops);
            DbService.InsertOrReplaceAll(movedJobs);
            DbService.InsertOrReplaceAll(movedItems);

            if (movedPalletSurrogates != null)
            {
                DbService.InsertOrReplaceAll(movedPalletSurrogates);
            }
        }

        /// <summary>
        /// Resets the contacts of s from selectedJobs and, unless every job shares one location,
        /// copies the address of the first job that has a CustomerLocation; s itself is changed and
        /// returned.
        /// </summary>
        private Stop UpdateStopLocation(Stop s, List<Job> selectedJobs)
        {
            if (selectedJobs is null)
            {
                return s;
            }

            //if there isn't a job with a set Customer Location, skip it
            var targetJob = selectedJobs?.FirstOrDefault(sj => sj.CustomerLocation != null);
            var loc = targetJob?.CustomerLocation;

            var contact = targetJob?.Contact;

            if(s.Contacts == null)
            {
                s.Contacts = new Contacts();
            }
            else
            {
                s.Contacts?.Clear();
            }

            foreach(var conjob in selectedJobs)
            {
                if(conjob.Contact != null)
                {
                    // Each contact is cloned with s.Id, which gives the stop its own copies.
                    s.Contacts.Add(conjob.Contact.CloneContact(s.Id));
                }
            }
            
            if (loc == null)
            {
                return s;
            }

            // Two or more jobs that all hold the same location (compared by ==) keep the stop's
            // address, while a single job always overwrites it. Example: jobs with L and L leave
            // it unchanged; one job with L alone copies the address from L.
            if (selectedJobs?.Count > 1 && selectedJobs.All(sj => sj.CustomerLocation == loc))
            {
                return s;
            }

            s.PCode = loc.Zip;
            s.City = loc.City;
            s.Country = loc.Country;
            s.StopName = loc.Name;
            s.State = loc.State;
            s.CustomerNumber = loc.Number;
            s.Address = loc.Street;

            if (contact == null)
            {
                return s;
            }

            // Name and phone come from the job that supplied the location, and change only when
            // the address did.
            s.ContactName = BuildContactName(contact.FirstName, contact.LastName);
            s.PhoneNumber = contact.PhoneNumber;

            return s;
        }

        /// <summary>
        /// Adds the space only when both parts are present: ("First","Last") gives "First Last",
        /// (null,"Last") gives "Last", ("First","") gives "First", and (null,null) gives "".
        /// </summary>
        private string BuildContactName(string firstName, string lastName)
        {
            string contactName = firstName ?? "";
            if (!string.IsNullOrEmpty(lastName))
            {
                if (contactName.Length > 0)
                {
                    contactName += " ";
                }
                contactName += lastName;
            }

            return contactName;
        }

        /// <summary>
        /// Drops pallet items missing from s.Items, then drops the pallets left empty.
        /// </summary>
        private void CleanPalets(Stop s)
        {
            s.PalletSurrogates?.ForEach(ps => ps.Items.RemoveAll(i => s.Items.Contains(i) == false));
            s.PalletSurrogates?.RemoveAll(ps => ps.Items.Count == 0);
        }

        /// <summary>
        /// The source stop is updated from the staying jobs before it is cloned, and pallets are
        /// trimmed only after the jobs have moved, so each stop is checked against its final items.
        /// </summary>
        public async Task UngroupStop(Stop sourceStop, List<Job> selectedJobs)
        {
            var diff = sourceStop.Jobs.Except(selectedJobs);
            //update the source stop if there are jobs in the source stop with a different customer location, contact, or phone number
            if (diff.Any(sj => sj.CustomerLocation != null && sj.CustomerLocation.Number != sourceStop.CustomerNumber))
            {
                // The address is rebuilt only when a staying job's location number differs from
                // the stop's CustomerNumber; otherwise only contacts are reset, and in that case
                // they are added uncloned.
                UpdateStopLocation(sourceStop, diff.ToList());
            } else
            {
                if (sourceStop.Contacts == null) sourceStop.Contacts = new Contacts();
                sourceStop.Contacts.Clear();
                foreach(var conJob in diff)
                {
                    if(conJob.Contact != null)
                    {
                        sourceStop.Contacts.Add(conJob.Contact);
                    }
                }
            }

            //clone the sourceStop's properties
            var newStop = UpdateStopLocation(sourceStop.CloneStop(false), selectedJobs);
            newStop.StopId = Guid.NewGuid().ToString();
            MoveJobsForUngroup(newStop, sourceStop, selectedJobs);

            CleanPalets(sourceStop);
            CleanPalets(newStop);

            // The new stop joins the source's route with PENDING status.
            RoutingService.AddStopToRoute(sourceStop.ParentTrip.ParentRoute, newStop,
                RoutingStatus.PENDING, false, false, false, false);

            await Container.BuildUp(new StopUpdateRequestBuilder()).SendUngroupStopRequest(sourceStop, newStop);
        }
    }
}
