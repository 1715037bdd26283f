/*
 * Depot arrive reconciliation. Items handled at a depot are matched against items on the trip's
 * completed customer stops, and their pieces are credited to those items. ReconcileStop decides
 * whether to run. Reconcile collects the final-status customer stops and builds a ReconcileItemMap
 * over them, then passes job items and pallet surrogate items through ReconcileItems and marks
 * matching pallets. It then persists everything and sends the reconcile request. Subclasses choose
 * which job items qualify through OkToReconcile. The update lists are instance state that
 * accumulates across calls, and only stopsToUpdate is cleared at the start of Reconcile.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Extensions;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Unity;

using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.MessageBuilders;

namespace Ralbebex.Mobile.Routing.Helpers
{
    public abstract class ArriveReconciler : IDepotReconciler
    {
        #region Strongly-typed dependency injection (auto-constructed)
        /// <summary>
        /// These properties are filled by Unity property injection, so instances must be created or
        /// built up through the container.
        /// </summary>
        [Dependency]
        public IUnityContainer Container { get; set; }

        [Dependency]
        public IRoutingDatabaseService DbService { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }
        #endregion

        protected ReconcileItemMap ItemMap { get; set; }
        protected List<Stop> Stops { get; set; }

        /// <summary>
        /// itemsToUpdate holds matched items on customer stops, while reconcileItemsToUpdate holds
        /// the depot-side items that were credited.
        /// </summary>
        protected List<Item> itemsToUpdate = new List<Item>();
        protected List<Item> reconcileItemsToUpdate = new List<Item>();
        protected List<PalletSurrogate> surrogatesToUpdate = new List<PalletSurrogate>();
        protected List<PalletInfo> palletInfoToUpdate = new List<PalletInfo>();

        /// <summary>
        /// HashSets keep a pallet or stop from being queued twice when several items or surrogates
        /// refer to it.
        /// </summary>
        protected HashSet<Pallet> palletsToUpdate = new HashSet<Pallet>();
        protected HashSet<Stop> stopsToUpdate = new HashSet<Stop>();

        public virtual void ReconcileStop(Stop depot)
        {
            // Runs only when the depot has jobs or at least one pallet surrogate.
            if (depot.HasJobs || (depot.PalletSurrogates != null && depot.PalletSurrogates.Count > 0))
            {
                Reconcile(depot);
            }
        }

        // common logic
        protected void Reconcile(Stop depot)
        {
            // Expand to get list of stops on route requiring arrive reconciliation
            // Stops could have already been arrive reconciled, so skip them
            Stops = depot.ParentTrip.Stops.Where(s => s.HasFinalStatus && s.IsCustomerStop).ToList();

            // Build itemMap of list items on other stops requiring reconciliation
            ItemMap = Container.BuildUp(new ReconcileItemMap());
            // The map is built only from customer stops in a final status, so items on unfinished
            // stops can never be matched.
            ItemMap.BuildItemMap(Stops);

            // Reset in case non-empty from previously performed actions
            stopsToUpdate.Clear();

            // Reconcile jobs, then pallets
            depot.Jobs.ForEach(reconcileJob =>
            {
                // Passing false means job items qualify only through the subclass's OkToReconcile
                // rule.
                ReconcileItems(reconcileJob.Items, false);
            });

            ReconcilePallets(depot);

            Logger.Information($"Arrive reconcile item count: {reconcileItemsToUpdate.Count}");
            // The depot is flagged before UpdateDb, so the persisted depot row carries the
            // reconciled state.
            depot.IsArriveReconciled = true;

            // Persist results
            UpdateDb(depot);
            // Each extra call writes that stop and also rewrites every accumulated list, because
            // UpdateDb persists all of them on each call.
            stopsToUpdate.ForEach(stop => UpdateDb(stop));

            // The request is sent after persistence, using the depot-side items collected during
            // this pass.
            SendReconcileRequest(depot);
        }


        protected abstract bool OkToReconcile(Item item);

        protected void ReconcileItems(List<Item> reconcileItems, bool servicedOnPallet)
        {
            if (reconcileItems == null)
                return;

            foreach (Item reconcileItem in reconcileItems)
            {
                // The single | evaluates OkToReconcile even for pallet items, and every pallet
                // item qualifies whatever that rule returns.
                if (OkToReconcile(reconcileItem) | servicedOnPallet)
                {
                    // The depot item is queued for persistence and sending even when no matching
                    // item is found below.
                    reconcileItemsToUpdate.Add(reconcileItem);

                    // Find match on other stops and reconcile
                    Item item = ItemMap.GetMatchingItem(reconcileItem);
                    if (item != null)
                    {
                        item.ArriveReconciledPcs += reconcileItem.ActualPcs;
                        // Pieces accumulate across depot items that match the same item. For
                        // example, 2 pieces already credited plus 3 now gives 5, which completes
                        // an item with 5 actual pieces. An added depot item completes its match
                        // regardless of count.
                        item.ArriveReconcileComplete = (item.ArriveReconciledPcs >= item.ActualPcs || reconcileItem.IsAdded);
                        // Pallet info is flagged only for pallet items that found a match.
                        if (servicedOnPallet && reconcileItem.PalletInfo != null)
                        {
                            reconcileItem.PalletInfo.ServicedOnPallet = true;
                            palletInfoToUpdate.Add(reconcileItem.PalletInfo);
                        }

                        itemsToUpdate.Add(item);
                        StopIsArriveReconciled(item.ParentStop);
                    }
                }
            }
        }

        protected void  StopIsArriveReconciled(Stop stop)
        {
            // Only the first reconciliation of a stop queues it, so each stop is persisted once
            // per pass.
            if (stop != null && !stop.IsArriveReconciled)
            {
                stop.IsArriveReconciled = true;
                stopsToUpdate.Add(stop);
            }
        }

        protected void ReconcilePallets(Stop depot)
        {
            if (depot.PalletSurrogates != null)
            {
                HashSet<string> completedPalletIds = new HashSet<string>();
                foreach (PalletSurrogate palletSurrogate in depot.PalletSurrogates)
                {
                    // If surrogate is completed, mark parent Pallet completed
                    if (palletSurrogate.Status == RoutingStatus.COMPLETE)
                    {
                        // Collects the pallet ids of completed depot surrogates, so that
                        // surrogates of the same pallets on customer stops can be marked below.
                        completedPalletIds.Add(palletSurrogate.Pallet.PalletId);
                        // Weird, but done to notify server we're complete
                        palletSurrogate.Pallet.ArriveReconcileComplete = true;
                    }

                    // Reconcile pallet items
                    ReconcileItems(palletSurrogate.Items, true);
                }

                // Mark other Pallet records complete
                if (completedPalletIds.Count > 0)
                {
                    MarkPalletsAsReconciled(completedPalletIds);
                }
            }
        }


        /// <summary>
        /// Relies on Stops having been set by Reconcile. It marks both the surrogate and its pallet
        /// complete for every surrogate whose pallet id is in the set.
        /// </summary>
        protected void MarkPalletsAsReconciled(HashSet<string> palletIds)
        {
            foreach (Stop stop in Stops)
            {
                if (stop.PalletSurrogates != null)
                {
                    foreach (PalletSurrogate surrogate in stop.PalletSurrogates)
                    {
                        if (palletIds.Contains(surrogate.Pallet.PalletId))
                        {
                            surrogate.ArriveReconcileComplete = true;
                            surrogatesToUpdate.Add(surrogate);

                            surrogate.Pallet.ArriveReconcileComplete = true;
                            palletsToUpdate.Add(surrogate.Pallet);
                        }
                    }
                }
            }
        }

        // Persist stop, item results
        protected void UpdateDb(Stop depot)
        {
            // The stop is updated first, then each accumulated list is inserted or replaced as a
            // batch.
            DbService.Update(depot);

            DbService.InsertOrReplaceAll(reconcileItemsToUpdate);
            DbService.InsertOrReplaceAll(itemsToUpdate);
            DbService.InsertOrReplaceAll(palletsToUpdate);
            DbService.InsertOrReplaceAll(surrogatesToUpdate);
            DbService.InsertOrReplaceAll(palletInfoToUpdate);
        }

        // Send reconciled items and the last location
        protected void SendReconcileRequest(Stop depot)
        {
            ReconcileRequestBuilder.SendReconcileRequest(depot, reconcileItemsToUpdate);
        }
    }
}
