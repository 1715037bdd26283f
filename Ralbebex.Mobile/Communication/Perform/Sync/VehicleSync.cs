/*
 * Defines the OTAViaUpdate sync over the schedule, message and vehicle entry tables; the last is
 * requested from the server as VehicleRecord, and the sync steps are inherited unchanged.
 */
using System.Collections.Generic;

namespace Ralbebex.Mobile.Communication.Perform.Sync
{
    class VehicleSync : MidRouteSync
    {
        public override T2020SyncType SyncType { get { return T2020SyncType.OTAViaUpdate; } }

        public override List<string> GetSyncTableNames()
        {
            return new List<string> { "ScheduleRecord", "MessageRecord", HHVehicleEntryRecordTable };
        }
        protected override AefStatusCode SyncTables()
        {
            return base.SyncTables();
        }

    }
}
