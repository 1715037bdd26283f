using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Routing.Helpers
{
    /// <summary>
    /// One subclass exists per reconcile direction; callers run PreprocessStops before the pallet
    /// checks that depend on it.
    /// </summary>
    public abstract class ReconcileItemChecker
    {
        // Whether the reconcile type is enabled in the configuration.
        // If the reconcile type is disabled, items of that type should not be unloaded from the route.
        public abstract bool Enabled { get; }

        /// <summary>
        /// Whether the reconcile purpose on the given item can be reconciled.
        /// </summary>
        /// <returns><c>true</c>, if the purpose is in the purpose map for this reconcile type, <c>false</c> otherwise.</returns>
        /// <param name="item">The item you want to check to see if the purpose can be reconciled.</param>
        public abstract bool CanBeReconciled(Item item);

        /// <summary>
        /// Whether the given pallet can be reconciled. Checks the purpose id on the pallet.
        /// </summary>
        /// <returns><c>true</c>, if the pallets purpose is in the purpose map for this reconcile type, <c>false</c> otherwise.</returns>
        /// <param name="pallet">The pallet you want to check to see if the purpose can be reconciled.</param>
        public abstract bool CanBeReconciled(Pallet pallet);

        /// <summary>
        /// Basically a surrogate pallet is using a different set of rules to determine if the pallet is reconcilable.
        /// </summary>
        public abstract bool CanBeReconciledIfPalletBroken(Item item, Pallet pallet);

        /// <summary>
        /// Allows the item checker to go through the stops and configure each item to be arrivable/departable etc.
        /// </summary>
        public abstract void PreprocessStops(IEnumerable<Stop> stops);

        /// <summary>
        /// ReconcileType
        /// </summary>
        public abstract ReconcileType ReconcileType { get; }
        
        /// <summary>
        /// Ignores the statuses that should never be reconciled.
        /// </summary>
        /// <returns><c>true</c>, if the status is CloseException or Unassigned, <c>false</c> otherwise.</returns>
        /// <param name="status">Status.</param>
        protected bool Ignore(RoutingStatus status)
        {
            // These two statuses are excluded before any purpose lookup, whatever the
            // configuration says.
            return status == RoutingStatus.CloseException || status == RoutingStatus.Unassigned;
        }
    }
}
