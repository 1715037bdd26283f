/*
 * Groups a trip's items into one surrogate per unbroken pallet, creating each surrogate from the
 * first item seen for that pallet. Each added item also feeds the surrogate's status and the
 * pallet's job name. ReconcileType is copied into a surrogate only when it is created, so it must
 * be set before items are added.
 */
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Core.Enums;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Unity;

namespace Ralbebex.Mobile.Routing.Helpers
{
    public class PalletSurrogateFactory
    {
        [Dependency]
        public ILocalizationService Localization { get; set; }

        public ReconcileType ReconcileType { get; set; }

        protected Dictionary<Pallet, PalletSurrogate> map;

        protected Trip Trip { get; set; }

        public PalletSurrogateFactory(Trip trip)
        {
            Trip = trip;
            map = new Dictionary<Pallet, PalletSurrogate>();
        }

        public bool AddItem(Item item)
        {
            var pallet = Trip.GetPallet(item.PalletId);
            // Items whose pallet is missing from the trip or is broken are not grouped, and the
            // method returns false.
            if (pallet != null && !pallet.IsBroken)
            {
                PalletSurrogate surrogate = null;
                if (!map.TryGetValue(pallet, out surrogate))
                {
                    surrogate = new PalletSurrogate(pallet);
                    surrogate.Initialize(item.ParentStop);
                    ((Item)surrogate).Status = item.HasFinishedStatus ? RoutingStatus.COMPLETE : RoutingStatus.PENDING;
                    surrogate.ReconcileType = ReconcileType;
                    map.Add(pallet, surrogate);
                }
                else
                {
                    if (!item.HasFinishedStatus)
                        ((Item)surrogate).Status = RoutingStatus.PENDING;
                }

                surrogate.Items.Add(item);

                if (item.ParentJob != null)
                {
                    string jobName = item.ParentJob.JobName;
                    if (!string.IsNullOrEmpty(jobName))
                    {
                        // pallet job name is set to the first job's name
                        if (string.IsNullOrEmpty(pallet.JobName))
                        {
                            pallet.JobName = jobName;
                        }
                        else if (jobName != pallet.JobName)
                        {
                            // Once a second distinct job name appears, the pallet shows the
                            // localized multiple-jobs text. Later names also differ from that text
                            // and simply set it again.
                            pallet.JobName = Localization.GetString("Pallet_MultipleJobs");
                        }
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the list of Pallet Surrogates in this map.
        /// </summary>
        /// <returns>The pallet surrogates.</returns>
        public List<PalletSurrogate> Surrogates
        {
            get
            {
                // Returns null rather than an empty list when nothing was added; otherwise each
                // read builds a new list.
                if (map.Count == 0)
                    return null;
                
                return map.Values.ToList();
            }
        }
    }
}
