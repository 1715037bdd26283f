/*
 * Final-depot reconciler that acts only in 2020 mode and lets every item through OkToReconcile.
 * When driver options forbid receiving, ReconcileStopBuilder first adds arrive reconcile items to
 * the stop. If reconcile items are to be created, it optionally fills actual piece counts from
 * planned counts and then runs the base Reconcile, which also sends the request. Otherwise it only
 * sends the reconcile request. Outside 2020 mode, ReconcileStop does nothing.
 */
using System.Collections.Generic;
using Unity;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.MessageBuilders;
using GARVEVEX.Foundation.Core.UnityExt;


namespace Ralbebex.Mobile.Routing.Helpers
{
    
    public class FinalDepotReconciler : ArriveReconciler
    {
        #region Strongly-typed dependency injection (auto-constructed)

        [Dependency]
        public IConfiguration Config { get; set; }

        #endregion

        protected override bool OkToReconcile(Item reconcileItem)
        {
            return true;
        }

        public override void ReconcileStop(Stop stop)
        {
            if (Config.Is2020Mode)
            {
                var options = Resolver.Resolve<IDriverOptionsService>().GetDriverOptions();
                if (!options.CanReceive)
                {
                    // This runs before the reconcile branch, so any items it adds to the stop take
                    // part in the reconciliation below.
                    Resolver.Resolve<ReconcileStopBuilder>().Add2020ArriveReconcileItems(stop);
                }

                if (Config.CreateReconcileItems)
                {
                    if (Config.FinalDepotReconciliationRequired)
                    {
                        // Filling actual pieces first means the base Reconcile credits planned
                        // counts to the matching customer-stop items.
                        Do2020FinalDepotReconciliation(stop);
                    }
                    Reconcile(stop);
                }
                else
                {
                    SendReconcileRequest(stop);
                }
            }
        }

        // Returns a HashSet of Purpose IDs for those that are enabled for arrive reconcile.
        // If the Config Purposes are null, empty HashSet is returned.
        protected HashSet<string> GetArriveReconcilePurposeIds()
        {
            HashSet<string> reconcilePurposeIds = new HashSet<string>();
            if (Config.Purposes != null && Config.Purposes.HasData)
            {
                foreach (SyncResponsePurpose purpose in Config.Purposes.Purpose)
                {
                    if (purpose.ArrivalReconcileEnabled)
                    {
                        reconcilePurposeIds.Add(purpose.PurposeId);
                    }
                }
            }

            return reconcilePurposeIds;
        }

        private void Do2020FinalDepotReconciliation(Stop finalDepot)
        {
            // Jobs
            if (finalDepot.HasJobs)
            {
                foreach (Job job in finalDepot.Jobs)
                {
                    if (job.HasItems)
                    {
                        foreach (Item item in job.Items)
                        {
                            ReconcileItem(item);
                        }
                    }
                }
            }

            // Pallets    
            if (finalDepot.PalletSurrogates != null)
            {
                foreach (PalletSurrogate surrogate in finalDepot.PalletSurrogates)
                {
                    foreach (Item item in surrogate.Items)
                    {
                        // surrogate status tells whether arrive actually happened and we should reconcile
                        item.Status = surrogate.Status;
                        ReconcileItem(item);
                    }
                }
            }
        }

        protected void ReconcileItem(Item item)
        {
            // A non-refused item with Pcs 4 gets ActualPcs 4, while a refused item keeps its
            // current ActualPcs.
            if (item.Status != RoutingStatus.REFUSED)
            {
               item.ActualPcs = item.Pcs;
            }
        }
    }
}
