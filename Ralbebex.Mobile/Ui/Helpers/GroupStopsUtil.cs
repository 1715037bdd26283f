using System;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Ui.Helpers
{
    /// <summary>
    /// This class provides utilities and methods to facilitate stop grouping and item splitting.
    /// </summary>
    public class GroupStopsUtil
    {
        /// <summary>
        /// Returns the grouping key for a stop; a null or empty key keeps the stop out of every
        /// group.
        /// </summary>
        protected delegate string GetGroupCriteria(Stop stop);

        public GroupStopsUtil() { }

        /// <summary>
        /// Builds a list of pending stops that can be grouped, or null if grouping is disabled or if 
        /// no stops are groupable based on the current grouping criteria.
        /// </summary>
        public List<Stop> GroupableStops
        {
            get { return BuildGroupableStopsList(); }
        }

        /// <summary>
        /// Resolved once when the instance is created, so later registration changes are not seen
        /// by this instance.
        /// </summary>
        private IConfiguration Config { get; } = Resolver.Resolve<IConfiguration>();

        /// <summary>
        /// Returns list of stops with the same group as the specified stop.
        /// </summary>
        public List<Stop> GetCandidateStops(Stop targetStop)
        {
            // Stays null when no grouping mode matches, when the customer number is empty or when
            // every address field is empty.
            List<Stop> candidates = null;
            List<Stop> pendingStops = GetPendingStops();

            if (pendingStops != null)
            {
                if (Config.GroupStops == GroupStops.Customer)
                {
                    if (!string.IsNullOrEmpty(targetStop.CustomerNumber))
                    {
                        candidates = pendingStops.Where(s => s.CustomerNumber == targetStop.CustomerNumber).ToList();
                    }
                }
                else if (Config.GroupStops == GroupStops.CustomerAddress)
                {
                    // Built the same way as BuildCustomerAddressKey, so the comparison below
                    // matches stops whose seven fields are equal.
                    KeyBuilder keyBuilder = new KeyBuilder();
                    keyBuilder.AddSubkey(targetStop.CustomerNumber);
                    keyBuilder.AddSubkey(targetStop.Address);
                    keyBuilder.AddSubkey(targetStop.Address2);
                    keyBuilder.AddSubkey(targetStop.City);
                    keyBuilder.AddSubkey(targetStop.State);
                    keyBuilder.AddSubkey(targetStop.Country);
                    keyBuilder.AddSubkey(targetStop.PCode);
                    var key = keyBuilder.Key;

                    if (key != null)
                    {
                        candidates = pendingStops.Where(s => BuildCustomerAddressKey(s) == key).ToList();
                    }
                }
                else if (Config.GroupStops == GroupStops.Sequential)
                {
                    // Every pending stop is a candidate in sequential mode; this is the same list
                    // instance, so the removal below changes it.
                    candidates = pendingStops;
                }

                // Remove the target stop from the candidate list.
                if (candidates != null)
                {
                    // Removal is by reference or Equals; if the target is not pending, the list is
                    // returned unchanged and may be empty.
                    candidates.Remove(targetStop);
                }
            }

            return candidates;
        }

        /// <summary>
        /// Determines if the specified stop is groupable according to the specified grouping criteria and other grouping rules.
        /// </summary>
        public bool IsGroupableStop(Stop stop)
        {
            bool isGroupable = false;

            if (stop != null)
            {
                // The whole list is rebuilt on each call, so checking many stops repeats the route
                // scan every time.
                List<Stop> groupableStops = BuildGroupableStopsList();

                if (groupableStops != null)
                {
                    isGroupable = groupableStops.Contains(stop);
                }
            }

            return isGroupable;
        }

        /// <summary>
        /// Determines if the specified stop is splittable.
        /// </summary>
        public bool IsSplittableStop(Stop stop)
        {
            if (stop != null)
            {
                var route = Resolver.Resolve<IRoute>();

                if (route != null)
                {
                    // Unlike GetPendingStops, this ignores the grouping setting and the two-stop
                    // minimum, so splitting works even with grouping disabled.
                    List<Stop> pendingStops = route.ServicedTrip.Stops
                        .Where(s => IsPending(s) || s.Status == RoutingStatus.BackToPending)
                        .ToList();
                    if (pendingStops != null && pendingStops.Contains(stop))
                    {
                        // A stop can be split only when it has at least two jobs to separate.
                        return stop.Jobs.Count > 1;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a list of stops that can be grouped together, or null if no stops are groupable based on the current grouping criteria.
        /// </summary>
        public List<Stop> BuildGroupableStopsList()
        {
            List<Stop> groupableList = null;
            List<Stop> pendingStops = GetPendingStops();

            if (pendingStops != null)
            {
                if (Config.GroupStops == GroupStops.Customer)
                {
                    groupableList = BuildGroupableList(pendingStops, (s) => s.CustomerNumber);
                }
                else if (Config.GroupStops == GroupStops.CustomerAddress)
                {
                    groupableList = BuildGroupableList(pendingStops, (s) => BuildCustomerAddressKey(s));
                }
                else if (Config.GroupStops == GroupStops.Sequential)
                {
                    // Sequential mode makes every pending stop groupable without comparing keys.
                    groupableList = pendingStops;
                }
            }

            return groupableList;
        }

        /// <summary>
        /// Returns the route's pending stops, including stops sent back to pending.
        /// Returns null if grouping is disabled or if there aren't two or more pending stops.
        /// </summary>
        protected List<Stop> GetPendingStops()
        {
            if (Config.GroupStops != GroupStops.Disabled)
            {
                var route = Resolver.Resolve<IRoute>();

                if (route != null)
                {
                    List<Stop> pendingStops = route.ServicedTrip.Stops
                        .Where(s => IsPending(s) || s.Status == RoutingStatus.BackToPending)
                        .ToList();
                    // A single pending stop has nothing to group with, so fewer than two returns
                    // null.
                    if (pendingStops.Count > 1)
                    {
                        return pendingStops;
                    }
                }
            }

            return null;
        }

        protected bool IsPending(Stop stop)
        {
            // Depot stops and added stops are never grouped; stops sent back to pending are
            // accepted separately by callers.
            return stop.Status.IsPending() && !stop.IsDepot && !stop.IsAdded;
        }

        protected string BuildCustomerAddressKey(Stop stop)
        {
            KeyBuilder keyBuilder = new KeyBuilder();
            keyBuilder.AddSubkey(stop.CustomerNumber);
            keyBuilder.AddSubkey(stop.Address);
            keyBuilder.AddSubkey(stop.Address2);
            keyBuilder.AddSubkey(stop.City);
            keyBuilder.AddSubkey(stop.State);
            keyBuilder.AddSubkey(stop.Country);
            keyBuilder.AddSubkey(stop.PCode);

            return keyBuilder.Key;
        }

        /// <summary>
        /// Returns only stops whose key is shared by at least one other pending stop, or null when
        /// none are; e.g. keys A, A, B give the two A stops.
        /// </summary>
        protected List<Stop> BuildGroupableList(List<Stop> pendingStops, GetGroupCriteria getGroupCriteria)
        {
            // Create a grouping key and count for each stop and pass it to the Increment() method.
            // If the key doesn't already exist, it is added with a count of 1.
            // If it does already exist, its count is incremented by 1.
            var countMap = new CountMap<string>();

            // Count the stops that share the same customer or customer address.
            foreach (var stop in pendingStops)
            {
                string key = getGroupCriteria(stop);

                if (!string.IsNullOrEmpty(key))
                {
                    countMap.Increment(key);
                }
            }

            // Create a list with all the candidate stops.
            List<Stop> list = new List<Stop>();

            foreach (var stop in pendingStops)
            {
                // The key is computed again rather than cached, so getGroupCriteria must give the
                // same result on both passes.
                string key = getGroupCriteria(stop);

                if ((!string.IsNullOrEmpty(key)) && (countMap.GetCount(key) > 1))
                {
                    list.Add(stop);
                }
            }

            // The group must contain 2 or more stops; return null if this criterion is not met.
            return list.Count > 0 ? list : null;
        }

        public class KeyBuilder
        {
            private List<string> subkeyList = new List<string>();

            public bool HasSubkeys { get; set; } = false;

            public void AddSubkey(string subkey)
            {
                if (string.IsNullOrEmpty(subkey))
                {
                    // Empty fields keep their position, so "1~~X" and "1~X~" stay distinct keys.
                    subkeyList.Add("");
                }
                else
                {
                    subkeyList.Add(subkey);
                    // Once any non-empty subkey is added the key is non-null; all empty subkeys
                    // give a null key, which is never grouped.
                    HasSubkeys = true;
                }
            }

            public void Clear()
            {
                HasSubkeys = false;
                subkeyList.Clear();
            }

            public string Key
            {
                // Subkeys that themselves contain "~" can join into the same key as different
                // field values.
                get { return HasSubkeys ? string.Join("~", subkeyList) : null; }
            }
        }
    }
}
