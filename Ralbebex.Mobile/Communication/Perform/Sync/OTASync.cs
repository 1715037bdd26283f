/*
 * Defines the over-the-air update sync, which uses MidRouteSync's update table list and its
 * detection of new stops. When constructed with init true, it copies the scheduleId of the first
 * stored schedule record into the sync parameters, so the request identifies the current schedule.
 * With init false, or when no schedule record is stored, ScheduleId is left unchanged.
 */
using System.Collections.Generic;


using Ralbebex.Mobile.Communication.Perform.Helpers;
using Ralbebex.Mobile.Communication.Perform.Link;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication;

using GARVEVEX.Foundation.Core.UnityExt;

using Unity;


namespace Ralbebex.Mobile.Communication.Perform.Sync {
    internal class OTASync : MidRouteSync { 

        public override T2020SyncType SyncType {
            get {
                return T2020SyncType.OTAViaUpdate;
            }
        }

        public OTASync(bool init = true) { 
            if (init) {
                // since we sometimes get both route and update, 
                // make sure to pass the scheduleId in the request.
                RecordStore<ScheduleRecord> scheduleRecords = MemTableStore.getRecordStore<ScheduleRecord>();
                if (scheduleRecords != null  && scheduleRecords.GetCount() > 0) {
                    // Only the record at index 0 is used, even when several schedule records are
                    // stored.
                    ScheduleRecord scheduleRecord = scheduleRecords.GetRecordByIndex(0);
                    syncParams.ScheduleId = scheduleRecord.scheduleId;
                    LoggerUtil.ConsoleLog("scheduleId: " + syncParams.ScheduleId.ToString());
                }

            }
        }

        public override List<string> GetSyncTableNames() {
            return GetUpdateSyncTableNames();
        }


    }
}
