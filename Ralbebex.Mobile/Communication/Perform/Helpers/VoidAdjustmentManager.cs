/*
 * Applies void adjustments carried in a stop message to stored adjustment records. ProcessStop
 * walks each job and item, and CheckForVoidAdjustments collects every adjustment flagged IsVoid
 * along with its item id. When any were collected, ProcessVoidAdjustments matches each one to a
 * not-yet-voided AdjustmentRecord of the same order item by reason, disposition and quantity. It
 * then sets that record's void flag.
 */
using Ralbebex.Mobile.Communication.Perform.Helpers;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Perform.Sync;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Messages;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using System;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    class VoidAdjustmentManager
    {
        /// <summary>
        /// Log lines from this class carry the "2020Comm" prefix.
        /// </summary>
        protected ILoggerService Logger { get; } = new T2020LoggerProxy();

        internal class AdjustmentInfo
        {
            public AdjustmentElement Adj;
            public string ItemId;
        }

        /// <summary>
        /// Stays null until a void adjustment is seen, which is how ProcessStop decides whether to
        /// run matching.
        /// </summary>
        List<AdjustmentInfo> voidAdjInfos = null;

        public void ProcessStop(ManageStopElement stop)
        {
            try
            {
                // Null Jobs or Items lists are skipped through ?. instead of throwing.
                stop.Jobs?.ForEach(job => 
                {
                    job.Items?.ForEach(item => 
                    {
                        CheckForVoidAdjustments(item);
                    });
                });

                if (voidAdjInfos != null)
                {
                    ProcessVoidAdjustments();
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one raised during matching, is logged and not rethrown.
                Logger.Error(ex, "Error processing void adjustments");
            }
        }

        public void CheckForVoidAdjustments(MessageItemElement item)
        {
            if (item.Adjustments != null)
            {
                var adjStore = MemTableStore.getRecordStore<AdjustmentRecord>();
                item.Adjustments.ForEach(adj =>
                {
                    // Non-void adjustments are ignored.
                    if (adj.IsVoid)
                    {
                        if (voidAdjInfos == null)
                            voidAdjInfos = new List<AdjustmentInfo>();

                        voidAdjInfos.Add(new AdjustmentInfo
                        {
                            Adj = adj, ItemId = item.ItemId
                        });
                    }
                });
            }
        }

        public void ProcessVoidAdjustments()
        {
            var oiStore = MemTableStore.getRecordStore<OrderItemRecord>();
            var adjStore = MemTableStore.getRecordStore<AdjustmentRecord>();
            voidAdjInfos.ForEach(adjInfo => 
            {
                bool found = false;
                // The item id is looked up as either identifier form; a null result skips matching
                // and leads straight to the warning.
                var oiRecord = oiStore.GetRecordByGuidOrLuid(adjInfo.ItemId);
                if (oiRecord != null)
                {
                    foreach (AdjustmentRecord adjRecord in adjStore)
                    {
                        // Only active adjustments (voidFl 0) of this order item are candidates, so
                        // a record already voided is never matched again.
                        if (adjRecord.voidFl == 0 && adjRecord.orderItemId_LUID == oiRecord.luid)
                        {
                            AdjustmentElement adj = adjInfo.Adj;
                            // Element values are strings and record values are ints; for example
                            // ReasonId "5" matches adjustReasonId 5, and an empty Value matches an
                            // adjustQuantity of 0.
                            if (IntsAreEqual(adj.ReasonId, adjRecord.adjustReasonId) &&
                                IntsAreEqual(adj.DispositionId, adjRecord.adjustDispositionId) &&
                                IntsAreEqual(adjRecord.adjustQuantity, adj.Value))
                            {
                                Logger.Debug($"Void adjustment for OrderItem LUID: {oiRecord.luid}");

                                adjRecord.voidFl = 1;
                                // The break means one void element voids exactly one record, even
                                // when several identical active adjustments exist.
                                adjStore.UpsertRecord(adjRecord, (short)SyncRecordStatus.RefreshFromServer);
                                found = true;
                                break;
                            }
                        }
                    }
                }

                if (!found)
                {
                    // When the order item itself was not found, oiRecord?.luid leaves the LUID
                    // empty in the message.
                    Logger.Warning($"Could not find adjustment to void for OrderItem LUID: {oiRecord?.luid}");
                }
            });
        }

        /// <summary>
        /// A null or non-numeric string counts as 0, so ("", 0) gives true and ("7", 0) gives
        /// false.
        /// </summary>
        private bool IntsAreEqual(string str, int intVal)
        {
            if (!int.TryParse(str, out int val))
                val = 0;

            return intVal == val;
        }
    }
}
