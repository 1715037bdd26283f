/*
 * Indexes a trip's pallet contents by job and item, hands each item its pallet entries during a
 * pass over stops and jobs, and tallies which stops each pallet serves. The constructor builds the
 * job, item and pallet-entry index. Callers then call SetCurrentStop and SetCurrentJob before
 * GetPalletInfoForItem, whose lookups stamp each entry with the item's Id and count the current
 * stop against its pallet. AddStopIdsToPallets copies those tallies back onto the trip's pallets,
 * so it belongs after the pass.
 */
using System;
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Enums;

namespace Ralbebex.Mobile.Routing.Helpers
{
    public class PalletInfoMap
    {
        public class JobToItemMap : Dictionary<string, ItemToPalletInfoMap>
        {
            public ItemToPalletInfoMap GetMap(string jobId)
            {
                ItemToPalletInfoMap map = null;
                if(!TryGetValue(jobId, out map))
                {
                    return null;
                }
                return map;
            }
        }

        /// <summary>
        /// Maps ItemId to every pallet entry for that item; an item spread over two pallets gets a
        /// two-entry list.
        /// </summary>
        public class ItemToPalletInfoMap : Dictionary<string, PalletInfoList>
        {
            public PalletInfoList GetPalletInfo(string itemId)
            {
                PalletInfoList palinfo = null;
                if(!TryGetValue(itemId, out palinfo))
                {
                    return null;
                }
                return palinfo;
            }

            public void Add(string itemId, PalletInfo pi)
            {
                PalletInfoList palinfo = GetPalletInfo(itemId);
                if(palinfo == null)
                {
                    palinfo = new PalletInfoList();
                    // With a PalletInfoList argument this resolves to the base Dictionary.Add
                    // rather than the overload above, so it inserts the new list instead of
                    // recursing.
                    Add(itemId, palinfo);
                }

                palinfo.Add(pi);
            }
        }

        public class PalletInfoList : List<PalletInfo> { }

        /// <summary>
        /// For each palletId, this tallies the stop ids recorded by item lookups.
        /// </summary>
        public class PalletToStopMap : Dictionary<string, StringCountMap> // palletId => stopId => count
        {
            public void AddPalletAndStop(string palletId, string stopId)
            {
                var map = GetCountMap(palletId);
                if(map == null)
                {
                    map = new StringCountMap();
                    Add(palletId, map);
                }

                map.Increment(stopId);
            }

            public StringCountMap GetCountMap(string palletId)
            {
                StringCountMap map = null;
                if (!TryGetValue(palletId, out map))
                {
                    return null;
                }
                return map;
            }
        }

        protected string currentStopId;
        protected JobToItemMap jobToItemMap;
        protected ItemToPalletInfoMap currentInfoMap;
        protected PalletToStopMap palletToStopMap;

        public PalletInfoMap(Trip trip)
        {
            BuildItemToPalletInfoMap(trip);
            palletToStopMap = new PalletToStopMap();
            currentStopId = null;
        }

        public void SetCurrentStop(String stopId)
        {
            currentStopId = stopId;
        }

        public void SetCurrentJob(String jobId)
        {
            // When the trip had no pallets the map is null and currentInfoMap keeps its previous
            // value; a job with no pallet items sets it to null, so later item lookups return
            // null.
            if(jobToItemMap != null)
            {
                currentInfoMap = jobToItemMap.GetMap(jobId);
            }
        }

        /// <summary>
        /// Every call for an indexed item records the current stop once per pallet entry, so
        /// looking up one item twice counts its stop twice.
        /// </summary>
        public PalletInfoList GetPalletInfoForItem(Item item)
        {
            if (currentInfoMap != null)
            {
                PalletInfoList palInfoList = currentInfoMap.GetPalletInfo(item.ItemId);

                if (palInfoList != null)
                {
                    foreach (PalletInfo palInfo in palInfoList)
                    {
                        // The stored PalletInfo objects are changed in place and returned, so
                        // OwnerId holds the last item looked up with this ItemId under the current
                        // job.
                        palInfo.OwnerId = item.Id;
                        palletToStopMap.AddPalletAndStop(palInfo.PalletId, currentStopId);
                    }
                }

                return palInfoList;
            }

            return null;
        }

        protected void BuildItemToPalletInfoMap(Trip trip)
        {
            // The index is left null when the trip has no pallets, and the other methods check for
            // that.
            jobToItemMap = null;
            Pallets pallets = trip.Pallets;
            if(pallets != null && pallets.HasPallets)               // pallets and HasPallets refer to the PL tag in the trip reply message
            {
                jobToItemMap = new JobToItemMap();
                foreach(Pallet pallet in pallets.PalletList)        // PalletList is a collection of PL.PD
                {
                    foreach(PalletItem palitem in pallet.PalletItems)   // PalletItems is a collection of PL.PD.IT
                    {
                        ItemToPalletInfoMap map = null;
                        if(!jobToItemMap.TryGetValue(palitem.JobId, out map))
                        {
                            map = new ItemToPalletInfoMap();
                            jobToItemMap.Add(palitem.JobId, map);
                        }
                        PalletInfo pi = new PalletInfo() { PalletId = pallet.PalletId, Pcs = palitem.Pcs };
                        map.Add(palitem.ItemId, pi);
                    }
                }
            }
        }

        public void AddStopIdsToPallets(Trip trip)
        {
            if(trip.HasPallets)
            {
                // Pallets never reached through GetPalletInfoForItem get a null StopItemCountMap.
                trip.Pallets.PalletList.ForEach(pallet => pallet.StopItemCountMap = palletToStopMap.GetCountMap(pallet.PalletId));
            }

        }
    }
}
