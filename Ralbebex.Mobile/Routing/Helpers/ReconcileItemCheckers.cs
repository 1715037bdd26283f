using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Routing.Helpers
{
    public class DepartReconcileItemChecker : ReconcileItemChecker
    {
        public override ReconcileType ReconcileType { get { return ReconcileType.Departure; } }
        /// <summary>
        /// Departure counts as enabled only when at least one purpose qualified during
        /// construction.
        /// </summary>
        public override bool Enabled { get { return reconcilePurposeIds.Count > 0; } }
        protected HashSet<string> reconcilePurposeIds = new HashSet<string>();

        private bool ignoreDepartureReconcileEnabled = false;

        public DepartReconcileItemChecker(IConfiguration config) : this(config, false)
        {
        }

        public DepartReconcileItemChecker(IConfiguration config, bool ignoreDepartureReconcileEnabled)
        {
            this.ignoreDepartureReconcileEnabled = ignoreDepartureReconcileEnabled;
            InitHashSet(config);
        }

        /// <param name="item">The item you want to check to see if the purpose can be reconciled.</param>
        public override bool CanBeReconciled(Item item)
        {
            // Ignored items return false without writing item.CanBeReconciled, so an earlier value
            // stays in place.
            if (Ignore(item.Status))
            {
                return false;
            }

            item.CanBeReconciled = CanBeReconciled(item.PurposeId);
            return item.CanBeReconciled.Value;
        }

        /// <param name="pallet">The pallet you want to check to see if the purpose can be reconciled.</param>
        public override bool CanBeReconciled(Pallet pallet)
        {
            pallet.CanBeReconciled = CanBeReconciled(pallet.PurposeId);
            return pallet.CanBeReconciled.Value;
        }

        public override bool CanBeReconciledIfPalletBroken(Item item, Pallet pallet)
        {
            // Departure applies no pallet rule: a broken-pallet item is judged like any other
            // item.
            return CanBeReconciled(item);
        }

        public override void PreprocessStops(IEnumerable<Stop> stops)
        {
            // no-op
        }

        protected bool CanBeReconciled(string purposeId)
        {
            return reconcilePurposeIds.Contains(purposeId);
        }

        protected void InitHashSet(IConfiguration config)
        {
            // With no purpose data the set stays empty and Enabled is false.
            if (config.Purposes != null && config.Purposes.HasData)
            {
                foreach (var purpose in config.Purposes.Purpose)
                {
                    //when the departure reconcile setting is ignored, every purpose is reconcilable
                    if(ignoreDepartureReconcileEnabled)
                    {
                        reconcilePurposeIds.Add(purpose.PurposeId);
                    }
                    else
                    {
                        if (purpose.DepartureReconcileEnabled)
                            reconcilePurposeIds.Add(purpose.PurposeId);
                    }
                }
            }
        }
    }

    public class ArrivalReconcileItemChecker : ReconcileItemChecker
    {
        public override ReconcileType ReconcileType { get { return ReconcileType.Arrival; } }
        public override bool Enabled { get { return arrivalReconcilePurposeIds.Count > 0 || departureReconcilePurposeIds.Count > 0; } }
        protected HashSet<string> arrivalReconcilePurposeIds = new HashSet<string>();
        protected HashSet<string> departureReconcilePurposeIds = new HashSet<string>();
        protected PalletStatusMap palletStatusMap;

        /// <summary>
        /// Resolved at field initialization, so the container must hold an IReconcileService before
        /// this checker is built.
        /// </summary>
        IReconcileService ReconcileSrv = Resolver.Resolve<IReconcileService>();

        public ArrivalReconcileItemChecker(IConfiguration config)
        {
            ReconcileSrv.InitHashSetsForReconcileItemPurposes(config);
            // These sets are the service's own instances, shared with it, not copies.
            arrivalReconcilePurposeIds = ReconcileSrv.ArrivalReconcilePurposeIds;
            departureReconcilePurposeIds = ReconcileSrv.DepartureReconcilePurposeIds;
        }

        /// <param name="item">The item you want to check to see if the purpose can be reconciled.</param>
        public override bool CanBeReconciled(Item item)
        {
            // Items already closed at departure or already reconciled on arrival are blocked
            // before any status or purpose test.
            item.CanBeReconciled = false == item.ClosedDuringDepartReconcile && false == item.ArriveReconcileComplete &&
                                   CanBeReconciled(item.PurposeId, item.Status, item);

            return item.CanBeReconciled.Value;
        }

        /// <param name="pallet">The pallet you want to check to see if the purpose can be reconciled.</param>
        public override bool CanBeReconciled(Pallet pallet)
        {
            bool canBeReconciled = false;
            if (pallet != null 
                && !pallet.IsBroken
                && !pallet.ClosedDuringDepartReconcile
                && !pallet.ArriveReconcileComplete
                && palletStatusMap != null)
            {
                var status = palletStatusMap.GetPalletStatus(pallet.PalletId);
                canBeReconciled = CanBeReconciled(pallet.PurposeId, status);
            }

            if (pallet != null)
                pallet.CanBeReconciled = canBeReconciled;
            return canBeReconciled;
        }

        // Checks the item against the status recorded for its pallet.
        public override bool CanBeReconciledIfPalletBroken(Item item, Pallet pallet)
        {
            bool canBeReconciled = false;
            if (palletStatusMap != null)
            {
                // Uses the merged pallet status rather than the item's own status, since a broken
                // pallet is judged as a whole.
                var status = palletStatusMap.GetPalletStatus(pallet.PalletId);
                canBeReconciled = CanBeReconciled(item.PurposeId, status);
            }

            // Unlike the pallet overload, this always writes the result, even when the map is
            // missing.
            item.CanBeReconciled = canBeReconciled;
            return canBeReconciled;
        }

        public override void PreprocessStops(IEnumerable<Stop> stops)
        {
            palletStatusMap = new PalletStatusMap(stops);
        }
        
        protected bool CanBeReconciled(string purposeId, RoutingStatus status, Item item = null)
        {
            if (Ignore(status))
            {
                return false;
            }

            if (status == RoutingStatus.COMPLETE) //for closed items that are reconciled on arrival, they shouldn't be available at depart reconcile or to edit them (departure only reconcile is used when the closer can't reconcile and mark delivered in the field i.e. to do a return)
            {
                // For a finished departure purpose only an item delivered short, e.g. 3 of 5
                // pieces, stays open; pallets pass no item and get false.
                if (departureReconcilePurposeIds.Contains(purposeId))
                    return (null != item) && (item.ActualPcs < item.Pcs);
                else
                    return arrivalReconcilePurposeIds.Contains(purposeId);
            }
            else
                return departureReconcilePurposeIds.Contains(purposeId);
        }
    }
}
