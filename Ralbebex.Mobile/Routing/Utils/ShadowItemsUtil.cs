/*
 * Moves pending items that have zero pieces out of their jobs and puts them back again later.
 * ProcessRoute detaches each such item from its job and records the job's id in ShadowJobId.
 * InjectShadowItems later reads every item with a ShadowJobId from the database and re-attaches it
 * to the job found under the same stop and job key. Only customer stops that have jobs are
 * considered.
 */
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Routing.Model.Enums;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralbebex.Mobile.Routing.Utils
{
    public static class ShadowItemsUtil
    {
        static IRoutingDatabaseService DbService => Resolver.Resolve<IRoutingDatabaseService>();
        static ILoggerService Logger => Resolver.Resolve<ILoggerService>();

        public static void ProcessRoute(Model.Interfaces.IRoute route, bool saveChanges = true)
        {

            //Find all pending items with Pcs = 0
            GetStops(route).SelectMany(s => s.Items).Where(i => i.Pcs == 0 && i.Status.IsPending()).
                                     ToList().ForEach(i =>
            {
                // ToList above takes a snapshot first, so removing items from job.Items here does
                // not change a collection that is still being enumerated.
                var job = i.ParentJob;
                Logger.Information($"Removing pending item '{i}' with Pcs=0 from job '{job}'");

                //Remove pending items and save it
                i.JobId = null;
                job.Items.Remove(i);
                // The job id is kept in ShadowJobId so that InjectShadowItems can find this job
                // again after JobId has been cleared.
                i.ShadowJobId = job.JobId;

                // With saveChanges false, items are detached only in memory and nothing is
                // written.
                if (saveChanges)
                {
                    DbService.Update(i);
                }
            });
        }

        public static void InjectShadowItems(Model.Interfaces.IRoute route)
        {

            try
            {
                // Jobs are made distinct by JobId, and the key includes JobId, so ToDictionary
                // sees no duplicate keys.
                var jobMap = GetStops(route).SelectMany(s => s.Jobs).DistinctBy(j => j.JobId).
                                           ToDictionary(j => JobKey(j.StopId, j.JobId));

                DbService.SelectAll<Model.Models.Item>().
                                       Where(i => !string.IsNullOrEmpty(i.ShadowJobId)).ToList().ForEach(i =>
                {

                    // An item without a parent stop gives a key such as "[]J7", which matches only
                    // a job whose StopId is null or empty.
                    var key = JobKey(i.ParentStop?.StopId, i.ShadowJobId);
                    jobMap.TryGetValue(key, out var job);

                    if (job != null)
                    {
                        Logger.Debug($"Injecting pending item '{i}' with Pcs=0 to job '{job}'");

                        i.SetDependencies(job);
                        job.Items.Add(i);
                    }
                    else
                    {
                        Logger.Warning("Pending item not found for key " + key);
                    }
                });
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so the route is left with whatever items were
                // injected before the failure.
                Logger.Error(e, "InjectShadowItems exception");
            }
        }

        private static IEnumerable<Model.Models.Stop> GetStops(Model.Interfaces.IRoute route)
        {
            return route.ServicedTrip.Stops.Where(s => s.IsCustomerStop && s.HasJobs);
        }

        internal static string JobKey(string stopId, string jobId)
        {
            // For example, stop "S1" and job "J7" give "[S1]J7".
            return "[" + stopId + "]" + jobId;
        }
    }
}
