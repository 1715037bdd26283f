/*
 * Builds a lookup from item IDs to the items of the route's selected job, or of every job of the
 * selected stop when no job is selected, so callers can resolve an ID through GetItem, which
 * returns null for an unknown ID.
 */
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Ui.Helpers
{
    /// <summary>
    /// Utility class to map ItemIds to Item objects.
    /// </summary>
    public class ItemMap
    {
        protected System.Collections.Generic.Dictionary<string, Item> map = new System.Collections.Generic.Dictionary<string, Item>();

        public ItemMap(Route route)
        {
            // One will be null, which will be ignored
            if (route.SelectedJob != null)
            {
                AddItems(route.SelectedJob);
            }
            else
            {
                AddItems(route.SelectedStop);
            }
        }

        public void AddItem(Item item)
        {
            // Dictionary.Add throws on a duplicate key, so two items sharing an ItemId within the
            // selected stop make the constructor throw.
            map.Add(item.ItemId, item);
        }

        public void AddItems(Job job)
        {
            if (job != null && job.HasItems)
            {
                job.Items.ForEach(item => AddItem(item));
            }
        }

        public void AddItems(Stop stop)
        {
            if (stop != null && stop.HasJobs)
            {
                stop.Jobs.ForEach(job => AddItems(job));
            }
        }

        public Item GetItem(string itemId)
        {
            Item item = null;

            if (map.TryGetValue(itemId, out item))
            {
                return item;
            }

            return null;
        }
    }
}
