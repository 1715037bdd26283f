/*
 * Manages job items and addable purposes for 2020 jobs. It adds a localized placeholder item to a
 * job with no items, registers the job's items with the route, and later removes the placeholders.
 * AvailablePurposeFilter decides which configured purposes can be added to a job, based on the
 * parent stop's authorized signer categories and restricted purposes. AllowAddItemsToJob reduces
 * that list to a yes or no.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Interfaces;

namespace Ralbebex.Mobile.Routing.Helpers
{
    public class T2020EmptyJobUtil
    {
        [Unity.Dependency] public IConfiguration Config { get; set; }
        [Unity.Dependency] public ILocalizationService Localization { get; set; }
        [Unity.Dependency] public IRoutingService Routing { get; set; }
        [Unity.Dependency] public ILoggerService Logger { get; set; }
        [Unity.Dependency] public IRoute Route { get; set; }

        /// <summary>
        /// The placeholder is added only when the job has no items, but AddItemsToRoute is called
        /// either way with the job's full item list.
        /// </summary>
        public void AddEmptyItem(Job job)
        {
            if (!job.HasItems)
            {
                // ItemKey and ItemId both take the job name, and IsEmpty marks the item so that
                // RemoveEmptyItem can find it later.
                var item = new Item()
                {
                    ItemName = Localization.GetString("Common_EmptyJob", false),
                    ItemKey = job.JobName,
                    ItemId = job.JobName,
                    IsEmpty = true,
                    Status = Model.Enums.RoutingStatus.Incomplete,
                    PurposeId = "-1"
                };
                item.SetDependencies(job);
                job.Items.Add(item);
            }

            Routing.AddItemsToRoute(Route, job, job.Items);
        }

        /// <summary>
        /// Returns null both when no purposes are configured and when any exception is thrown
        /// (which is logged). It returns an empty list when purposes exist but none pass the
        /// filter.
        /// </summary>
        public List<SyncResponsePurpose> GetAddAvailablePurposesForJob(Job job)
        {
            try
            {
                if (Config.Purposes == null) return null;
                
                var filter = new AvailablePurposeFilter(job.ParentStop);
                return Config.Purposes.Purpose.Where(p => filter.IsAvailable(p)).ToList();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "GetAddAvailablePurposesForJob()");
                return null;
            }
        }

        /// <summary>
        /// Both ID sets start as null, meaning no constraint. As a result, every purpose with
        /// AddItemEnabled is available unless the stop narrows it.
        /// </summary>
        public class AvailablePurposeFilter
        {
            private HashSet<string> authorizedIds;
            private HashSet<string> restrictedIds;

            public AvailablePurposeFilter(Stop stop)
            {
                LoadAuthorizedPurposes(stop);
                LoadRestrictedPurposes(stop);
            }

            public bool IsAvailable(SyncResponsePurpose purpose)
            {
                return purpose.AddItemEnabled && IsAuthorized(purpose) && !IsRestricted(purpose);
            }

            private bool IsAuthorized(SyncResponsePurpose purpose)
            {
                // When no authorized set was loaded, every purpose is authorized.
                return authorizedIds == null || authorizedIds.Contains(purpose.PurposeId);  
            }

            private bool IsRestricted(SyncResponsePurpose purpose)
            {
                return restrictedIds != null && restrictedIds.Contains(purpose.PurposeId);
            }

            private void LoadAuthorizedPurposes(Stop stop)
            {
                // Authorization narrows purposes only when the stop requires an authorized signer
                // and the signee has authorization IDs. Otherwise it stays open.
                if (stop.AuthSignerRequired) 
                {
                    var categories = stop.Signee?.AuthorizationIds;
                    if (categories != null) 
                    {
                        authorizedIds = PurposeMap.GetPurposeIdsForCategories(categories);
                    }
                }
            }

            private void LoadRestrictedPurposes(Stop stop)
            {
                var restrictedPurposes = stop.RestrictedPurposes;
                // The restricted set is built only when the stop reports restricted purposes;
                // otherwise nothing is restricted.
                if (restrictedPurposes != null && restrictedPurposes.HasRestrictedPurposes)
                {
                    var purposeIds = restrictedPurposes.Purposes.Select(p => p.PurposeId);
                    restrictedIds = new HashSet<string>(purposeIds);
                }
            }
        }

        public bool AllowAddItemsToJob(Job job)
        {
            var availablePurposes = GetAddAvailablePurposesForJob(job);
            // A null result from an error or missing configuration counts as not allowed, just
            // like an empty list.
            return availablePurposes != null && availablePurposes.Any();
        }

        public void RemoveEmptyItem(Job parentJob)
        {
            // The list is materialized before RemoveAll so that the routing service still gets the
            // placeholders after the job list drops them.
            Routing.RemoveItems(parentJob.Items.Where(i => i.IsEmpty).ToList());
            parentJob.Items.RemoveAll(i => i.IsEmpty);
        }
    }
}
