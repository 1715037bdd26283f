/*
 * Coordinates stop reconciliation for a route through services injected by the container.
 * CheckStop and DoStopReconciliation build helper objects through the container, and the
 * reconciler is chosen from the stop's type and, for ad-hoc depots, its reconcile type.
 * DepartReconcilePostProcessing walks the serviced trip's customer stops after departure and
 * settles their status, persisting each stop once. PrepareForStopDisplay rebuilds the shared
 * MultiItemReconcileMap from a stop's pending items. GetConfirmLoadBarcodes totals pieces per
 * barcode across customer stops, and InitHashSetsForReconcileItemPurposes fills the purpose-id
 * sets exposed by the two properties.
 */
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Model.Actions;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Unity;
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Core.Services;

namespace Ralbebex.Mobile.Routing.Services
{
    public class ReconcileService : IReconcileService
    {
        [Dependency]
        public IConfiguration Config { get; set; }
        [Dependency]
        public IUnityContainer Container { get; set; }
        [Dependency]
        public IRoutingService Routing { get; set; }
        [Dependency]
        public IRoutingDatabaseService DbService { get; set; }
        [Dependency]
        public ILoggerService Logger { get; set; }

        /// <summary>
        /// This map is replaced on each PrepareForStopDisplay call and stays null until the first
        /// call.
        /// </summary>
        public MultiItemReconcileItemMap MultiItemReconcileMap { get; internal set; } = null;

        public HashSet<string> ArrivalReconcilePurposeIds { get => arrivalReconcilePurposeIds; }
        public HashSet<string> DepartureReconcilePurposeIds { get => departureReconcilePurposeIds; }

        protected HashSet<string> arrivalReconcilePurposeIds = new HashSet<string>();
        protected HashSet<string> departureReconcilePurposeIds = new HashSet<string>();

        public void CheckStop(Stop stop)
        {
            Container.BuildUp(new ReconcileStopBuilder()).CheckStop(stop);
        }

        public void DoStopReconciliation(Stop stop)
        {
            GetReconciler(stop)?.ReconcileStop(stop);
        }

        /// <summary>
        /// An ad-hoc depot departure reuses StartDepotReconciler. Any other stop type or reconcile
        /// type yields null, which makes DoStopReconciliation do nothing.
        /// </summary>
        private IDepotReconciler GetReconciler(Stop stop)
        {
            switch (stop.StopType)
            {
                case StopTypes.STARTDEPOT:
                    {
                        return Container.BuildUp(new StartDepotReconciler());
                    }
                case StopTypes.FINALDEPOT:
                    {
                        return Container.BuildUp(new FinalDepotReconciler());
                    }
                case StopTypes.ADHOCDEPOT:
                    {
                        switch (stop.ReconcileType)
                        {
                            case ReconcileType.DepotArrive:
                                {
                                    return Container.BuildUp(new AdHocDepotArriveReconciler());
                                }
                            case ReconcileType.DepotDepart:
                                {
                                    return Container.BuildUp(new StartDepotReconciler());
                                }
                        }

                        break;
                    }
            }

            return null;
        }

        public void DepartReconcilePostProcessing()
        {
            var stops = Container.ResolveOrNull<IRoute>()?.ServicedTrip?.Stops;
            if (stops != null)
            {
                foreach (var stop in stops)
                {
                    if (stop.IsCustomerStop)
                    {
                        // saved records whether a routing call has already persisted the stop. If
                        // none has, DbService.Update at the end writes it, so each stop is saved
                        // once.
                        bool saved = Routing.SetAcceptForStop(stop, false);

                        // The IsDepartReconciled flag makes the status rules run only once per
                        // stop across repeated calls, although the accept flag is reset on every
                        // call.
                        if (!stop.IsDepartReconciled)
                        {
                            stop.IsDepartReconciled = true;

                            if (stop.HasJobs)
                            {
                                // Status is settled only when every job is final. Stops that still
                                // have open jobs keep their current status.
                                if (stop.Jobs.All(job => job.HasFinalStatus))
                                {
                                    if (stop.HasDependentStops)
                                    {
                                        // if all jobs are missed, the stop is missed; otherwise the stop is arrived
                                        if (stop.Jobs.All(j => j.Status == RoutingStatus.MISSED))
                                        {
                                            // set the stop status to missed
                                            stop.Status = Config.EnableMWA ? RoutingStatus.MissedWithArrival : RoutingStatus.MISSED;
                                            Logger.Information($"Missed stop: {stop}");
                                        }
                                        else
                                        {
                                            Routing.SetCompleteForStop(stop, false, false, false, null);
                                            saved = true;
                                        }
                                    }
                                    else
                                    {
                                        Routing.SetMDRForStop(stop);
                                        saved = true;
                                    }
                                }
                            }
                        }

                        if (!saved) DbService.Update(stop);
                    }
                }
            }
        }

        public void PrepareForStopDisplay(Stop stop)
        {
            // The map is recreated even when stop is null, which drops any groups from an earlier
            // stop.
            MultiItemReconcileMap = new MultiItemReconcileItemMap();

            if (null != stop && stop.HasPendingItems)
            {
                stop.ForEachItem(i =>
                {
                    if (i.Status.IsPending())
                    {
                        // note that we are throwing away the result here because we only care about the
                        // side effect of the hashing and mapping to amalgamate the items into groups
                        MultiItemReconcileMap.AddItem(i);
                    }
                });
            }
        }

        /// <summary>
        /// Maps a barcode key to the total pieces of every reconcilable item that carries it.
        /// Checker must be set before AddBarcodes is called.
        /// </summary>
        internal class BarcodeHashSet : Dictionary<string, int>
        {
            internal ReconcileItemChecker Checker { get; set; }

            internal void AddBarcodes(Item item)
            {
                if (Checker.CanBeReconciled(item) && item.HasBarcodes)
                {
                    item.Barcodes.BarcodeList.ForEach(bc =>
                    {
                        // For example, two items of 3 pieces each that share barcode "X" leave
                        // this["X"] = 6.
                        if (TryGetValue(bc.Key, out int qty))
                        {
                            this[bc.Key] = qty + item.Pcs;
                        }
                        else
                        {
                            this.Add(bc.Key, item.Pcs);
                        }
                    });
                }
            }
        }

        public Dictionary<string, int> GetConfirmLoadBarcodes()
        {
            BarcodeHashSet result = new BarcodeHashSet();

            // Without a resolved route, the result is an empty dictionary.
            IRoute route = Container.ResolveOrNull<IRoute>();
            if (route != null)
            {
                result.Checker = new DepartReconcileItemChecker(Config, true);

                route.ForEachStop(stop =>
                {
                    if (stop.IsCustomerStop)
                    {
                        // Items and pallet surrogates are counted from customer stops only.
                        stop.ForEachItem(item => result.AddBarcodes(item));
                        stop.PalletSurrogates?.ForEach(ps => result.AddBarcodes(ps));
                    }
                });
            }

            return result;
        }

        /// <summary>
        /// This reads the config argument rather than the injected Config. The sets are never
        /// cleared, so repeated calls add to them, and duplicate ids collapse.
        /// </summary>
        public void InitHashSetsForReconcileItemPurposes(IConfiguration config)
        {
            if (null != config.Purposes && config.Purposes.HasData)
            {
                foreach (var purpose in config.Purposes.Purpose)
                    if (purpose.ArrivalReconcileEnabled)
                        arrivalReconcilePurposeIds.Add(purpose.PurposeId);
                    else if (purpose.DepartureReconcileEnabled)
                        departureReconcilePurposeIds.Add(purpose.PurposeId);
            }
        }
    }
}
