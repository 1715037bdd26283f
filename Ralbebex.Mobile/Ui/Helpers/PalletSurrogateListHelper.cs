/*
 * Expands a stop's pallet surrogates into an item list and records which pallets stayed unbroken.
 * Each unbroken pallet is added as one surrogate entry. A broken pallet contributes its
 * reconcilable items, but only on a reconcile stop. The id set persists across calls on the same
 * instance, and IsOnUnbrokenPallet answers from it.
 */
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Services;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class PalletSurrogateListHelper
    {
        [Dependency]
        public IConfiguration Config { get; set; }

        public void AddPalletSurrogates(Stop stop, List<Item> items)
        {
            var palletSurrogates = stop.PalletSurrogates;
            if (palletSurrogates != null)
            {
                // Depot stops skip the autobreak check.
                var checkAutobreak = !stop.IsDepot;
                palletSurrogates.ForEach(s =>
                {
                    if(checkAutobreak)
                    {
                        CheckForAutobreak(stop, s.Pallet);
                    }

                    if (!s.Pallet.IsBroken)
                    {
                        unbrokenPalletIds.Add(s.Pallet.PalletId);
                        items.Add(s);
                    }
                    else if (stop.IsReconcileStop)
                    {
                        s.Items.ForEach(i =>
                        {
                            if (i.CanBeReconciled == true)
                            {
                                items.Add(i);
                            }
                        });
                    }
                });
            }
        }

        protected void CheckForAutobreak(Stop stop, Pallet pallet)
        {
            // Records the break time and stop id only for an unbroken pallet set to break on stop
            // in service, at a stop that has started service.
            if (!pallet.IsBroken && pallet.BreakType == PalletBreakType.OnStopInService && stop.Status == RoutingStatus.StartedService)
            {
                pallet.BrokenDateTime = DateTime.Now;
                pallet.BrokenOnStopId = stop.Id;
            }
        }

        public bool IsOnUnbrokenPallet(Item item)
        {
            // An item without pallet info is never on an unbroken pallet.
            return item.PalletInfo != null && unbrokenPalletIds.Contains(item.PalletInfo.PalletId);
        }

        HashSet<string> unbrokenPalletIds = new HashSet<string>();
    }
}
