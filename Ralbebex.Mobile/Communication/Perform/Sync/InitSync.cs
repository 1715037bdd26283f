/*
 * Runs the init sync that loads a route onto the device. It rebuilds the route tables, sends a
 * PLInitRequest and reads the reply as a PLInitResponse. The tables requested depend on the GPS,
 * payment, trailer mapping and receiver-only settings. Before syncing, every table used by this
 * sync or by a later finalize sync must be known to the database service, or an exception stops
 * the sync. After a successful sync, each schedule entry is marked available for service.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Communication.Perform.Helpers;
using Ralbebex.Mobile.Communication.Perform.Link;
using Ralbebex.Mobile.Communication.Perform.Records;
using GARVEVEX.Foundation.Core.Xml;
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Communication.Perform.Models;
using Ralbebex.Mobile.Routing.Model.Models;
using System.Linq;

namespace Ralbebex.Mobile.Communication.Perform.Sync
{
    class InitSync : NonAdminSyncBase
    {
        public override T2020SyncType SyncType {
            get { return T2020SyncType.Init; }
        }

        protected override PLRequest BuildPLRequest() {
            return new PLInitRequest();
        }

        public override List<string> GetSyncTableNames() {
            List<string> tableNameList = new List<string>();

            tableNameList.Add( "ContactRecord" );
            tableNameList.Add( "OrderRecord" );
            tableNameList.Add( "ScheduleRecord" );
            tableNameList.Add( "ScheduleEntryRecord" );
            tableNameList.Add( "OrderItemRecord" );

            if ( this.GpsEnabled ) {
                tableNameList.Add( "AlertRecord" );
                tableNameList.Add( "GeoFenceConfigRecord" );
            }

            tableNameList.Add( "PalletRecord" );
            tableNameList.Add( "PalletOrderItemRecord" );

            if ( this.PaymentEnabled ) {
                tableNameList.Add( "PaymentAdjustmentRecord" );
            }

            if ( this.TrailerMappingEnabled ) {
                tableNameList.Add( "TrailerConfigRecord" );
                tableNameList.Add( "TrailerZoneRecord" );
                tableNameList.Add( "TrailerZonePalletRecord" );
                tableNameList.Add( "TrailerZoneOrderItemRecord" );
            }

            // Receiver-only devices get the reconcile tables instead of workflow items and
            // messages.
            if ( !this.IsReceiverOnly ) {
                tableNameList.Add( "WorkflowItemExpectedRecord" );
                tableNameList.Add( "MessageRecord" );
            }
            else {
                tableNameList.Add( "ReconcileExpectedRecord" );
                tableNameList.Add( "ReconcileActualRecord" );
            }

            return tableNameList;
        }

        protected override AefStatusCode SyncTables() {
            // Runs before DoSync so the synced rows land in freshly created route tables; admin
            // tables are kept.
            this.ClearRouteTables();
            AefStatusCode status = base.DoSync();
            base.ShowSyncSummary( T2020SyncType.Init );
            if (status == AefStatusCode.OK) {
                this.PostSyncProcessing();
            }
            return status;
        }

        /// <summary>
        /// Sets availForServiceFl to 1 on every in-memory schedule entry and writes each one back
        /// with sync status 1. It then logs the record counts of the route tables.
        /// </summary>
        private void PostSyncProcessing() {
            
            RecordStore<ScheduleEntryRecord> scheduleEntryStore = MemTableStore.getRecordStore<ScheduleEntryRecord>();
            foreach( ScheduleEntryRecord entry in scheduleEntryStore ) {
                entry.availForServiceFl = 1;
                scheduleEntryStore.UpsertRecord( entry, 1 );
            }

            T2020DatabaseService service = T2020DatabaseService.GetService();
            service.LogRouteTables( "post init sync");
        }

        private void ClearRouteTables() {
            T2020DatabaseService service = T2020DatabaseService.GetService();
            service.DropTables(dropAdminTables:false);
            service.CreateRouteTables();
            CustomerMap.Clear();

            //Before passing anything off to the server
            // iterate over each table type and verify it has a table in the sqlite DB
            var tableMap = this.GetSyncTableNames();
            // init:false stops the constructor from reading schedule records; only its table list
            // is needed here.
            var finalizeSync = new FinalizeSync( init: false );
            tableMap.AddRange( finalizeSync.GetSyncTableNames() );

            // Distinct removes the names both lists share, such as ScheduleRecord. IsPersisted
            // checks only the service's table maps, not the SQLite file, so a name missing from
            // those maps throws InvalidOperationException out of SyncTables.
            foreach (var tableName in tableMap.ToList().Distinct()) 
            {
                bool persisted = service.IsPersisted( tableName );
                if (!persisted) {
                    throw new System.InvalidOperationException( tableName + " is missing from the DB" );
                }
            }
        }

        protected override PLResponse BuildPLResponse(string xmlResp) {
            return Serializer.Deserialize<PLInitResponse>(xmlResp);
        }
    }
}
