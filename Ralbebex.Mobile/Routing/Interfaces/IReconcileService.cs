/*
 * Contract for stop reconciliation: checking a stop, reconciling it, post-processing on departure,
 * preparing it for display, and reading a barcode-to-integer map for confirm load.
 * InitHashSetsForReconcileItemPurposes takes the configuration, and the arrival and departure
 * purpose-id sets and the multi-item map are exposed through getter-only properties.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Interfaces;

namespace Ralbebex.Mobile.Routing.Interfaces
{
    public interface IReconcileService
    {
        MultiItemReconcileItemMap MultiItemReconcileMap { get; }
        HashSet<string> ArrivalReconcilePurposeIds { get; }
        HashSet<string> DepartureReconcilePurposeIds { get; }
        void CheckStop( Stop stop );
        void DoStopReconciliation( Stop reconcileStop );
        void DepartReconcilePostProcessing();
        void PrepareForStopDisplay( Stop stop );
        Dictionary<string, int> GetConfirmLoadBarcodes();
        void InitHashSetsForReconcileItemPurposes( IConfiguration config );
    }
}
