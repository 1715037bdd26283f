/*
 * Narrows OTASync to three tables: schedule entries, their statuses and the table named by
 * HHVehicleEntryRecordTable. The constructor passes true to the base.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Communication.Perform.Helpers;
using Ralbebex.Mobile.Communication.Perform.Link;


namespace Ralbebex.Mobile.Communication.Perform.Sync
{
    class ArrivalOTASync : OTASync
    {
        public override List<string> GetSyncTableNames()
        {
            List<string> tableNameList = new List<string>();


            PreferenceMap.GetMap();

            tableNameList.Add("ScheduleEntryRecord");
            tableNameList.Add("ScheduleEntryStatusRecord");
            tableNameList.Add(HHVehicleEntryRecordTable);

            return tableNameList;
        }

        public ArrivalOTASync()
            : base(true)
        {
        }
    }
}
