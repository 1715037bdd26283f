/*
 * Turns reconciled item elements into expected and actual reconcile records and upserts them into
 * in-memory record stores. ReconcileItem is the entry point. On its first call it loads the
 * schedule record and both stores, and for non-ad-hoc arrivals it builds two lookup maps from
 * records already stored: item id to expected record, and expected id to actual record. Each item
 * then either adds its quantity to a found expected record or creates a new one. For receivers or
 * type 2, an actual record is also created or refreshed from the item. ReconcileTypeId and IsAdHoc
 * are read by Initialize to pick the logger prefix and decide whether the maps exist, so set them
 * before the first call.
 */
using System;
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Perform.Sync;
using Ralbebex.Mobile.Routing.Messages;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    public class ReconcileUtil
    {
        public int ReconcileTypeId { get; set; }
        public bool IsReceiver { get; set; }
        public bool IsAdHoc { get; set; }

        /// <summary>
        /// Read whenever a new expected record is built, because its luid fills
        /// scheduleEntryId_LUID, so it must be set by then.
        /// </summary>
        public ScheduleEntryRecord SchedEntry { get; set; }

        private PrefixLoggerProxy Logger { get; }

        /// <summary>
        /// Both maps stay null unless the type is 1 and not ad hoc. Lookups then yield null through
        /// the null-conditional calls, so every item gets fresh expected and actual records.
        /// </summary>
        private ItemToRecExpMap itemToRecExpMap;
        private RecExpToRecActMap recExpToRecActMap;
        /// <summary>
        /// Also serves as the "initialized" flag checked in ReconcileItem.
        /// </summary>
        private ScheduleRecord schedule;
        private RecordStore<ReconcileActualRecord> recActStore;
        private RecordStore<ReconcileExpectedRecord> recExpStore;

        public ReconcileUtil()
        {
            Logger = new PrefixLoggerProxy(GetType());
        }

        public ReconcileActualRecord ReconcileItem(ReconcileItemElement item)
        {
            try
            {
                if (item != null)
                {
                    if (schedule == null)
                        Initialize();

                    Logger.Debug("item " + GetItemId(item));

                    // Every non-null item gets an expected record. An actual record is only
                    // produced on the branch below, and any other case falls through to return
                    // null.
                    ReconcileExpectedRecord recExp = AddReconcileExpectedRecord(item);

                    // 2 = departure
                    if (IsReceiver || ReconcileTypeId == 2)
                        return UpdateReconcileActualRecord(recExp, item);
                }
            }
            catch (Exception e)
            {
                // Failures, including those thrown inside Initialize, are only logged, and the
                // caller receives null just as for a null item.
                Logger.Error(e, "exception for item " + GetItemId(item));
            }

            return null;
        }

        protected string GetItemId(ReconcileItemElement item)
        {
            if (item == null) return "null";
            // Falls back to the item key when ItemId is null or empty, for example "Key:12".
            if (!string.IsNullOrEmpty(item.ItemId)) return item.ItemId;
            return "Key:" + item.ItemKey;
        }

        /// <summary>
        /// Only used to build the logger prefix in Initialize.
        /// </summary>
        protected string ReconcileTypeName
        {
            get
            {
                if (ReconcileTypeId == 2)
                    return "Depature";
                if (ReconcileTypeId == 1)
                    return "Arrival";
                return "Unknown";
            }
        }


        protected void Initialize()
        {
            Logger.Prefix = ReconcileTypeName + " reconcile";
            Logger.Debug("initialize");

            var sched = GetScheduleRecord();
          
            recExpStore = MemTableStore.getRecordStore<ReconcileExpectedRecord>();
            recActStore = MemTableStore.getRecordStore<ReconcileActualRecord>();

            // 1 = arrival
            if (ReconcileTypeId == 1 && !IsAdHoc)
            {
                // Both maps are snapshots of the stores at this moment. Records upserted later by
                // this instance are not added to them.
                itemToRecExpMap = new ItemToRecExpMap(ReconcileTypeId);
                recExpToRecActMap = new RecExpToRecActMap();
            }

            // Assigned last, so if anything above throws, schedule stays null and the next
            // ReconcileItem call runs Initialize again.
            schedule = sched;
        }

        protected ReconcileActualRecord GetReconcilAct(string itemIdStr)
        {
            // Chains the two maps: item id to expected record, then that record's
            // reconcileExpectedId to its actual record. Null at either step gives null.
            var recExp = itemToRecExpMap?.GetReconcileExp(itemIdStr);
            return recExpToRecActMap?.GetReconcilAct(recExp);
        }

        protected void UpdateAggregateQty(ReconcileExpectedRecord recExp, int actualPcs)
        {
            // Quantities are stored as strings, and an unparseable value counts as 0. For
            // example, "3" plus 5 is saved as "8".
            var aq = StringUtil.ToInt(recExp.aggregatedQuantity, 0);
            // Adds to the running total rather than replacing it, so repeated reconciles of the
            // same item accumulate.
            aq += actualPcs;
            recExp.aggregatedQuantity = aq.ToString();
        }

        protected ReconcileExpectedRecord AddReconcileExpectedRecord(ReconcileItemElement item)
        {
            //in the case itemId is the arrival reconcileExpectedId. should theoretically always work for arrival
            var recExp = itemToRecExpMap?.GetReconcileExp(item.ItemId);
            if (recExp != null)
            {
                //for reconciling the same item at the same stop, just add the quantities
                UpdateAggregateQty(recExp, item.ActualPcs);
                // Existing records are written with op 4 and new ones with op 2. The actual
                // record written below follows the same split.
                recExpStore.UpsertRecord(recExp, 4);
            }
            else {

                bool isAdded = item.IsAdded;
                // Either flag makes the item count as added, which decides whether the parsed id
                // goes to orderItemId or orderItemId_LUID below.
                if (item.IsAddedAndExpected) isAdded = true;

                // An empty or non-numeric ItemId becomes 0 here.
                int itemId = StringUtil.ToInt(item.ItemId, 0);
                recExp = new ReconcileExpectedRecord
                {
                    driverScheduleId = schedule.driverScheduleId,
                    orderItemId = isAdded ? 0 : itemId,  // if added, then we will need to use the orderItemId_Luid
                    orderItemId_LUID = isAdded ? itemId : 0, // aka, if the item is newly added, we will need to send the luid to server
                    lineNumber = item.ItemKey,
                    orderNumber = item.JobName,
                    customerNumber = item.CustomerNumber,
                    expectedQuantity = item.Pcs.ToString(),
                    aggregatedQuantity = item.ActualPcs.ToString(),
                    reconcileTypeId = ReconcileTypeId,
                    scheduleEntryId = 0, // this will have to be set later. in departure new stop, if the first item we reconcile doesnt belond to a stop, we dont know what scheduleEntryId is.  
                    scheduleEntryId_LUID = Convert.ToInt32(SchedEntry.GetLuid()), // we can always send this luid over.
                    palletId = StringUtil.ToInt(item.PalletId, 0),
                };
                // The id is the negated luid. For example, luid 17 gives reconcileExpectedId -17.
                recExp.reconcileExpectedId = Convert.ToInt32(recExp.GetLuid()) * -1;

                recExpStore.UpsertRecord(recExp, 2);
            }

            return recExp;
        }

        protected ReconcileActualRecord UpdateReconcileActualRecord(ReconcileExpectedRecord reRec, ReconcileItemElement item)
        {
            // The lookup is keyed by the item id, not by reRec. Without the maps, or for an
            // unmatched item, it is null and a new actual record is built.
            var recAct = GetReconcilAct(item.ItemId);
            if (recAct == null)
            {
                    recAct = new ReconcileActualRecord
                    {
                        reconcileActualId = 0,
                        reconcileExpectedId = reRec.reconcileExpectedId,
                        reconcilerScheduleId = schedule.scheduleId,
                        scheduleEntryId = reRec.scheduleEntryId,
                        scheduleEntryId_LUID = reRec.scheduleEntryId_LUID
                    };
            }

            recAct.actualQuantity = item.ActualPcs.ToString();
            recAct.reconciledDateTime = item.TStamp;
            // A pallet-serviced item gets level 2, and any other item gets level 1.
            recAct.serviceLevelTypeId = item.ServicedOnPallet ? 2 : 1;
            // A missing or unparseable reason id is stored as 0.
            recAct.centerReasonId = StringUtil.ToInt(item.ReasonId, 0);
            recAct.note = item.ReasonNote;

            recAct.reconcileWorkflowData = ReconcileMobileFormDataMap.GetMobileFormData(item.ItemId);

            // scanDateTime is only touched for scanned items, so an earlier scan time on a reused
            // record is kept otherwise.
            if (item.IsScanned)
                recAct.scanDateTime = recAct.reconciledDateTime;

            // A freshly built record has reconcileActualId 0 and is written with op 2. Only a
            // loaded record with a nonzero id uses op 4.
            short recOp = recAct.reconcileActualId != 0 ? (short)4 : (short)2;
            recActStore.UpsertRecord(recAct, recOp);

            return recAct;
        }


        protected ScheduleRecord GetScheduleRecord()
        {
            var rs = MemTableStore.getMemRecordStore("ScheduleRecord");
            // Takes only the first stored schedule record. The cast yields null if that entry is
            // not a ScheduleRecord.
            var rec = rs.GetRecordByIndex(0);
            return rec as ScheduleRecord;
        }

        internal class ItemToRecExpMap : Dictionary<int, ReconcileExpectedRecord>
        {
            internal ItemToRecExpMap(int reconcileTypeId)
            {
                // Only records of the requested type with a nonzero orderItemId are indexed, so
                // added items stored with orderItemId 0 never match. Dictionary.Add throws if two
                // records share an orderItemId.
                var rs = MemTableStore.getMemRecordStore("ReconcileExpectedRecord");
                foreach (EMobileRecord r in rs)
                {
                    var rec = r as ReconcileExpectedRecord;
                    if (rec != null && rec.reconcileTypeId == reconcileTypeId && rec.orderItemId != 0)
                    {
                        Add(rec.orderItemId, rec);
                    }
                }
            }

            internal ReconcileExpectedRecord GetReconcileExp(string itemIdStr)
            {
                // Text that does not parse, or parses to 0, returns null without touching the
                // dictionary.
                if (int.TryParse(itemIdStr, out int itemId) && itemId != 0)
                {
                    return GetReconcileExp(itemId);
                }
                return null;
            }

            internal ReconcileExpectedRecord GetReconcileExp(int itemId)
            {
                if (TryGetValue(itemId, out ReconcileExpectedRecord recExp))
                {
                    return recExp;
                }
                return null;
            }
        }

        internal class RecExpToRecActMap : Dictionary<int, ReconcileActualRecord>
        {
            internal RecExpToRecActMap()
            {
                var rs = MemTableStore.getMemRecordStore("ReconcileActualRecord");
                foreach (EMobileRecord r in rs)
                {
                    var rec = r as ReconcileActualRecord;
                    if (rec != null)
                    {
                        // Every actual record is indexed regardless of type. Dictionary.Add throws
                        // if two share a reconcileExpectedId.
                        Add(rec.reconcileExpectedId, rec);
                    }
                }
            }

            public ReconcileActualRecord GetReconcilAct(ReconcileExpectedRecord recExp)
            {
                // A null expected record short-circuits to null before any lookup.
                if (recExp != null && TryGetValue(recExp.reconcileExpectedId, out ReconcileActualRecord recAct))
                {
                    return recAct;
                }
                return null;
            }
        }
    }
}
