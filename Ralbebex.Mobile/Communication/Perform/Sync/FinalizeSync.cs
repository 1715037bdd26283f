/*
 * Runs the finalize sync that closes out a trip. It sends a PLFinalizeRequest carrying the shared
 * sync request data and reads the reply as a PLFinalizeResponse. On an OK status it publishes the
 * TripCompleted event. The constructor takes the schedule id from the first in-memory
 * ScheduleRecord unless init is false, which lets other code create an instance just to read its
 * table list. Polling is not restarted after this sync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Communication.Perform.Helpers;
using Ralbebex.Mobile.Communication.Perform.Link;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using GARVEVEX.Foundation.Core.Xml;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;

namespace Ralbebex.Mobile.Communication.Perform.Sync
{
    internal class FinalizeSync : SyncBase
    {
        public override T2020SyncType SyncType {
            get { return T2020SyncType.Finalize; }
        }

        [Publishes("TripCompleted")]
        public event EventHandler TripComplete;

        /// <summary>
        /// With init false the store lookup is skipped entirely. With init true, ScheduleId is set
        /// only when the in-memory store is a RecordStore&lt;ScheduleRecord&gt; holding at least
        /// one record; otherwise it is left as it was.
        /// </summary>
        public FinalizeSync(bool init = true) {
            this.RestartPolling = false;

            if ((init) &&
                (MemTableStore.getRecordStore<ScheduleRecord>() is RecordStore<ScheduleRecord> scheduleRecords) &&
                (scheduleRecords.GetCount() > 0)) {
                ScheduleRecord scheduleRecord = scheduleRecords.GetRecordByIndex(0);
                this.syncParams.ScheduleId = scheduleRecord.scheduleId;
                LoggerUtil.ConsoleLog("scheduleId: " + this.syncParams.ScheduleId);
            }
        }

        protected override PLRequest BuildPLRequest() {
            PLFinalizeRequest request = new PLFinalizeRequest();
            base.AddSyncRequestData(request);
            return request;
        }

        protected override PLResponse BuildPLResponse(string xmlResp) {
            return Serializer.Deserialize<PLFinalizeResponse>(xmlResp);
        }

        /// <summary>
        /// InitSync checks every name returned here against the database service's table maps
        /// before an init sync, so each name must be a key in those maps.
        /// </summary>
        public override List<string> GetSyncTableNames() {
            List<string> tableNameList = new List<string>();

            AddIfHasData(tableNameList, "ContactRecord");
            AddIfHasData(tableNameList, "ScheduleRecord");
            AddIfHasData(tableNameList, "ScheduleEntryRecord");
            AddIfHasData(tableNameList, "OrderRecord");
            AddIfHasData(tableNameList, "OrderItemRecord");
            AddIfHasData(tableNameList, "MessageRecord");
            AddIfHasData(tableNameList, "ServiceRecord");
            AddIfHasData(tableNameList, "ServiceReceiptRecord");
            AddIfHasData(tableNameList, "AdjustmentRecord");
            AddIfHasData(tableNameList, "PaymentRecord");
            AddIfHasData(tableNameList, "AppLogRecord");
            AddIfHasData(tableNameList, "ScanHistoryRecord");
            AddIfHasData(tableNameList, "DriverLocationRecord");
            AddIfHasData(tableNameList, "GeoFenceAlertRecord");
            AddIfHasData(tableNameList, "OrderServiceReceiptRecord");
            AddIfHasData(tableNameList, "ReconcileExpectedRecord");
            AddIfHasData(tableNameList, "ReconcileActualRecord");
            AddIfHasData(tableNameList, "PalletRecord");
            AddIfHasData(tableNameList, "ConfirmLoadRecord");
            AddIfHasData(tableNameList, "ItemServiceReceiptRecord");
            AddIfHasData(tableNameList, "PaymentOrderAdjDetailRecord");
            AddIfHasData(tableNameList, "PaymentItemAdjDetailRecord");
            AddIfHasData(tableNameList, "ReceiptPrintRecord");
            AddIfHasData(tableNameList, "UnexpectedEntryRecord");
            AddIfHasData(tableNameList, "WorkflowItemExpectedRecord");
            AddIfHasData(tableNameList, "WorkflowItemActualRecord");
            AddIfHasData(tableNameList, "MediaRecord");
            AddIfHasData(tableNameList, "ScheduleEntryStatusRecord");
            AddIfHasData(tableNameList, HHVehicleEntryRecordTable);

            return tableNameList;
        }

        /// <summary>
        /// Appends every name passed to it without looking at the table's contents, so the list
        /// always holds all 29 names above.
        /// </summary>
        protected void AddIfHasData(List<string> tableNameList, string tableName) {
            tableNameList.Add(tableName);
        }

        protected override AefStatusCode SyncTables() {
            // SetPostInitSyncParams runs before DoSync. The TripCompleted event goes out only when
            // DoSync returns OK, and the status is returned either way.
            this.SetPostInitSyncParams();

            AefStatusCode status = this.DoSync();
            if (status == AefStatusCode.OK) {
                EventUtil.PublishEvent( this, TripComplete );
            }

            return status;
        }

        /// <summary>
        /// Keeps only the non-depot stops of the first trip and sorts them by ascending last status
        /// update time. List.Sort is not stable, so stops with equal times may come back in any
        /// order.
        /// </summary>
        protected List<Stop> GetSortedStops(IRoute route) {
            // Finalization only cares about stops where the driver actually did something. Remove depot stops.
            List<Stop> stops = route.Trip[0].Stops.Where(stop => !stop.IsDepot).ToList();

            // sort by timestamp of the last status update on each stop
            stops.Sort( (Stop s1, Stop s2) => DateTime.Compare( s1.LastStatusUpdateTime, s2.LastStatusUpdateTime ) );

            return stops;
        }
    }
}
