/*
 * Folds the rollup statuses of every stop's pallet surrogates into one status per pallet ID, then
 * answers lookups by pallet ID. Stops are walked in order, so a pallet's final status depends on
 * which rollups arrive and in what sequence. Pallets that never got an entry read back as Closed.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Helpers
{
    /// <summary>
    /// Maps the pallet ID to the Status from the Pallet Surrogates
    /// </summary>
    public class PalletStatusMap
    {
        /// <summary>
        /// Keyed by pallet ID. An entry exists only once some surrogate for that pallet had a
        /// COMPLETE, Closed or SKIP rollup.
        /// </summary>
        Dictionary<string, RoutingStatus> map = new Dictionary<string, RoutingStatus>();
        public PalletStatusMap(IEnumerable<Stop> stops)
        {
            foreach (var stop in stops)
            {
                if (stop.PalletSurrogates == null)
                    continue;

                foreach (var surrogate in stop.PalletSurrogates)
                {
                    RoutingStatus palletStatus = GetPalletStatus(surrogate.PalletId, RoutingStatus.Open);
                    //The Status in the map takes precedence: CLOSED can't be changed, FINISHED can only become CLOSED.
                    if (palletStatus == RoutingStatus.Closed)
                        continue;

                    RoutingStatus newStatus = surrogate.RollupStatus;
                    // Rollups other than these three leave the entry untouched. Example: rollups
                    // SKIP, COMPLETE, SKIP for one pallet give SKIP, then COMPLETE, then stay
                    // COMPLETE.
                    switch (newStatus)
                    {
                        case RoutingStatus.COMPLETE:
                        case RoutingStatus.Closed:
                            map[surrogate.PalletId] = newStatus;
                            break;
                        case RoutingStatus.SKIP:
                            if (palletStatus != RoutingStatus.COMPLETE)
                                map[surrogate.PalletId] = newStatus;
                            break;
                    }
                }
            }
        }

        public RoutingStatus GetPalletStatus(string palletId)
        {
            // Unknown pallets read as Closed here, unlike the Open default used while the map is
            // being built.
            return GetPalletStatus(palletId, RoutingStatus.Closed);
        }

        private RoutingStatus GetPalletStatus(string palletId, RoutingStatus defaultStatus)
        {
            if (!map.TryGetValue(palletId, out var status))
            {
                return defaultStatus;
            }

            return status;
        }
    }
}
