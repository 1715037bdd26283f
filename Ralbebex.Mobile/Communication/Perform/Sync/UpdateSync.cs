/*
 * Defines the Update sync, which syncs the tables returned by GetUpdateSyncTableNames. Only when
 * the inherited SyncTables returns OK does it publish UpdateDone, with no event data, so listeners
 * learn of a successful update.
 */
using System;
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;

namespace Ralbebex.Mobile.Communication.Perform.Sync
{
    class UpdateSync : MidRouteSync
    {
        public override T2020SyncType SyncType { get { return T2020SyncType.Update; } }

        [Publishes("UpdateDoneSync")]
        public event EventHandler UpdateDone;

        public override List<string> GetSyncTableNames()
        {
            return GetUpdateSyncTableNames();
        }
        
        protected override AefStatusCode SyncTables()
        {
            var aefStatus = base.SyncTables();
            if (aefStatus == AefStatusCode.OK)
                EventUtil.PublishEvent(this, UpdateDone);
            return aefStatus;
        }
    }
}
