/*
 * Defines the sync that checks route names against the server. It syncs only RouteRecord: it
 * clears that table first, runs DoSync, and shows a route summary whatever the result. It
 * overrides SyncTables, so MidRouteSync's new-stop detection and RespBody are skipped here. Its
 * request holds only the guid-to-luid maps, and its route parameters carry the given route names
 * with a fixed vehicle id of "0" and an empty trip date.
 */
using System.Collections.Generic;

using Ralbebex.Mobile.Communication.Perform.Helpers;
using Ralbebex.Mobile.Communication.Perform.Link;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication;

using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Xml;

using Unity;

using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Interfaces;


namespace Ralbebex.Mobile.Communication.Perform.Sync {
    internal class RouteVerifySync : MidRouteSync {

        public override T2020SyncType SyncType {
            get {
                return T2020SyncType.Route;
            }
        }

        public string RouteNames { get; set; }

        public RouteVerifySync(string routeNames) {
            RouteNames = routeNames;
        }

        protected override PLRequest BuildPLRequest() {
            return new PLRouteRequest() { GuidLuidMaps = GuidLuidMapStore.GetMaps() };
        }

        protected override PLResponse BuildPLResponse(string xmlResp) {

            return Serializer.Deserialize<PLRouteResponse>(xmlResp, null);
        }

        public override List<string> GetSyncTableNames() {
            return new List<string>() { "RouteRecord" };
        }

        protected override AefStatusCode SyncTables() {

            // The table is emptied before the sync, so after a run it holds only the records this
            // sync returned.
            ClearSyncTables(GetSyncTableNames());
            AefStatusCode syncResult = DoSync();
            // The summary is shown even when syncResult is not Success.
            ShowSyncSummary(T2020SyncType.Route);
            return syncResult;
        }

        protected override void SetRouteSyncParams(DriverOptions options) {
            // Replaces the base route parameters with the names given to the constructor, so the
            // driver options passed in are not used.
            syncParams.RouteNumbers = RouteNames;
            syncParams.VehicleId = "0";
            syncParams.TripDate = "";
        }
    }

} // namespace
