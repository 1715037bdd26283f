/*
 * Runs a mid-route sync and detects stops the server added during it. SyncTables records the
 * qualifying schedule entries, runs DoSync, and on success compares the entries again by
 * scheduleEntryId. Any new entries go to a DispatchedRouteResponseBuilder, and its output is
 * stored in RespBody. Requests carry the current guid-to-luid maps plus the base sync data.
 * GetUpdateSyncTableNames builds the table list for update syncs, turning tables on or off from
 * the receiver-only flags and config settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Xml;


using Ralbebex.Mobile.Communication.Perform.Helpers;
using Ralbebex.Mobile.Communication.Perform.Link;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Routing.Model.Models;

using Unity;
using Ralbebex.Mobile.Routing.Interfaces;

namespace Ralbebex.Mobile.Communication.Perform.Sync {
    internal abstract class MidRouteSync : NonAdminSyncBase {

        public string RespBody { get; set; }

        protected override AefStatusCode SyncTables() {

            // Post-init parameters are set before the sync, and RespBody is cleared so a value
            // from an earlier run cannot remain when no new stops arrive.
            SetPostInitSyncParams();
            RespBody = null;
            // The snapshot must be taken before DoSync, because the sync overwrites the same
            // record store that GetNewStops reads afterward.
            List<ScheduleEntryRecord> oldStops = GetStops();
            AefStatusCode syncResult = DoSync();
            if (syncResult == AefStatusCode.Success) {
                var newStops = GetNewStops(oldStops);
                if (newStops != null) {
                    ProcessesDispatchedStops(newStops);
                }

            }
            return syncResult;
        }


        protected override PLRequest BuildPLRequest() {
            PLUpdateRequest request = new PLUpdateRequest();
            // The maps are attached first, then AddSyncRequestData adds the table data to the same
            // request.
            request.GuidLuidMaps = GuidLuidMapStore.GetMaps();
            AddSyncRequestData(request);
            return request;
        }

        protected override PLResponse BuildPLResponse(string xmlResp) {

            return Serializer.Deserialize<PLUpdateResponse>(xmlResp, null);
        }

        

        private void ProcessesDispatchedStops(List<ScheduleEntryRecord> newStops) {
            DispatchedRouteResponseBuilder builder = Resolver.Resolve<IUnityContainer>().BuildUp(new DispatchedRouteResponseBuilder());
            builder.DispatchedStops = newStops;
            RespBody = builder.BuildResponse(2.ToString());
        }

        private List<ScheduleEntryRecord> GetStops() {
            List<ScheduleEntryRecord> stopRecs = new List<ScheduleEntryRecord>();
            foreach (ScheduleEntryRecord rec in MemTableStore.getRecordStore<ScheduleEntryRecord>()) {
                // Only entries with type id 6 and a nonzero scheduleEntryId are counted as stops,
                // both in the snapshot and after the sync.
                if (rec.scheduleEntryTypeId == 6 && rec.scheduleEntryId != 0) {
                    stopRecs.Add(rec);
                }
            }
            return stopRecs;
        }

        private List<ScheduleEntryRecord> GetNewStops(List<ScheduleEntryRecord> stopsBeforeSync) {
            var afterSync = GetStops();
            // Returns null unless the stop count grew. With ids {10, 11} before and {10, 11, 12}
            // after, the difference is 1 and the result is [12]. With {10, 11} before and {11, 12}
            // after, the difference is 0 and the result is null.
            int countDifference = afterSync.Count() - stopsBeforeSync.Count();
            if (countDifference <= 0) {
                return null;
            }
            Logger.Information($"received {countDifference} new stop(s)");

            // The ids from before the sync go into a set, so each entry after the sync is checked
            // once, in constant time.
            var set = new HashSet<int>();
            foreach (ScheduleEntryRecord rec in stopsBeforeSync) {
                set.Add(rec.scheduleEntryId);
            }
            var newStops = new List<ScheduleEntryRecord>();
            foreach (ScheduleEntryRecord rec in afterSync) {
                if (!set.Contains(rec.scheduleEntryId)) {
                    newStops.Add(rec);
                }
            }
            if (newStops.Count <= 0) {
                return null;
            }
            return newStops;
        }

        protected List<string> GetUpdateSyncTableNames() { 

            List<string> tableNames = new List<string>();
            tableNames.Add("ContactRecord");
            tableNames.Add("ScheduleRecord");
            tableNames.Add("ScheduleEntryRecord");
            tableNames.Add("OrderRecord");
            tableNames.Add("OrderItemRecord");
            tableNames.Add("MessageRecord");
            tableNames.Add("ServiceRecord");
            tableNames.Add("ServiceReceiptRecord");
            tableNames.Add("AdjustmentRecord");
            // PaymentEnabled and GpsEnabled are false for receiver-only users, so those users
            // never sync payment or geofence tables.
            if (PaymentEnabled) {
                tableNames.Add("PaymentRecord");
            }
            tableNames.Add("ScanHistoryRecord");
            tableNames.Add("DriverLocationRecord");

            if (GpsEnabled) {
                tableNames.Add("GeoFenceConfigRecord");
                tableNames.Add("GeoFenceAlertRecord");
            }
      
            tableNames.Add("OrderServiceReceiptRecord");
            tableNames.Add("PalletRecord");
            tableNames.Add("PalletOrderItemRecord");
            tableNames.Add("ConfirmLoadRecord");
            tableNames.Add("OrderStatusRecord");
            tableNames.Add("ItemServiceReceiptRecord");
            if (PaymentEnabled) {
                tableNames.Add("PaymentAdjustmentRecord");
                tableNames.Add("PaymentItemAdjDetailRecord");
                tableNames.Add("PaymentOrderAdjDetailRecord");
            }

            tableNames.Add("ReconcileExpectedRecord");
            tableNames.Add("ReconcileActualRecord");
            tableNames.Add("UnexpectedEntryRecord");
            tableNames.Add("WorkflowItemExpectedRecord");
            tableNames.Add("WorkflowItemActualRecord");

            if ( Config.SendReceiptsOnRouteUpdate) { 
                tableNames.Add("ReceiptPrintRecord");
            }
            
            // Media is added only when image sending is on and at least one image per stop is
            // allowed.
            if (Config.SendImagesOnRouteUpdate  &&  Config.MaxImagesPerStop > 0) {
                tableNames.Add("MediaRecord");
            }

            tableNames.Add("ScheduleEntryStatusRecord");

            tableNames.Add(HHVehicleEntryRecordTable);

            return tableNames;
        }
    }

}
