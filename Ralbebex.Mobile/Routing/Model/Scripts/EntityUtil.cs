/*
 * Finds a route's own entities by id: stops, then jobs under those stops, then items under those
 * jobs, all within the route's serviced trip. Each lookup walks the tree from the start and
 * returns the first match, or null. GetOwnerById tries the route itself first, then stops, jobs
 * and items in that order, and reports through an out value which tier matched.
 */
using Ralbebex.Mobile.Routing;
using Ralbebex.Mobile.Routing.Model;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Ralbebex.Mobile.Routing.Model.Enums;



namespace Ralbebex.Mobile.Routing.Model.Scripts
{
    public class EntityUtil
    {
        /// <summary>
        /// Returns the first stop whose Id equals entityId, or null when none does.
        /// </summary>
        public static Stop GetStop(IRoute route, string entityId)
        {
            foreach (Stop stop in route.ServicedTrip.Stops)
            {
                if (stop.Id == entityId)
                    return stop;
            }

            return null;
        }

        public static Job GetJob(IRoute route, string entityId)
        {
            foreach (Stop stop in route.ServicedTrip.Stops)
            {
                // HasJobs is checked before Jobs is enumerated, so stops without jobs are skipped.
                if (stop.HasJobs)
                {
                    foreach (Job job in stop.Jobs)
                    {
                        if (job.Id == entityId)
                            return job;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// This scans three nested levels, so its cost grows with the total number of items across
        /// the whole trip.
        /// </summary>
        public static Item GetItem(IRoute route, string entityId)
        {
            foreach (Stop stop in route.ServicedTrip.Stops)
            {
                if (stop.HasJobs)
                {
                    foreach (Job job in stop.Jobs)
                    {
                        if (job.HasItems)
                        {
                            foreach (Item item in job.Items)
                            {
                                if (item.Id == entityId)
                                    return item;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// When nothing matches, the result is null while level is still Route. Callers must test
        /// the result for null rather than rely on level alone. If one id appears at more than one
        /// tier, the highest tier wins: a stop and a job both with id "A" yield the stop.
        /// </summary>
        public static object GetOwnerById(IRoute route, string ownerId, out RouteLevel level)
        {
            object result = null;

            // Route is the default, so level keeps this value on a miss.
            level = RouteLevel.Route;
            if (route.Id == ownerId)
            {
                result = route;
                level = RouteLevel.Route;
            }            
            else
            {
                Stop stop = EntityUtil.GetStop(route, ownerId);

                result = stop;                
                if (stop != null)                
                    level = RouteLevel.Stop;                
                else
                {
                    Job job = EntityUtil.GetJob(route, ownerId);

                    result = job;                    
                    if (job != null)                    
                        level = RouteLevel.Job;                    
                    else
                    {
                        Item item = EntityUtil.GetItem(route, ownerId);

                        result = item;                        
                        if (item != null)                        
                            level = RouteLevel.Item;                        
                    }
                }
            }

            return result;
        }
    }
}
