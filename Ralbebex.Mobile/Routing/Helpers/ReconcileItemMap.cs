/*
 * Indexes route items by a combined hash of item ID, job ID and pallet ID, so another item with
 * the same three values can be matched back to the stored one. Only customer stops with jobs are
 * indexed, and the first item stored under a key wins.
 */
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Interfaces;
using System;
using System.Collections.Generic;
using Unity;

namespace Ralbebex.Mobile.Routing.Helpers
{
    public class ReconcileItemMap : Dictionary<int, Item>
    {
        [Dependency]
        public ILoggerService Logger { get; set; }

        public void BuildItemMap(List<Stop> stops)
        {
            foreach (Stop stop in stops)
            {
                if (stop.IsCustomerStop && stop.HasJobs)
                {
                    stop.ForEachItem(item => AddItem(item));
                }
            }
        }
        
        public void AddItem(Item item)
        {
            try
            {
                int itemKey = GetItemKey(item);
                // Duplicates are logged and dropped: at information level for stops with dependent
                // stops, and as a warning otherwise. Any exception is logged instead of thrown.
                if (ContainsKey(itemKey))
                {
                    if (item.ParentStop?.HasDependentStops ?? false)
                    {
                        Logger.Information("ReconcileItemMap -- dependent item ID already exists: " + item.ItemId);
                    }
                    else
                    {
                        Logger.Warning("ReconcileItemMap -- item ID already exists: " + item.ItemId);
                    }
                }
                else
                {
                    this.Add(itemKey, item);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "ReconcileItemMap -- error adding item ID: " + item.ItemId);
            }
        }

        public Item GetMatchingItem(Item item)
        {
            Item matching = null;
            if (!this.TryGetValue(GetItemKey(item), out matching))
            {
                return null;
            }
            return matching;
        }

        public int GetItemKey(Item item)
        {
            // Null parts add 0, so with all three null the key is ((17*23)*23)*23 = 206839. String
            // hash codes are not guaranteed stable across processes, so keys are only meaningful
            // within one run.
            int hash = 17;
            hash = CalcHashCode(hash, item.ItemId);
            hash = CalcHashCode(hash, item.ParentJob?.JobId);
            hash = CalcHashCode(hash, item.PalletId);
            return hash;
        }

        private int CalcHashCode(int hash, string str)
        {
            // unchecked lets the multiply-and-add wrap on overflow instead of throwing.
            unchecked
            {
                return hash * 23 + (str?.GetHashCode() ?? 0);
            }
        }
    }
}
