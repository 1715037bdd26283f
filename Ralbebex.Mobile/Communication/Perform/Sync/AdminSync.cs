/*
 * Runs the admin sync. It sends a PLAdminRequest and reads the XML reply into a PLAdminResponse.
 * SyncTables sets the order of work: it drops every table, recreates only the admin tables, clears
 * the listed sync tables, runs the shared sync in the base class and then shows a summary.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Communication.Perform.Helpers;
using Ralbebex.Mobile.Communication.Perform.Link;
using Ralbebex.Mobile.Communication.Perform.Records;
using GARVEVEX.Foundation.Core.Xml;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Persistence.Routing.Services;

namespace Ralbebex.Mobile.Communication.Perform.Sync
{
    public class AdminSync : SyncBase
    {
        public override T2020SyncType SyncType {
            get { return T2020SyncType.Admin; }
        }

        protected override PLRequest BuildPLRequest() {
            return new PLAdminRequest();
        }

        /// <summary>
        /// Each name must match a record class name, because record stores name their tables after
        /// the record type. The vehicle table name comes from a member instead of a literal.
        /// </summary>
        public override List<string> GetSyncTableNames() {
            return new List<string>()
            {
                // Update Admin record tables - table names are determined by the class name of the underlying Record
                "UserRecord",
                "HandheldUserPermissionRecord",
                "RouteRecord",
                ServerVehicleRecordTable,
                "PreferenceRecord",
                "CenterRecord",
                "PaymentTypeRecord",
                "PurposeRecord",
                "PurposeCategoryRecord",
                "AlertTypeRecord",
                "WorkflowRecord",
                "ReceiptFormatRecord",
                "ReceiptImageRecord",
                "DispositionRecord",
                "VehicleClassRecord",
                "CenterReasonRecord"
            };
        }

        protected override AefStatusCode SyncTables() {
            T2020DatabaseService service = T2020DatabaseService.GetService();
            // Passing dropAdminTables:true also drops the route tables, and only the admin tables
            // are created again on the next line. Route tables are therefore absent after this
            // sync until something recreates them.
            service.DropTables(dropAdminTables:true);
            service.CreateAdminTables();
            base.ClearSyncTables( this.GetSyncTableNames() );
            AefStatusCode status = base.DoSync();
            // The summary is shown whatever the outcome, and the status from DoSync is returned
            // unchanged.
            base.ShowSyncSummary( T2020SyncType.Admin );
            return status;
        }

        protected override PLResponse BuildPLResponse(string xmlResp)
        {
            return Serializer.Deserialize<PLAdminResponse>( xmlResp );
        }
    }
}
