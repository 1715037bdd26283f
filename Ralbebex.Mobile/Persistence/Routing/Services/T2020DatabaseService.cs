/*
 * Manages the SQLite tables for route and admin records on top of SQLiteDatabaseService. The
 * constructor builds two maps from table name to record type, and these maps drive table creation,
 * dropping, lookup and logging. Four extra model tables are created and dropped together with the
 * route tables. Sync code gets the instance through GetService, drops and recreates tables before
 * a sync, and uses IsPersisted and GetTableRecordType to check and resolve table names. An
 * AbandonRoute event drops the route data but keeps the admin tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Communication.Perform.Helpers;
using Ralbebex.Mobile.Communication.Perform.Models;
using Ralbebex.Mobile.Communication.Perform.Records;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Services;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using IConfiguration = Ralbebex.Mobile.Core.Interfaces.IConfiguration;

namespace Ralbebex.Mobile.Persistence.Routing.Services
{
    public class T2020DatabaseService : SQLiteDatabaseService, I2020DatabaseService, IDatabaseService
    {
        private TableMap RouteTableMap { get; set; }

        private TableMap AdminTableMap { get; set; }

        /// <summary>
        /// Left-aligns the name in 30 characters and right-aligns the count in 7. For example,
        /// OrderRecord with 12 rows prints the name padded to 30, a space, then five spaces and 12.
        /// </summary>
        private string tableLogFmt = "{0,-30} {1,7}";

        /// <summary>
        /// The base receives a null string. Both maps are built here, so every other member can
        /// rely on them being filled.
        /// </summary>
        public T2020DatabaseService()
            : base((string)null)
        {
            BuildAdminTableMap();
            BuildRouteTableMap();
        }

        public void Init2020TablesForDemoMode() {
            IConfiguration config = Resolver.Resolve<IConfiguration>();
            // Route tables are created only in 2020 mode with demo mode on, and only when they do
            // not exist yet, so repeat calls do nothing.
            if (config.Is2020Mode && config.IsDemoMode && !AreRouteTablesCreated) {
                base.Logger.Information( "Creating 2020 route DB for demo mode" );
                CreateRouteTables();
            }
        }

        /// <summary>
        /// Left empty: tables are created by CreateRouteTables and CreateAdminTables when a sync or
        /// demo mode needs them.
        /// </summary>
        public override void CreateDatabase() {
        }

        /// <summary>
        /// The four model types outside the map are created here and dropped in DropTables, so the
        /// two lists must be kept in step.
        /// </summary>
        public void CreateRouteTables() {
            CreateTables( RouteTableMap, "CreateRouteTables" );
            base.CreateTable( typeof(MobileFormData) );
            base.CreateTable( typeof(StopInfo) );
            base.CreateTable( typeof(RouteInfo) );
            base.CreateTable( typeof(GuildToLuidMapPair) );
        }

        /// <summary>
        /// Queries sqlite_master for the first type the route map enumerates, matching its class
        /// name without regard to case. No other route table is checked. The query uses the type's
        /// Name, not the map key.
        /// </summary>
        public bool AreRouteTablesCreated {
            get {
                string firstTable = RouteTableMap.Values.First().Name;
                return base.ExecuteScalar<int>( "SELECT count(1) FROM sqlite_master WHERE type = 'table' AND name = '"
                                                + firstTable + "' COLLATE NOCASE;" ) > 0;
            }
        }

        public void CreateAdminTables() {
            CreateTables( AdminTableMap, "CreateAdminTables" );
        }

        private void CreateTables(TableMap tableMap, string profileInfo) {
            Profiler profiler = new Profiler( "T2020DatabaseService." + profileInfo );
            foreach (Type tableType in tableMap.Values) {
                base.CreateTable( tableType );
            }
            profiler.Stop();
        }

        /// <summary>
        /// Drops the route and model tables and keeps the admin tables.
        /// </summary>
        [SubscribesTo("AbandonRoute")]
        public void OnAbandonRoute(object sender, EventArgs e) {
            DropTables( dropAdminTables: false );
        }

        /// <summary>
        /// Route tables and the four model tables are always dropped; admin tables are dropped only
        /// when dropAdminTables is true. AdminSync passes true; InitSync and AbandonRoute pass
        /// false.
        /// </summary>
        public void DropTables(bool dropAdminTables) {
            Profiler profiler = new Profiler( "T2020DatabaseService.DropTables" );
            if (dropAdminTables) {
                DropTables( AdminTableMap );
            }
            DropTables( RouteTableMap );
            base.DropTable( typeof(MobileFormData) );
            base.DropTable( typeof(StopInfo) );
            base.DropTable( typeof(RouteInfo) );
            base.DropTable( typeof(GuildToLuidMapPair) );
            profiler.Stop();
        }

        private void DropTables(TableMap tableMap) {
            foreach (Type tableType in tableMap.Values) {
                base.DropTable( tableType );
            }
        }

        private void BuildAdminTableMap() {
            AdminTableMap = new TableMap();
            AddToMap( AdminTableMap, new CenterRecord() );
            AddToMap( AdminTableMap, new CenterReasonRecord() );
            AddToMap( AdminTableMap, new PaymentTypeRecord() );
            AddToMap( AdminTableMap, new PurposeRecord() );
            AddToMap( AdminTableMap, new PurposeCategoryRecord() );
            AddToMap( AdminTableMap, new RouteRecord() );
            AddToMap( AdminTableMap, new WorkflowRecord() );
            AddToMap( AdminTableMap, new VehicleRecord() );
            AddToMap( AdminTableMap, new UserRecord() );
            AddToMap( AdminTableMap, new PreferenceRecord() );
            AddToMap( AdminTableMap, new AlertTypeRecord() );
            AddToMap( AdminTableMap, new HandheldUserPermissionRecord() );
        }

        private void BuildRouteTableMap() {
            RouteTableMap = new TableMap();
            AddToMap( RouteTableMap, new AdjustmentRecord() );
            AddToMap( RouteTableMap, new AlertRecord() );
            AddToMap( RouteTableMap, new AppLogRecord() );
            AddToMap( RouteTableMap, new ConfirmLoadRecord() );
            AddToMap( RouteTableMap, new ContactRecord() );
            AddToMap( RouteTableMap, new DriverLocationRecord() );
            AddToMap( RouteTableMap, new GeoFenceAlertRecord() );
            AddToMap( RouteTableMap, new GeoFenceConfigRecord() );
            AddToMap( RouteTableMap, new ItemServiceReceiptRecord() );
            AddToMap( RouteTableMap, new MediaRecord() );
            AddToMap( RouteTableMap, new MessageRecord() );
            AddToMap( RouteTableMap, new OrderItemRecord() );
            AddToMap( RouteTableMap, new OrderRecord() );
            AddToMap( RouteTableMap, new OrderServiceReceiptRecord() );
            AddToMap( RouteTableMap, new PalletOrderItemRecord() );
            AddToMap( RouteTableMap, new PalletRecord() );
            AddToMap( RouteTableMap, new PaymentAdjustmentRecord() );
            AddToMap( RouteTableMap, new PaymentItemAdjDetailRecord() );
            AddToMap( RouteTableMap, new PaymentOrderAdjDetailRecord() );
            AddToMap( RouteTableMap, new PaymentRecord() );
            AddToMap( RouteTableMap, new ReceiptPrintRecord() );
            AddToMap( RouteTableMap, new ReconcileActualRecord() );
            AddToMap( RouteTableMap, new ReconcileExpectedRecord() );
            AddToMap( RouteTableMap, new ScanHistoryRecord() );
            AddToMap( RouteTableMap, new ScheduleEntryRecord() );
            AddToMap( RouteTableMap, new ScheduleEntryStatusRecord() );
            AddToMap( RouteTableMap, new ScheduleRecord() );
            AddToMap( RouteTableMap, new ServiceReceiptRecord() );
            AddToMap( RouteTableMap, new ServiceRecord() );
            AddToMap( RouteTableMap, new TrailerConfigRecord() );
            AddToMap( RouteTableMap, new TrailerZoneOrderItemRecord() );
            AddToMap( RouteTableMap, new TrailerZonePalletRecord() );
            AddToMap( RouteTableMap, new TrailerZoneRecord() );
            AddToMap( RouteTableMap, new UnexpectedEntryRecord() );
            AddToMap( RouteTableMap, new VehicleEntryRecord() );
            AddToMap( RouteTableMap, new WorkflowItemActualRecord() );
            AddToMap( RouteTableMap, new WorkflowItemExpectedRecord() );
        }

        /// <summary>
        /// Keys come from GetTableName, not from the type name. Dictionary.Add throws
        /// ArgumentException if two records give the same table name, and that exception would
        /// escape the constructor.
        /// </summary>
        private void AddToMap(TableMap tableMap, EMobileRecord record) {
            tableMap.Add( record.GetTableName(), record.GetType() );
        }

        /// <summary>
        /// The route map is checked first, so it wins when a name is in both maps; a name in
        /// neither map returns null.
        /// </summary>
        public Type GetTableRecordType(string tableName) {
            Type recordType = null;
            if (!RouteTableMap.TryGetValue( tableName, out recordType )) {
                AdminTableMap.TryGetValue( tableName, out recordType );
            }
            return recordType;
        }

        /// <summary>
        /// Checks the in-memory maps only, not whether the table exists in the database.
        /// </summary>
        public bool IsPersisted(string tableName) {
            return RouteTableMap.ContainsKey( tableName ) || AdminTableMap.ContainsKey( tableName );
        }

        public void LogRouteTables(string info) {
            LogTables( info, RouteTableMap );
        }

        public void LogAdminSyncTables(string info) {
            LogTables( info, AdminTableMap );
        }

        /// <summary>
        /// Tables with zero records are left out of the summary. The lines are joined with newlines
        /// into one Information log entry.
        /// </summary>
        private void LogTables(string info, TableMap tableMap) {
            List<string> lines = new List<string>();
            lines.Add( "" );
            lines.Add( " SQLite DB Summary " + info + " =================================" );
            lines.Add( string.Format( tableLogFmt, "Table name", "Records" ) );
            lines.Add( string.Format( tableLogFmt, "-------------------------", "-------" ) );
            foreach (Type tableType in tableMap.Values) {
                int count = base.GetRecordCount( tableType );
                if (count > 0) {
                    lines.Add( string.Format( tableLogFmt, tableType.Name, count ) );
                }
            }
            base.Logger.Information( string.Join( "\n", lines.ToArray() ) );
        }

        /// <summary>
        /// Resolves the registered I2020DatabaseService on each call; the as cast yields null if
        /// that registration is not a T2020DatabaseService.
        /// </summary>
        public static T2020DatabaseService GetService() {
            return Resolver.Resolve<I2020DatabaseService>() as T2020DatabaseService;
        }

        /// <summary>
        /// Drops every table, admin tables included. Recreating restores only the route tables and
        /// their model tables, not the admin tables.
        /// </summary>
        public override void DropDatabase(bool recreateDatabase = false) {
            DropTables( dropAdminTables: true );
            if (recreateDatabase) {
                CreateRouteTables();
            }
        }

        public override List<Type> GetTables() {
            return null;
        }

        /// <summary>
        /// Maps a table name to the record type stored in that table.
        /// </summary>
        public class TableMap : Dictionary<string, Type>
        {
        }
    }
}
