/*
 * Turns route status requests (enroute, arrive, miss, skip, void, complete, reconcile, images,
 * grouping, transfers) into schedule-entry, status, vehicle, order and media records kept in
 * in-memory record stores. Many handlers first drop any saved extended-stop info, then find or
 * create the ScheduleEntryRecord for the request's stop id and stamp times, sequence numbers and
 * status records onto it before upserting. Three static RecordMaps, shared by every instance,
 * remember the latest record per owner id so that later image requests can reach and update the
 * workflow data of the record they belong to. ScheduleId is read lazily from the first
 * ScheduleRecord, and OnLogin has to run before OnInitSyncSuccess so the first depot entry gets
 * the login times. Sequencing draws offsets from RouteInfoManager and stamps the schedule's
 * last-resequence time whenever stop order may have changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Perform.Sync;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Model.Enums;
using Unity;

namespace Ralbebex.Mobile.Communication.Perform.Helpers {
    public class ScheduleManager {
        
        /// <summary>
        /// Static, so shared across all instances; keyed by stop id, activity id or route id and
        /// read by ProcessImageAsFieldData to find the depot or activity entry an image belongs to.
        /// </summary>
        private static RecordMap<ScheduleEntryRecord> ScheduleEntryMap { get; set; } = new RecordMap<ScheduleEntryRecord>();

        /// <summary>
        /// Keyed by item owner id; ProcessImageAsFieldData reads it for service-level form images
        /// on customer stops and dereferences the result without a null check.
        /// </summary>
        protected static RecordMap<ServiceReceiptRecord> ItemServiceMap { get; set; } = new RecordMap<ServiceReceiptRecord>();

        /// <summary>
        /// Filled by OnReconcile with the ReconcileUtil result for each item id; read when a
        /// receive-form image arrives for that item.
        /// </summary>
        protected static RecordMap<ReconcileActualRecord> ItemReconcileMap { get; set; } = new RecordMap<ReconcileActualRecord>();

        [Dependency]
        public IUnityContainer Container { get; set; }

        [Dependency]
        public IConfiguration Config { get; set; }

        public ILoggerService Logger { get; } = new T2020LoggerProxy("ScheduleManager");

        /// <summary>
        /// The record stores below are fetched once in the constructor and reused for every
        /// request.
        /// </summary>
        protected RecordStore<ScheduleEntryRecord> SchedEntryStore { get; set; } 

        protected RecordStore<VehicleEntryRecord> VehicleEntryStore { get; set; } 

        protected RecordStore<ConfirmLoadRecord> ConfirmLoadStore { get; set; } 
        
        protected RecordStore<MediaRecord> MediaRecordStore { get; set; }

        protected RecordStore<ServiceRecord> ServiceStore { get; set; }

        /// <summary>
        /// Set by OnEnroute and cleared only by OnInitSyncSuccess; OnArrive uses its TStamp as the
        /// start of a Traveling entry, so it stays in effect for arrivals until the next enroute
        /// replaces it.
        /// </summary>
        protected StatusMessageBaseRequest LastEnrouteReq { get; set; }

        /// <summary>
        /// Non-stop entries get currentSequence = this value + scheduleEntryNumber, e.g. entry
        /// number 3 gives -997, which keeps them out of the zero-or-positive values that stops
        /// receive.
        /// </summary>
        private const int DUMMY_CURRENT_SEQUENCE = -1000;

        /// <summary>
        /// -1 means "not loaded"; the getter reloads on every read while no ScheduleRecord exists,
        /// because UpdateScheduleId stores -1 again in that case.
        /// </summary>
        private int _scheduleId = -1;

        protected int ScheduleId {
            get {
                if (_scheduleId == -1) {
                    UpdateScheduleId();
                }
                return _scheduleId;
            }
            set { _scheduleId = value; }
        }

        protected DateTime LoginStartTime { get; set; }

        protected DateTime LoginEndTime { get; set; }

        /// <summary>
        /// Request stop ids are compared against the enum names, so the depot stops are recognised
        /// by the literal strings of StopTypes.STARTDEPOT and StopTypes.FINALDEPOT.
        /// </summary>
        public string StartDepotStopId => StopTypes.STARTDEPOT.ToString();

        public string FinalDepotStopId => StopTypes.FINALDEPOT.ToString();

        public ScheduleManager() {
            SchedEntryStore = MemTableStore.getRecordStore<ScheduleEntryRecord>();
            VehicleEntryStore = MemTableStore.getRecordStore<VehicleEntryRecord>();
            ConfirmLoadStore = MemTableStore.getRecordStore<ConfirmLoadRecord>();
            MediaRecordStore = MemTableStore.getRecordStore<MediaRecord>();
            ServiceStore = MemTableStore.getRecordStore<ServiceRecord>();
        }

        /// <summary>
        /// Only stores the times; OnInitSyncSuccess reads them for the first depot entry, so this
        /// must be called before it.
        /// </summary>
        public void OnLogin(DateTime loginStartTime, DateTime loginEndTime) {
            LoginStartTime = loginStartTime;
            LoginEndTime = loginEndTime;
        }

        /// <summary>
        /// Called from sync request.
        /// </summary>
        public void OnInitSyncSuccess() {
            // The sync replaces the schedule data, so the enroute request is dropped, the schedule
            // id is reloaded and unsequenced stops get their first current sequences before the
            // two depot entries are added.
            LastEnrouteReq = null;
            UpdateScheduleId();
            InitializeCurrentSequences();
            // Entries of type 1 and 2 are created through the DateTime overload, which calls
            // SetStartTime without sequencing; the second one is stamped with the current time for
            // both start and end.
            var startDepoRec = CreateScheduleEntry(
                1, LoginStartTime, LoginEndTime);
            SchedEntryStore.UpsertRecord(startDepoRec);
            var endDepoRec = CreateScheduleEntry(
                2, DateTime.Now, DateTime.Now);
            SchedEntryStore.UpsertRecord(endDepoRec);
            
        }

        public void OnEnroute(StatusMessageBaseRequest req) {
            ClearExtStopInfo();
            LastEnrouteReq = req;
            // Status records are written only for non-depot stops and only when the enroute-time
            // preference is on; the stop must already exist, as nothing is created here.
            if (ScheduleEntryStatusEnabled(req.StopId, "service.capture.enroute.time")) {
                var stopRec = SchedEntryStore.GetRecordByGuidOrLuid(req.StopId);
                if (stopRec != null) {
                    CreateScheduleEntryStatus(stopRec, req.Gps, ScheduleEntryStatus.Enroute);
                }
            }
        }

        public void OnArrive(ArriveStopRequest req) {
            ClearExtStopInfo();
            // Field data has to reach FieldDataMap before the final-depot entry is built so that
            // GetMobileFormData picks it up; the flag keeps it from being updated a second time
            // below.
            var updateFD = false;
            if (req.StopId == FinalDepotStopId) {
                FieldDataMap.Update(req.FieldData);
                updateFD = true; // don't update main FD since already done
                AddScheduleEntryPlusVehicleEntry(ScheduleEntryType.ReturnToBase, req);
            } else if (req.StopId != StartDepotStopId) {
                // A Traveling entry from the enroute time to this arrival is only written when an
                // enroute request has been seen since the last init sync.
                if (LastEnrouteReq != null) {
                    AddTransitRecord(req);
                }
                // Start-depot arrivals skip this branch and only update field data.
                UpdateStopArrivalData(req);
            }
            if (!updateFD) {
                FieldDataMap.Update(req.FieldData);
            }
        }

        /// <summary>
        /// Called when stopping service before stop is complete.
        /// </summary>
        public void OnMiss(MissStopRequest req) {
            ClearExtStopInfo();
            if ((req.StopId != StartDepotStopId) && (req.StopId != FinalDepotStopId)) {
                // Passing true means a miss for an unknown stop id creates a new StopSimple entry
                // rather than being dropped.
                var missedStopRec = GetOrCreateStop(req, true);
                if (missedStopRec != null) {
                    var missedTime = req.TStamp.To2020DateTime();                                        
                    // Sequencing is requested so the missed stop gets an actual sequence and may
                    // trigger a route resequence, even though its start and end are the same
                    // instant.
                    SetStartTime(missedStopRec, missedTime, true); // for live status display
                    SetEndTime(missedStopRec, missedTime);
                    // Service data is generated only once per stop; if another handler already
                    // produced it for this stop id, the miss does not add a second set.
                    if (!StopInfoManager.GetIs2020ServiceDataGenerated(req.StopId)) {
                        Container.BuildUp(new ServiceManager()).SetServiceForMissStop(req, missedStopRec);
                    }
                    CreateScheduleEntryMissStatus(req.StopId, missedStopRec, req.Gps);
                    SchedEntryStore.UpsertRecord(missedStopRec, missedStopRec.UpdateOrNew());
                    // Unexpected items are recorded with type 1 against the missed stop only when
                    // capture is configured.
                    if (Config.CaptureUnexpectedItems) {
                        CreateUnexpectedRecords(req, 1, missedStopRec);
                    }
                } else {
                    Logger.Error("could not find or create stop " + req.StopId);
                }
            }
        }

        public void OnSkip(StatusMessageBaseRequest req) {
            ClearExtStopInfo();
            // for live status display
            var missedStopRec = GetOrCreateStop(req, true);
            if (missedStopRec != null) {
                CreateScheduleEntryStatus(missedStopRec, req.Gps, ScheduleEntryStatus.Skip);
            }            
        }

        public void OnDepartStop(DepartStopRequest req) {
            // When an extended stop is pending for this original stop id, the depart time goes to
            // that extended entry instead of the stop itself.
            if (!UpdateExtendedStopEndTime(req.Stop.OriginalStopId, req.DepartTime)) {
                var schedRec = GetOriginalStopRecord(req.Stop, "depart stop");
                if (schedRec != null) {
                    schedRec.actualEndDateTime = req.DepartTime.ToLocalTime();
                    SchedEntryStore.UpsertRecord(schedRec, EDBRecordStatus.EndEdit);
                }
            }
        }

        /// <summary>
        /// Return a list of Ids that owns field data -- stopId and all orders and order items.
        /// </summary>
        private List<string> GetFieldDataOwnerIds(string stopId) {
            // Collects the stop id plus every order item id of every order on the stop, e.g. stop
            // "42" with one order holding items 100 and 101 gives ["42", "100", "101"]; order ids
            // themselves are not added, and the stop id must parse as an integer for the order
            // lookup.
            var orderMap = Container.BuildUp(new StopOrderMap());
            var orderItemMap = Container.BuildUp(new OrderItemMap());
            var orderList = orderMap.GetList(stopId.ToInt());
            var ownerIdList = new List<string>() { stopId };
            foreach(var orderRec in orderList) {
                foreach(var orderIemRec in orderItemMap.GetList(orderRec.orderId)) {
                    // Add itemID
                    ownerIdList.Add(orderIemRec.orderItemId.ToString());
                }
            }
            return ownerIdList;
        }
        

        /// <summary>
        /// Stop voided.
        /// Update void related records, including audit trails, signatures, service and field data.        
        /// </summary>
        public void OnVoid(StatusMessageBaseRequest req) {
            // Field data is removed for every owner first, then ServiceManager rewrites service
            // and receipts, and finally the stop is put back into the serviceable state.
            ClearExtStopInfo();
            var ownerIdList = GetFieldDataOwnerIds(req.StopId);
            foreach(var ownerId in ownerIdList) {
                FieldDataMap.RemoveMFData(ownerId);
            }
            // An undefined reason is only logged; the void continues regardless.
            if (req.ReasonType == ReasonType.Undefined) {
                Logger.Error("void reason not defined for stop " + req.StopId);
            }

            Container.BuildUp(new ServiceManager()).SetVoidServiceAndReceipts(req);

            var schedRec = GetOriginalStopRecord(req, "void stop");
            if (schedRec != null) {
                // SetEndTime clears this flag when a stop is finished, so setting it to 1 returns
                // the voided stop to the available list; the reseq stamp makes the stop list
                // reload.
                schedRec.availForServiceFl = 1;
                SchedEntryStore.UpsertRecord(schedRec, schedRec.UpdateOrNew());
                UpdateLastReseqTime(); // force reload of stop list
            }
        }


        public void OnComplete(CompleteStopRequest req) {
            // Field data is merged before any branch so the entries built below carry the
            // completed form.
            FieldDataMap.Update(req.FieldData);
            // The request's stop type string is parsed with STARTDEPOT passed as the fallback
            // value.
            var type = EnumUtil.Parse(req.StopType, StopTypes.STARTDEPOT);
            switch (type) {
                case StopTypes.STARTDEPOT:
                    if (Config.AdditionalPerson) {
                        // personCount is written onto the single ScheduleRecord through
                        // UpdateSchedule, and only when additional-person support is configured.
                        UpdateSchedule(schedRec => schedRec.personCount = req.PersonCount);
                    }
                    AddScheduleEntryPlusVehicleEntry(ScheduleEntryType.StartTrip, req);
                    break;
                case StopTypes.FINALDEPOT:
                    // Nothing beyond the field data update; the final depot's ReturnToBase entry
                    // was created on arrival.
                    break;
                case StopTypes.PretripInspection:
                    AddScheduleEntryPlusVehicleEntry(ScheduleEntryType.PretripInspection, req);
                    break;
                default:
                    // Customer stops: the updated stop is mapped by stop id for later lookups;
                    // AddToMap ignores a null result when the stop was not found.
                    var stopRec = UpdateStopCompleteData(req);
                    ScheduleEntryMap.AddToMap(req.StopId, stopRec);
                    break;
            }
        }

        /// <summary>
        /// Create Unexpected records for totes and pallets scanned off during stop activity.
        /// </summary>
        /// <remarks>
        /// Stop share activity will always capture unexpected items.  For activities unaware
        /// of unexpected items, any unexpected pallet or tote records should be created as soon
        /// as the stop is serviced so as not break the ordering of physical processing.
        /// </remarks>
        protected void CreateUnexpectedRecords(StatusMessageBaseRequest req, int unexpectedRecordType, ScheduleEntryRecord seRecord = null) {
        
            // Nothing happens for a null or empty list; the stop is found but never created here,
            // and the method returns silently when none exists.
            if ((req.UnexpectedItems != null) && req.UnexpectedItems.Any()) {
                var seRec = seRecord ?? GetOrCreateStop(req, false);
                if (seRec == null) {
                    return;
                }
                var store = MemTableStore.getRecordStore<UnexpectedEntryRecord>();
                // Records are upserted one at a time, each linked to the stop by both server id
                // and luid.
                req.UnexpectedItems.ForEach(a => {
                    var unexRec = new UnexpectedEntryRecord() {
                        unexpectedEntryTypeId = unexpectedRecordType,
                        scheduleEntryId = seRec.scheduleEntryId,
                        scheduleEntry_LUID = seRec.GetLuid(),
                        entryText = a.ItemKey,
                        effectiveDateTime = a.TStamp,
                        scanFl = a.IsScanned.ToByte()
                    };
                    store.UpsertRecord(unexRec);
                });
            }
        }

        /// <summary>
        /// Create Unexpected records for totes and pallets scanned off during Check In
        /// </summary>
        protected void CreateUnexpectedRecords(List<ReconcileItemElement> unexpectedItems, int unexpectedRecordType, ScheduleEntryRecord seRec) {
            if ((unexpectedItems != null) && unexpectedItems.Count > 0) {
                // Cast relies on each element implementing IMessageAuditItem so the shared
                // overload below can build the records.
                var reconcileItems = unexpectedItems.Cast<IMessageAuditItem>().ToList();
                CreateUnexpectedRecords(reconcileItems, unexpectedRecordType, seRec); 
            }
        }


        /// <summary>
        /// Create Unexpected records for totes and pallets scanned off during stop activity.
        /// </summary>
        protected void CreateUnexpectedRecords(List<MessageAuditItem> unexpectedItems, int unexpectedRecordType, ScheduleEntryRecord seRec) {
            if ((unexpectedItems != null) && unexpectedItems.Count > 0) {
                var reconcileItems = unexpectedItems.Cast<IMessageAuditItem>().ToList();
                CreateUnexpectedRecords(reconcileItems, unexpectedRecordType, seRec);
            }
        }

        /// <summary>
        /// Create Unexpected records for totes and pallets scanned off during checkk in
        /// </summary>
        protected void CreateUnexpectedRecords(List<IMessageAuditItem> unexpectedItems, int unexpectedRecordType, ScheduleEntryRecord seRec) {

            // seRec is dereferenced for every item, so callers must pass an existing entry; all
            // records are written in one UpsertRecords batch.
            if ((unexpectedItems != null) && unexpectedItems.Count > 0) {
                var store = MemTableStore.getRecordStore<UnexpectedEntryRecord>();
                List<UnexpectedEntryRecord> unexpectedEntries = new List<UnexpectedEntryRecord>();
                foreach (var reconcileItem in unexpectedItems) {
                    var unexRec = new UnexpectedEntryRecord() {
                        scheduleEntryId = seRec.scheduleEntryId,
                        scheduleEntry_LUID = seRec.GetLuid(),
                        entryText = reconcileItem.ItemKey,
                        unexpectedEntryTypeId = unexpectedRecordType,
                        effectiveDateTime = reconcileItem.TStamp,
                        scanFl = reconcileItem.IsScanned.ToByte()
                    };
                    unexpectedEntries.Add(unexRec);
                }
                store.UpsertRecords(unexpectedEntries);
            }
        }

        private void CreateConfirmLoadRecord(int succCount, int unsuccCount, string tstamp) {
            // The confirm time string is converted with To2020DateTime and the record is tied to
            // the current schedule id.
            var confirmLoadRec = new ConfirmLoadRecord {
                confirmDateTime = tstamp.To2020DateTime(),
                scheduleId = ScheduleId,
                successfulCount = succCount,
                unsuccessfulCount = unsuccCount
            };
            ConfirmLoadStore.UpsertRecord(confirmLoadRec);
        }

        public void OnEndOfTrip() {
            ClearExtStopInfo();
            var now = DateTime.Now;
            // EndTrip and EndDepot entries share one timestamp and both go through SetStartTime
            // without sequencing.
            var seRec = CreateScheduleEntry(ScheduleEntryType.EndTrip, now, now);
            SchedEntryStore.UpsertRecord(seRec);


            var seRecDepot = CreateScheduleEntry(ScheduleEntryType.EndDepot, now, now);
            SchedEntryStore.UpsertRecord(seRecDepot);

            // Update end-of-day vehicle entry record schedule entry against depot
            ReplaceVehicleRecordSchedEnt(ScheduleEntryType.ReturnToBase, seRec);
        }

        internal void OnAdHocPayment(AdHocPaymentRequest adHocPaymentRequest)
        {
            // ServiceManager is created fresh and filled by the container before use, as in the
            // other service calls.
            Container.BuildUp(new ServiceManager()).ProcessAdHocPayment(adHocPaymentRequest.Payment);
        }

        /// <summary>
        /// Replace vehicle record schedule entries based on type
        /// </summary>
        /// <param name="seType">Schedule entry type</param>
        /// <param name="seReplacement">Replacement record's ScheduleEntry</param>
        protected void ReplaceVehicleRecordSchedEnt(int seType, ScheduleEntryRecord seReplacement) {
            // Scans the raw store by name and stops at the first entry of the given type, so only
            // one vehicle entry is ever re-pointed.
            foreach (var record in MemTableStore.getMemRecordStore("ScheduleEntryRecord")) {
                var seRec = (record as EMobileRecord) as ScheduleEntryRecord;
                if (seRec.scheduleEntryTypeId == seType) {
                    UpdateVehicleEntrySchedEnt(seRec.luid, seReplacement);
                    break;
                }
            }
        }

        /// <summary>
        /// Update vehicle entry record schedule entry based on record luid
        /// </summary>
        /// <param name="oldSeLuid">old Schedule entry luid</param>
        /// <param name="seReplacement">Replacement record's ScheduleEntry</param>
        protected void UpdateVehicleEntrySchedEnt(int oldSeLuid, ScheduleEntryRecord seReplacement) {
            // Both the server id and luid are replaced from the replacement entry; only the first
            // vehicle entry pointing at the old luid is changed.
            var recStore = MemTableStore.getMemRecordStore("VehicleEntryRecord");
            foreach (var record in recStore) {
                var veRec = (record as EMobileRecord) as VehicleEntryRecord;
                if (veRec.scheduleEntryId_LUID == oldSeLuid) {
                    veRec.scheduleEntryId = seReplacement.scheduleEntryId;
                    veRec.scheduleEntryId_LUID = seReplacement.luid;
                    recStore.UpsertRecord(veRec, veRec.UpdateOrNew());
                    break;
                }
            }
        }

        /// <summary>
        /// The maps are static, so clearing here empties them for every instance.
        /// </summary>
        internal void Clear() {
            ScheduleEntryMap.Clear();
            ItemServiceMap.Clear();
            ItemReconcileMap.Clear();
        }

        /// <summary>
        /// Base factory: only schedule id, type and creation time are set; guid, luid and times are
        /// left for callers.
        /// </summary>
        protected ScheduleEntryRecord CreateScheduleEntry(int seType) {
            return new ScheduleEntryRecord {
                scheduleId = ScheduleId,
                scheduleEntryTypeId = seType,
                createdDateTime = DateTime.Now
            };
        }

        /// <summary>
        /// Create new schedule entry record - convert time from UTC to local
        /// </summary>
        protected ScheduleEntryRecord CreateScheduleEntry(int seType, string startTime, string endTime) {
            // Both strings are converted with To2020DateTime before reaching the DateTime
            // overload.
            return CreateScheduleEntry(seType,
                startTime.To2020DateTime(),
                endTime.To2020DateTime());
        }

        protected ScheduleEntryRecord CreateScheduleEntry(int seType, DateTime startTime, string endTime) {
            return CreateScheduleEntry(seType, startTime, endTime.To2020DateTime());
        }

        /// <summary>
        /// SetStartTime without sequencing assigns the next schedule entry number and, for non-stop
        /// types, the negative dummy current sequence; ToLocalTime leaves DateTime.Now values
        /// unchanged but treats unspecified-kind values as UTC.
        /// </summary>
        protected ScheduleEntryRecord CreateScheduleEntry(int seType, DateTime startTime, DateTime endTime) {
            var rec = CreateScheduleEntry(seType);
            SetStartTime(rec, startTime, false);
            rec.actualEndDateTime = endTime.ToLocalTime();
            return rec;
        }

        protected void AddScheduleEntryPlusVehicleEntry(int seType, StatusMessageBaseRequest req) {
            // A zero-length entry at the request timestamp, carrying the form data stored for the
            // request's stop id.
            var rec = CreateScheduleEntry(seType, req.TStamp, req.TStamp);
            rec.activityWorkflowData = FieldDataMap.GetMobileFormData(req.StopId);
            SchedEntryStore.UpsertRecord(rec);

            // A vehicle entry is written only when the odometer parses to a positive mileage; the
            // entry is then mapped by stop id for later image updates.
            AddVehicleEntry(rec, req.TruckId, req.Odometer);
            ScheduleEntryMap.AddToMap(req.StopId, rec);
        }

        /// <summary>
        /// Update stop time-related fields -- keeping them in local time to be converted during upload
        /// </summary>        
        /// <param name="setSequence">if true, will increment sequence and possibly resequence route.</param>
        protected void SetStartTime(ScheduleEntryRecord se, DateTime startTime, bool setSequence) {
            // Every call consumes a new schedule entry number, so calling twice on one entry
            // renumbers it.
            se.actualStartDateTime = startTime.ToLocalTime();
            se.scheduleEntryNumber = RouteInfoManager.NextSchedEntryNum;
            if (setSequence) {
                // With sequencing, the stop's position among all stops sorted by currentSequence
                // is compared before and after currentSequence becomes actualSequence; e.g. stops
                // at 10 and 20 and the target at 15 gives index 1, and with actualSequence 25 it
                // becomes index 2, so the route is marked resequenced.
                se.actualSequence = RouteInfoManager.NextActualSeq;

                // Resequencing required?  Compare relative position of stops to current sequence
                var stops = GetStopsList(se);
                var idxBefore = GetRelativeIndex(stops, se);
                se.currentSequence = se.actualSequence;
                var idxAfter = GetRelativeIndex(stops, se);
                // A negative index means the target was absent from the list, which only happens
                // if GetStopsList failed before appending it; that case also forces a resequence.
                if ((idxBefore < 0) || (idxBefore != idxAfter)) {
                    UpdateLastReseqTime();
                }
            } else if (!ScheduleEntryType.IsStopOrExtendedStop(se.scheduleEntryTypeId)) {
                se.currentSequence = DUMMY_CURRENT_SEQUENCE + se.scheduleEntryNumber;
            }
        }

        private List<ScheduleEntryRecord> GetStopsList(ScheduleEntryRecord targetSe) {
            // All stop and extended-stop entries other than the target (matched by luid), plus the
            // target appended last since it may not be stored yet.
            var stops = new List<ScheduleEntryRecord>();
            try {
                var recs = SchedEntryStore;
                foreach (var se in recs) {
                    if ((se.luid != targetSe.luid) && ScheduleEntryType.IsStopOrExtendedStop(se.scheduleEntryTypeId)) {
                        stops.Add(se);
                    }
                }
                stops.Add(targetSe); // not necessarily in DB yet
            } catch (Exception ex) {
                Logger.Error(ex, "GetStopsList exception");
            }
            return stops;
        }

        private int GetRelativeIndex(List<ScheduleEntryRecord> stops, ScheduleEntryRecord targetSe) {
            // Sorts the caller's list in place; List.Sort is not stable, so entries with equal
            // sequences can come out in any order.
            stops.Sort((a, b) => a.currentSequence.CompareTo(b.currentSequence));
            DumpStopSeqs(stops);
            return stops.FindIndex(se => (se.luid == targetSe.luid));
        }

        private void DumpStopSeqs(List<ScheduleEntryRecord> stops) {
        }

        /// <summary>
        /// Update stop time-related fields -- keeping them in local time to be converted during upload
        /// </summary>        
        protected void SetEndTime(ScheduleEntryRecord se, DateTime endTime) {
            // Clearing the flag marks the stop as finished; OnVoid and ResetAsAddedStop set it
            // back to 1.
            se.actualEndDateTime = endTime.ToLocalTime();
            se.availForServiceFl = 0;
        }

        /// <summary>
        /// Return schedule entry from current information available.  In most cases this
        /// should just be the destination ID, but in the case of partial stop completion
        /// followed by straight complete, a request~al stop update could reference the
        /// original stop ID or the original+P_xx stop ID.
        /// </summary>
        public ScheduleEntryRecord GetOriginalStopRecord(IStopUpdateElement req, string info) {
            // OriginalStopId wins when present, so an updated partial stop resolves to the stop it
            // came from; a null result is logged and returned.
            var destId = string.IsNullOrEmpty(req.OriginalStopId) ? req.StopId : req.OriginalStopId;
            var rec = SchedEntryStore.GetRecordByGuidOrLuid(destId);
            if (rec == null) {
                var origInfo = string.IsNullOrEmpty(req.OriginalStopId) ? "" : "(original) ";
                Logger.Error("could not find ScheduleEntryRecord for stopID '" + 
                                destId + "' " + origInfo + " for " + info);
            }
            return rec;
        }

        public ScheduleEntryRecord GetStopRecord(string stopId) {
            return SchedEntryStore.GetRecordByGuidOrLuid(stopId);
        }

        /// <summary>
        /// Return stop record, creating stop record if not already in RecordStore.
        /// If a sourceStopRec is provided and the new stop's address ID is 0, use the
        /// source stop's address ID.
        /// </summary>
        protected ScheduleEntryRecord GetOrCreateStop(
                IStopUpdateElement stopUpdateElement,
                bool createIfNotExists,
                ScheduleEntryRecord sourceStopRec = null) {

            var stopId = stopUpdateElement.StopId;
            // Looks up by the request's stop id first and falls back to its original stop id.
            var destRec = GetStopRecord(stopId);
            if ((destRec == null) && !string.IsNullOrEmpty(stopUpdateElement.OriginalStopId)) {
                destRec = GetStopRecord(stopUpdateElement.OriginalStopId);
            }
            if ((destRec == null) && createIfNotExists) {
                // Only plain stops are created here; a request carrying an original stop id is
                // never turned into a new extended stop, that path goes through
                // UpdateExtendedStop.
                if (string.IsNullOrEmpty(stopUpdateElement.OriginalStopId)) {
                    destRec = CreateScheduleEntry(ScheduleEntryType.StopSimple);
                    // The new entry's luid is generated and mapped to the request's stop id so
                    // later lookups by that id find it.
                    GuidToLuidMap.GenerateLuid(destRec, stopId);
                    // The source address is used only when the new entry's customerAddressId is
                    // still 0.
                    if ((sourceStopRec != null) && (destRec.customerAddressId == 0)) {
                        destRec.customerAddressId = sourceStopRec.customerAddressId;
                    }
                    SchedEntryStore.UpsertRecord(destRec);
                } else {
                    Logger.Error("Invalid attempt to create extended stop for " + 
                                    stopUpdateElement.OriginalStopId);
                }
            }
            return destRec;
        }

        private void CreateScheduleEntryMissStatus(
                        string stopId,
                        ScheduleEntryRecord stopRec,
                        GpsElement gps) {
            // A miss status is written when either the arrive-time or enroute-time preference is
            // on, with the same depot exclusions.
            if (ScheduleEntryStatusEnabled(stopId, "service.capture.arrive.time") ||
                (ScheduleEntryStatusEnabled(stopId, "service.capture.enroute.time"))) {
                CreateScheduleEntryStatus(stopRec, gps, ScheduleEntryStatus.Miss);
            }
        }

        protected void CreateScheduleEntryStatus(ScheduleEntryRecord stopRec, GpsElement gps, int sesType) {
            var seStatusStore = MemTableStore.getRecordStore<ScheduleEntryStatusRecord>();
            if (seStatusStore != null) {
                // The effective time is the moment of processing, not the request's timestamp; GPS
                // coordinates are converted only when present.
                var rec = new ScheduleEntryStatusRecord {
                    scheduleEntryId = stopRec.scheduleEntryId,
                    scheduleEntry_LUID = stopRec.luid,
                    scheduleEntryStatusTypeId = sesType,                                        
                    effectiveDateTime = DateTime.Now
                };
                if (gps != null) {
                    rec.latitude = gps.Latitude.To2020Units();
                    rec.longitude = gps.Longitude.To2020Units();
                }
                seStatusStore.UpsertRecord(rec);
            }
        }

        protected ScheduleEntryRecord UpdateStopArrivalData(ArriveStopRequest req) {
            // An arrival for an unknown stop creates a plain stop, then starts it with sequencing
            // and adds a vehicle entry when the odometer is positive.
            var stopRec = GetOrCreateStop(req, true);
            if (stopRec != null) {
                SetStartTime(stopRec, req.TStamp.To2020DateTime(), true);
                AddVehicleEntry(stopRec, req.TruckId, req.Odometer);
                // A location update overwrites the stop's stored coordinates and stamps the
                // geocode time.
                if (req.LocationUpdate != null) {
                    stopRec.latitude = req.LocationUpdate.Latitude.To2020Units();
                    stopRec.longitude = req.LocationUpdate.Longitude.To2020Units();
                    stopRec.geocodeDateTime = DateTime.Now;
                }
                if (ScheduleEntryStatusEnabled(req.StopId, "service.capture.arrive.time")) {
                    CreateScheduleEntryStatus(stopRec, req.Gps, ScheduleEntryStatus.Arrival);
                    // With the arrive-time preference on, an arrival status is written and an
                    // arrival sync is started right away through a container-built
                    // RequestProcessor.
                    var reqProcessor = Container.BuildUp(new RequestProcessor());
                    reqProcessor.PerformArrivalOTASync();
                }
                // Save arrive reason here to assure it is available when the stop activity ends.  This does
                // not happen when an arrive begin is aborted.
                if (req.ReasonType == ReasonType.Arrive) {
                    StopInfoManager.SaveArriveReason(req);
                }

                // UpdateOrNew picks the status for the upsert, so a stop just created by
                // GetOrCreateStop is updated in place.
                SchedEntryStore.UpsertRecord(stopRec, stopRec.UpdateOrNew());
            } else {
                Logger.Error("could not get or create stop " + req.StopId + " on arrival");
            }
            return stopRec;
        }

        protected ScheduleEntryRecord UpdateStopCompleteData(CompleteStopRequest req) {
            // Resolved through the original stop id when one is present, so a completed partial
            // stop updates the stop it extends.
            var stopRec = GetOriginalStopRecord(req, "stop update");
            if (stopRec != null) {
                var upsert = false;
                var tStamp = req.TStamp.To2020DateTime();
                // If a pending extended stop matches, it receives the end time and this stop is
                // left open; otherwise this stop is ended and must be saved.
                if (!UpdateExtendedStopEndTime(req.OriginalStopId, tStamp)) {
                    SetEndTime(stopRec, tStamp);
                    upsert = true;
                }
                if (ScheduleEntryStatusEnabled(req.StopId, "service.capture.depart.time")) {
                    // The kept-open flag chooses between the kept-open and departure status types.
                    var stat = req.IsKeptOpen ? ScheduleEntryStatus.StopKeptOpen : ScheduleEntryStatus.Departure;
                    CreateScheduleEntryStatus(stopRec, req.Gps, stat);
                }
                var svcMgr = Container.BuildUp(new ServiceManager());
                if (!StopInfoManager.GetIs2020ServiceDataGenerated(req.StopId)) {
                    svcMgr.CreateServiceAndReceipts(req, stopRec);
                }
                CreateUnexpectedRecords(req.UnexpectedItems, UnexpectedEntryRecordType.Standard, stopRec);
                // Auth-signer processing may set start and end times, which also requires saving
                // the stop.
                if (ProcessAuthSignersComplete(req, stopRec, tStamp)) {
                    upsert = true;
                }
                // Status, service and unexpected records are written even when the stop itself
                // needs no save.
                if (upsert) {
                    SchedEntryStore.UpsertRecord(stopRec, stopRec.UpdateOrNew());
                }
            }
            return stopRec;
        }

        private void InitializeCurrentSequences() {
            // Stops with no actual sequence are ordered by expected sequence, with 0 sorted last;
            // e.g. with an offset of 2000 and expected sequences 3, 1 and 0, they receive 2001,
            // 2002 and 2003 in the order 1, 3, 0.
            var seRecsToSequence = 
                from r in SchedEntryStore.Cast<ScheduleEntryRecord>()
                where IsUnsequencedStop(r)
                orderby r.expectedSequence == 0 ? Int32.MaxValue : r.expectedSequence
                select r;
            var offset = RouteInfoManager.IncrementSequenceOffset();
            foreach (var r in seRecsToSequence) {
                // The offset is added to the existing currentSequence, not assigned, so only stops
                // still at 0 end up exactly at offset + n.
                r.currentSequence += ++offset; 
                SchedEntryStore.UpsertRecord(r, r.UpdateOrNew());
            }
            UpdateLastReseqTime();
        }

        /// <summary>
        /// Single-entry variant; callers can skip the upsert for an entry they will store
        /// themselves, but the reseq stamp is always written.
        /// </summary>
        protected void InitializeCurrentSequence(ScheduleEntryRecord seRec, bool upsert = true) {
            if (seRec != null) {
                var offset = RouteInfoManager.IncrementSequenceOffset();
                seRec.currentSequence += ++offset;
                if (upsert) {
                    SchedEntryStore.UpsertRecord(seRec, seRec.UpdateOrNew());
                }
                UpdateLastReseqTime();
            }
        }

        public void OnOffClock(OffClockRequest req) {
            // Start and end come from the request strings; the reason string is parsed to an
            // integer id and a vehicle entry with fuel is added when mileage is positive.
            var offDutySeRec = CreateScheduleEntry(ScheduleEntryType.BreakOffDuty, req.StartTStamp, req.EndTStamp);
            offDutySeRec.scheduleEntryReasonID = req.Reason.ToInt();
            SchedEntryStore.UpsertRecord(offDutySeRec);
            AddVehicleEntry(offDutySeRec, req.TruckId, req.Odometer, req.Fuel);
        }

        public void OnDriverActivity(DriverActivityRequest req) {
            var rec = CreateScheduleEntry(ScheduleEntryType.DriverActivity, req.StartTStamp, req.EndTStamp);
            // The activity's form data is stored directly on the entry, and the entry is mapped by
            // activity id so a later image without a stop id can be appended to it.
            rec.activityWorkflowData = FieldDataMap.ConvertToTaskExtData(req.FieldData);
            SchedEntryStore.UpsertRecord(rec);
            ScheduleEntryMap.AddToMap(req.ActivityId, rec);
        }

        public void OnGroupStopsReq(GroupStopsRequest req) {
            ClearExtStopInfo();
            // Nothing happens when the destination stop is unknown; unknown source stops are
            // skipped one by one.
            var destRec = GetStopRecord(req.Stop.StopId);
            if (destRec != null) {
                foreach (var stop in req.SourceStops) {
                    var srcRec = GetStopRecord(stop.StopId);
                    if (srcRec != null) {
                        // Each source stop's orders move to the destination, then the source is
                        // ended now and committed with EndEdit.
                        MoveOrders(destRec, srcRec);
                        SetEndTime(srcRec, DateTime.Now);
                        SchedEntryStore.UpsertRecord(srcRec, EDBRecordStatus.EndEdit);
                        var destStopId = req.Stop.StopId;
                        // The miss status is written for the source entry, but the preference
                        // check uses the destination stop id.
                        CreateScheduleEntryMissStatus(destStopId, srcRec, req.Gps);
                    }
                }
                OnStopResequenceReq(req);
            }
        }

        public void OnUngroupStopReq(UngroupStopRequest req) {
            var srcRec = GetStopRecord(req.Stop.StopId);
            if (srcRec != null) {
                // The new stop copies the source's planned and actual data, including its
                // sequences, and is mapped to the created stop id.
                var destRec = CreateScheduleEntry(ScheduleEntryType.StopSimple);
                CopyStopData(srcRec, destRec);
                GuidToLuidMap.GenerateLuid(destRec, req.CreatedStop.StopId);
                SchedEntryStore.UpsertRecord(destRec);

                var jobList = new List<OrderRecord>();
                var jobs = req.Jobs;
                if ((jobs != null) && (jobs.Count > 0)) {
                    var store = MemTableStore.getRecordStore<OrderRecord>();
                    foreach (var job in jobs) {
                        // Jobs that cannot be found are added as null and skipped by MoveOrders;
                        // if no jobs are listed the list stays empty and MoveOrders moves every
                        // order of the source stop.
                        jobList.Add(store.GetRecordByGuidOrLuid(job.JobId));
                    }
                }
                MoveOrders(destRec, srcRec, jobList);
                OnStopResequenceReq(req);
            }
        }

        internal void OnConfirmLoad(ConfirmLoadRequest req) {
            CreateConfirmLoadRecord(req.Successfully.ToInt(), req.Unsuccessfully.ToInt(), req.TStamp);
        }

        internal void OnManageStop(ManageStopRequest req) {
            switch (req.Stop.Action) {
                case ManageStopAction.Add: {
                    // Adding a pretrip-inspection stop does nothing; any other type becomes either
                    // a driver-added stop or an extended stop of its original stop.
                    if (req.Stop.Type != StopTypesUtil.ToIntString(StopTypes.PretripInspection)) {
                        var stopRec = CreateScheduleEntry(ScheduleEntryType.StopSimple);
                        if (string.IsNullOrEmpty(req.Stop.OriginalStopId)) {
                            ProcessStopAddedByDriver(req, stopRec);
                        } else {
                            UpdateExtendedStop(req.Stop.OriginalStopId, stopRec, req.TStamp);
                            new VoidAdjustmentManager().ProcessStop(req.Stop);
                        }
                        OnStopResequenceReq(req);
                    }
                    break;
                }
                // Cancel only acts on extended stops; other actions are ignored.
                case ManageStopAction.Cancel: {
                    if (!string.IsNullOrEmpty(req.Stop.OriginalStopId)) {
                        new VoidAdjustmentManager().ProcessStop(req.Stop);
                    }
                    break;
                }
            }
        }

        internal void ProcessStopAddedByDriver(ManageStopRequest req, ScheduleEntryRecord stopRec) {
            // The stop is mapped to its message id and linked to the request's customer contact
            // before being stored.
            GuidToLuidMap.GenerateLuid(stopRec, req.Stop.StopId);
            if (req.Customer != null) {
                ContactManager.AddContactToStop(stopRec, req.Customer);
            } else {
                Logger.Warning("Customer not defined for stop '" + req.Stop.Name + "'");
            }
            SchedEntryStore.UpsertRecord(stopRec);

            var orderStore = MemTableStore.getRecordStore<OrderRecord>();
            var itemStore = MemTableStore.getRecordStore<OrderItemRecord>();

            // The OrderRecord list loaded at initsync should not typically contain any jobs -- not referenced
            // by previous visit -- but this could actually happen if the driver hits reload trip.
            var recs = new Dictionary<Int32, OrderRecord>();
            // Stored orders are indexed by server order id, skipping 0; Dictionary.Add throws if
            // two stored orders share a nonzero id.
            foreach (var orderRec in orderStore) {
                if (orderRec.orderId != 0) {
                    recs.Add(orderRec.orderId, orderRec);
                }
            }
            
            // Loop through the jobs added
            foreach (var job in req.Stop.Jobs) {
                // Jobs whose id already matches a stored order are skipped; new orders get orderId
                // 0, the stop's contact and address, and a luid mapped to the job id.
                if (!recs.ContainsKey(job.JobId.ToInt())) {
                    var orderRec = new OrderRecord {
                        scheduleEntry_LUID = stopRec.luid,
                        contactId = stopRec.contactId,
                        contactId_LUID = stopRec.contactId_LUID,
                        customerAddressId = stopRec.customerAddressId,
                        orderId = 0,
                        orderDate = DateTime.Now,
                        orderNumber = job.JobName,
                        alertText = job.Comment,
                        serviceInstructions = job.Desc,
                        signatureRequiredFl = job.SignatureRequired.ToByte(),
                        signatureCaptureTypeId = job.SignatureCaptureMode,
                    };
                    GuidToLuidMap.GenerateLuid(orderRec, job.JobId);
                    job.Items.ForEach(item => {
                        AddOrderItem(stopRec.luid, job, item);
                    });
                    orderStore.UpsertRecord(orderRec);
                }
            }
        }

        /// <summary>
        /// Create and add an order item.  The order item LUID will get set here.
        /// </summary>
        protected OrderItemRecord AddOrderItem(int stopLuid, IJobElement job, MessageItemElement item) {
            // A null piece count becomes 0 for both ordered and service quantity.
            var pcs = item.Pcs ?? 0;
            var oi = new OrderItemRecord() {
                orderItemId = 0,
                orderNumber = job.JobName,
                orderId = job.JobId.ToInt(),
                purposeId = item.PurposeId.ToInt(),
                description = item.Desc,
                note = item.Comment,
                itemName = item.ProductKey,
                lineNumber = item.Key,
                orderedQuantity = pcs,
                serviceQuantity = pcs
            };
            // Added items use the line number as barcode and, when the item id parses to a nonzero
            // integer, that number as luid; otherwise the luid is left as created and that value
            // is what gets mapped to the item id.
            if (item.IsAdded) {
                Logger.Debug("Adding item " + oi.orderNumber + "." + oi.lineNumber + " to record store");
                // In some cases the ProductKey is itemName, and sometimes it is barcodeNumber
                oi.barcodeNumber = oi.lineNumber;
                // Get persisted LUID from the item Id
                var itemId = item.ItemId.ToInt();
                if (itemId != 0) {
                    Logger.Debug($"Setting OrderItem LUID to itemId {itemId}");
                    oi.luid = itemId;
                }
                GuidToLuidMap.AddToMap(typeof(OrderItemRecord), item.ItemId, oi.luid);
            } else {
                // Items not flagged as added are still stored; only a warning is logged.
                Logger.Warning("Adding item " + oi.orderNumber + "." + oi.lineNumber + " when IsAdded not set");
            }
            oi.addedReasonId = item.ReasonId.ToInt();
            SetItemOptionalData(stopLuid, item, oi);
            MemTableStore.getRecordStore<OrderItemRecord>().UpsertRecord(oi);
            return oi;
        }

        protected void SetItemOptionalData(int stopLuid, MessageItemElement item, OrderItemRecord oi) {
            // Accepted quantity defaults to 0, form data is attached only when the item has an id,
            // and contact and flags are reset to 0.
            oi.acceptedQuantity = item.ActualPcs ?? 0;
            if (!string.IsNullOrEmpty(item.ItemId)) {
                oi.taskExtData = FieldDataMap.GetMobileFormData(item.ItemId);
            }
            oi.palletId = item.PalletId.ToInt();
            oi.contactId = 0;
            oi.scheduleEntry_LUID = stopLuid;
            oi.miscFlags = 0;
        }


        internal void OnTransferredStopsIn(TransferStopsInRequest req) {
            ClearExtStopInfo();
            // NewStopManager creates the transferred stops for the current schedule; resequencing
            // then places them in the route.
            var newStopManger = new NewStopManager(ScheduleId, req.Cmd);
            newStopManger.CreateStopsFromMlxStops(req.Stops);
            OnStopResequenceReq(req);
        }

        internal void OnTransferStopsOut(MissStopRequest req) {
            ClearExtStopInfo();
            if ((req.StopId != StartDepotStopId) && (req.StopId != FinalDepotStopId)) {
                // Unlike a miss, nothing is created here; an unknown stop is only logged.
                var missedStopRec = GetOrCreateStop(req, false);
                if (missedStopRec != null) {
                    var missedTime = req.TStamp.To2020DateTime();
                    SetStartTime(missedStopRec, missedTime, true); // for live status display
                    SetEndTime(missedStopRec, missedTime);
                    // One timestamp is shared by the stop, its orders and items so all transfer
                    // records carry the same time.
                    var updateTime = DateTime.Now;
                    missedStopRec.transferStatus = (int)TransferStatus.Out;
                    missedStopRec.transferDateTime = updateTime;
                    SchedEntryStore.UpsertRecord(missedStopRec, EDBRecordStatus.EndEdit);

                    // Update orders and item records if defined
                    if (req.Jobs != null) {
                        var orderStore = MemTableStore.getRecordStore<OrderRecord>();
                        var itemStore = MemTableStore.getRecordStore<OrderItemRecord>();
                        foreach (var job in req.Jobs) {
                            var orderRec = orderStore.GetRecordByGuidOrLuid(job.JobId);
                            if (orderRec != null) {
                                orderRec.transferDateTime = updateTime;
                                orderRec.transferStatus = (int)TransferStatus.Out;
                                orderStore.UpsertRecord(orderRec, EDBRecordStatus.EndEdit);
                            }
                            // Items are updated for every listed job, even when the job's order
                            // was not found.
                            foreach (var item in job.Items) {
                                var itemRec = itemStore.GetRecordByGuidOrLuid(item.ItemId);
                                if (itemRec != null) {
                                    itemRec.transferDateTime = updateTime;
                                    itemRec.transferStatus = (int)TransferStatus.Out;
                                    itemStore.UpsertRecord(itemRec, EDBRecordStatus.EndEdit);
                                }
                            }
                        }
                    }
                } else {
                    Logger.Error("could not find or create stop " + req.StopId);
                }
            }
        }

        internal void OnPaymentsReconcile(PaymentsReconcileRequest req) {
        }

        internal void ProcessStopPhoto(ImageElement ie, string base64Image) {
            try {
                Logger.Information($"Processing media records for stop ID: {ie.StopId}, max record size: {Config.MaxSyncMessageSize} bytes, image size: {base64Image.Length} bytes");
                // Photos are attached to the stop's service record; a zero service luid means no
                // service exists yet and the photo is only logged.
                var serviceLuid = StopInfoManager.GetServiceLuid(ie.StopId);
                if (serviceLuid != 0) {
                    var serviceRecord = ServiceStore.GetRecordByLuid(serviceLuid);

                    var len = 0;
                    var imageNumber = 0;
                    var lastImage = false;

                    // The base64 text is split into chunks of MaxSyncMessageSize characters; e.g.
                    // 2500 characters with a size of 1000 give chunks of 1000, 1000 and 500 with
                    // sequences 1, 2 and 3, and only the third has lastFl set.
                    while (!lastImage) {
                        var part = base64Image.Substring(imageNumber * Config.MaxSyncMessageSize, Math.Min(Config.MaxSyncMessageSize, base64Image.Length - len));
                        len += part.Length;
                        lastImage = len >= base64Image.Length;

                        var mediaRecord = new MediaRecord {
                            serviceID = 0,
                            service_LUID = serviceRecord?.luid ?? 0,
                            note = ie.Label,
                            imageData = part,
                            captureDateTime = ie.CaptureTime.To2020DateTime(),
                            sequence = ++imageNumber,
                            lastFl = Convert.ToByte(lastImage),
                        };
                        MediaRecordStore.UpsertRecord(mediaRecord);
                    }
                } else {
                    Logger.Warning("Could not process media records for stop ID " + ie.StopId + ": wrong serviceLuid");
                }
            } catch (Exception e) {
                // Any exception is logged, so chunks written before it remain in the store.
                Logger.Error(string.Format("Exception when processing media records for stop ID {0}: {1}", ie.StopId, e));
            }
        }

        private void ProcessImageAsFieldData(ImageElement ie, string base64Image) {
            // Images are stored as form fields named after the field id with a "#DRAW" suffix.
            var fieldID = ie.FieldId + "#DRAW";
            if (!string.IsNullOrEmpty(ie.StopId)) {
                // A service-level LCode marks an item form, addressed by OwnerId; any other level
                // targets the stop's own form.
                var isMobileForm = ie.LCode.Parse(RouteLevel.Undefined) == RouteLevel.Service;
                if ((ie.StopId != StartDepotStopId) && (ie.StopId != FinalDepotStopId) &&
                        !ie.StopId.StartsWith("ADHOCDEPOT_", StringComparison.InvariantCultureIgnoreCase)) {
                    // This must be a customer stop
                    if (isMobileForm) {
                        Logger.Debug("Updating an item Service MF '" + ie.OwnerId + "' with an image");
                        // Item service images rely on ItemServiceMap already holding a receipt for
                        // this owner id, since the result is used without a null check.
                        FieldDataMap.Update(ie.OwnerId, fieldID, base64Image);
                        var store = MemTableStore.getRecordStore<ServiceReceiptRecord>();
                        var rec = ItemServiceMap.GetRecord(ie.OwnerId);
                        rec.taskExtData = FieldDataMap.GetMobileFormData(ie.OwnerId);
                        store.UpsertRecord(rec, rec.UpdateOrNew());
                    } else {
                        Logger.Debug("Updating a customer stop MF '" + ie.StopId + "' with an image");
                        FieldDataMap.Update(ie.StopId, fieldID, base64Image);
                        var serviceLuid = StopInfoManager.GetServiceLuid(ie.StopId);
                        // Stop-form images reach the service record only once a service exists;
                        // otherwise only the field data map is updated.
                        if (serviceLuid != 0) {
                            var rec = ServiceStore.GetRecordByLuid(serviceLuid);
                            rec.stopWorkflowData = FieldDataMap.GetMobileFormData(ie.StopId);
                            ServiceStore.UpsertRecord(rec, rec.UpdateOrNew());
                        }
                    }
                } else if ((ie.StopId == FinalDepotStopId) || 
                        ie.StopId.StartsWith("ADHOCDEPOT_", StringComparison.InvariantCultureIgnoreCase)) {
                    // This is the receive / depot stop and may also include multiple reconcile items
                    if (isMobileForm) {
                        Logger.Debug("Updating an item Receive MF '" + ie.OwnerId + "' with an image");
                        ReconcileMobileFormDataMap.Update(ie.OwnerId, fieldID, base64Image);
                        var rec = ItemReconcileMap.GetRecord(ie.OwnerId);
                        rec.reconcileWorkflowData = ReconcileMobileFormDataMap.GetMobileFormData(ie.OwnerId);
                        MemTableStore.getRecordStore<ReconcileActualRecord>().UpsertRecord(rec, rec.UpdateOrNew());
                    } else {
                        Logger.Debug("Updating final depot / ad-hoc depot '" + ie.StopId + "' with an image");
                        var rec = ScheduleEntryMap.GetRecord(ie.StopId); // depot record
                        // ReturnToBase entries use the stop field data map, ReconcileAdHoc entries
                        // the reconcile map; other entry types are saved unchanged.
                        if (rec.scheduleEntryTypeId == ScheduleEntryType.ReturnToBase) {
                            FieldDataMap.Update(ie.StopId, fieldID, base64Image);
                            rec.activityWorkflowData = FieldDataMap.GetMobileFormData(ie.StopId);
                        } else if (rec.scheduleEntryTypeId == ScheduleEntryType.ReconcileAdHoc) {
                            ReconcileMobileFormDataMap.Update(ie.StopId, fieldID, base64Image);
                            rec.activityWorkflowData = ReconcileMobileFormDataMap.GetMobileFormData(ie.StopId);
                        }
                        SchedEntryStore.UpsertRecord(rec, rec.UpdateOrNew());
                    }
                } else {
                    // Only the start depot reaches this branch; it needs the entry mapped by
                    // OnComplete, which is used without a null check.
                    Logger.Debug("Updating start depot '" + ie.StopId + "' with an image");
                    FieldDataMap.Update(ie.StopId, fieldID, base64Image);
                    var rec = ScheduleEntryMap.GetRecord(ie.StopId); // depot record
                    rec.activityWorkflowData = FieldDataMap.GetMobileFormData(ie.StopId);
                    SchedEntryStore.UpsertRecord(rec, rec.UpdateOrNew());
                }
            } else {
                // Without a stop id, the image is appended directly to the activity entry's stored
                // data, bypassing the field data maps; the entry must have been mapped by its
                // owner id.
                Logger.Debug("Updating Activity / Safety-Inspection MF with an image");
                var rec = ScheduleEntryMap.GetRecord(ie.OwnerId); // Activity record
                var buff = new StringBuilder(rec.activityWorkflowData);
                MobileFormDataMap.AppendMfData(buff, fieldID, base64Image);
                rec.activityWorkflowData = buff.ToString();
                SchedEntryStore.UpsertRecord(rec, rec.UpdateOrNew());
            }
        }

        internal void OnImageRequest(ImageRequest req) {
            var ie = req.Image;
            // Null images and empty hex strings are ignored; the hex text is decoded to bytes and
            // re-encoded as base64 for both paths.
            if (!string.IsNullOrEmpty(ie?.HexImage)) {
                var base64Image = Convert.ToBase64String(ie.HexImage.HexStringToBytes());
                if (ie.IsStopPhoto) {
                    ProcessStopPhoto(ie, base64Image);
                } else {
                    ProcessImageAsFieldData(ie, base64Image);
                }
            }
        }

        protected void MoveOrders(ScheduleEntryRecord targetStopRec, ScheduleEntryRecord stopRec, List<OrderRecord> jobs = null) {
            var movedOrders = new EMobileRecordList();

            // Re-points an order to the target stop by server id and luid and collects it for one
            // batch upsert.
            void UpdateOrderID(OrderRecord order) {
                order.scheduleEntryId = targetStopRec.scheduleEntryId;
                order.scheduleEntry_LUID = targetStopRec.luid;
                movedOrders.Add(order);
            };
            
            var store = MemTableStore.getMemRecordStore("OrderRecord");
            // Without an explicit job list, every stored order that belongs to the source stop, by
            // id or luid, is moved.
            if ((jobs == null) || (jobs.Count == 0)) {
                foreach (var record in store) {
                    var order = (record as EMobileRecord) as OrderRecord;
                    if (IdMatch(order.scheduleEntryId, order.scheduleEntry_LUID, stopRec.guid, stopRec.luid)) {
                        UpdateOrderID(order);
                    }
                }
            } else {
                // Updated order is specified like an ungroup
                foreach (var order in jobs) {
                    if (order != null) {
                        UpdateOrderID(order);
                    }
                }
            }
            // Nothing is written or logged when no order moved.
            if (movedOrders.Count > 0) {
                store.UpsertRecords(movedOrders, EDBRecordStatus.EndEdit);
                Logger.Information($"Moved {movedOrders.Count} orders from stop {stopRec.guid}/{stopRec.luid} to stop {targetStopRec.guid}/{targetStopRec.luid}");
            }
        }

        protected bool IdMatch(EMobileRecord recA, EMobileRecord recB) {
            return (recA != null) && (recB != null) && IdMatch(recA.GetGuid(), recA.GetLuid(), recB.GetGuid(), recB.GetLuid());
        }

        protected bool IdMatch(EMobileRecord recA, int guidB, int luidB) {
            return (recA != null) && IdMatch(recA.GetGuid(), recA.GetLuid(), guidB, luidB);
        }

        protected bool IdMatch(int guidA, int luidA, int guidB, int luidB) {
            // Server ids are compared only when both are nonzero, otherwise luids decide; e.g.
            // guid 0 against guid 55 falls back to comparing luids.
            return (guidA != 0) && (guidB != 0) ? (guidA == guidB) : (luidA == luidB);
        }

        public void OnVehicleChangeReq(VehicleChangeRequest req) {
            // An unknown vehicle number resolves to -1, and that value is written to the schedule.
            UpdateSchedule(schedRec => schedRec.vehicleId = GetVehicleId(req.VehicleId));            
        }

        private delegate void UpdateScheduleRecord(ScheduleRecord scheduleRec);

        private void UpdateSchedule(UpdateScheduleRecord update) {
            var scheduleStore = MemTableStore.getMemRecordStore("ScheduleRecord");
            // Only the first ScheduleRecord is changed and committed with EndEdit; with no
            // schedule record the update is skipped.
            var scheduleRec = scheduleStore.GetRecordByIndex(0) as ScheduleRecord;
            if (scheduleRec != null) {
                update(scheduleRec);
                scheduleStore.UpsertRecord(scheduleRec, EDBRecordStatus.EndEdit);
            }
        }

        protected void AddTransitRecord(StatusMessageBaseRequest req) {
            // The travel entry spans from the last enroute timestamp to this request's timestamp;
            // callers must ensure LastEnrouteReq is set.
            var seRec = CreateScheduleEntry(ScheduleEntryType.Traveling, LastEnrouteReq.TStamp, req.TStamp);
            SchedEntryStore.UpsertRecord(seRec);
        }

        private int GetVehicleId(string vehicleNumber) {
            var store = MemTableStore.getMemRecordStore("VehicleRecord");
            var vehicleId = -1;
            // Linear search by vehicle number; the first match wins and -1 is returned when none
            // match.
            foreach (var record in store) {
                var vRec = record as VehicleRecord;
                if (vRec.vehicleNumber == vehicleNumber) {
                    vehicleId = vRec.vehicleId;
                    break; ;
                }
            }
            return vehicleId;
        }

        protected int AddVehicleEntry(ScheduleEntryRecord seRec,
                                             string vehicleNumber, 
                                             string odometerStr, 
                                             string fuelString = "0",
                                             bool alwaysAdd = false) {
            var vehicleEntryId = 0;
            // The odometer string is parsed as decimal and truncated to an integer mileage.
            var mileage = (int)odometerStr.ToDecimal();
            // A vehicle entry is written only for positive mileage unless alwaysAdd is set;
            // otherwise 0 is returned.
            if ((mileage > 0) | alwaysAdd) {
                var vRec = new VehicleEntryRecord {
                    scheduleEntryId = seRec.scheduleEntryId,
                    scheduleEntryId_LUID = seRec.GetLuid(),
                    vehicleId = GetVehicleId(vehicleNumber),
                    createdDateTime = DateTime.Now,
                    mileage = mileage
                };
                double fuelGallons = 0;
                if (fuelString.ToDouble(ref fuelGallons)) {
                    // Fuel is scaled to hundredths, e.g. "12.5" parsed as 12.5 becomes 1250; the
                    // scaled value is truncated to an integer and stored only when positive.
                    fuelGallons *= 100; // convert db capacity is in increments of 1/100 percent
                }
                var fuelIncr = (int)fuelGallons.ToString().ToDecimal();
                if (fuelIncr > 0) {
                    vRec.fuelAmount = fuelIncr;
                }
                VehicleEntryStore.UpsertRecord(vRec);
                // The new entry's luid is returned as its id.
                vehicleEntryId = vRec.GetLuid();
            }
            return vehicleEntryId;
        }

        protected void UpdateScheduleId() {
            var store = MemTableStore.getRecordStore<ScheduleRecord>();
            // Uses the first ScheduleRecord; with none, ScheduleId becomes -1 and the getter will
            // try again on next read.
            var rec = store.GetRecordByIndex(0); // should be only one
            ScheduleId = rec?.scheduleId ?? -1;
        }

        public void CopyStopData(ScheduleEntryRecord fromStop, ScheduleEntryRecord toStop) {
            // Copies planned data, location, availability, actual times and all sequence numbers;
            // type, ids, guid and luid are left untouched, and nothing happens if either record is
            // null.
            if (fromStop != null && toStop != null) {
                toStop.expectedSequence = fromStop.expectedSequence;
                toStop.expectedStartDateTime = fromStop.expectedStartDateTime;
                toStop.expectedEndDateTime = fromStop.expectedEndDateTime;
                toStop.contactId = fromStop.contactId;
                toStop.customerAddressId = fromStop.customerAddressId;
                toStop.serviceInstructions = fromStop.serviceInstructions;
                toStop.contactId_LUID = fromStop.contactId_LUID;
                toStop.primaryRouteNumber = fromStop.primaryRouteNumber;
                toStop.latitude = fromStop.latitude;
                toStop.longitude = fromStop.longitude;
                toStop.availForServiceFl = fromStop.availForServiceFl;
                toStop.geocodeDateTime = fromStop.geocodeDateTime;
                toStop.availForServiceFl = fromStop.availForServiceFl;
                toStop.actualStartDateTime = fromStop.actualStartDateTime;
                toStop.actualEndDateTime = fromStop.actualEndDateTime;
                toStop.actualSequence = fromStop.actualSequence;
                toStop.scheduleEntryNumber = fromStop.scheduleEntryNumber;
                toStop.currentSequence = fromStop.currentSequence;
            }
        }

        public bool ScheduleEntryStatusEnabled(string stopId, string prefName) {
            // Depot stops by exact id, and any stop id containing the PlaceResource or
            // PretripInspection names, never produce status records; for the rest the named
            // preference decides.
            return !(stopId == StopTypes.STARTDEPOT.ToString() || stopId == StopTypes.FINALDEPOT.ToString()
                            || stopId.Contains(StopTypes.PlaceResource.ToString()) 
                            || (stopId.Contains(StopTypes.PretripInspection.ToString())))
                && PreferenceMap.GetMap().GetAsBool(prefName);
        }

        public void OnReconcile(ReconcileRequest req) {
            // Entry type depends on both the reconcile type and whether it is ad hoc; the
            // reconcile form data is merged first so the new entry carries it.
            var seType = ScheduleEntryType.Convert(req.ReconcileType, req.IsAdHoc);
            var reconcileTypeId = ReconcileType.Convert(req.ReconcileType);
            ReconcileMobileFormDataMap.Update(req.FieldData);
            var seRec = CreateScheduleEntry(seType, req.ReconcileStartTime, req.TStamp);
            seRec.activityWorkflowData = ReconcileMobileFormDataMap.GetMobileFormData(req.StopId);
            SchedEntryStore.UpsertRecord(seRec);
            // The reconcile entry is mapped by stop id so later depot images can update its form
            // data.
            ScheduleEntryMap.AddToMap(req.StopId, seRec);

            // Unexpected records are the reconcile items that were added
            var unexpectedItems = Config.CaptureUnexpectedItems ?
                                    new List<ReconcileItemElement>() : null;
            var util = new ReconcileUtil() {
                ReconcileTypeId = reconcileTypeId,
                SchedEntry = seRec,
                IsReceiver = req.IsReceiver,
                IsAdHoc = req.IsAdHoc
            };

            // Each item is reconciled against the new entry and the result mapped by item id;
            // items flagged as added count as unexpected when capture is on.
            foreach (var item in req.ReconcileItems.Cast<ReconcileItemElement>()) {
                ItemReconcileMap.AddToMap(item.ItemId, util.ReconcileItem(item));
                if ((unexpectedItems != null) && item.IsAdded) {
                    unexpectedItems.Add(item);
                }
            }

            // Add record for each unexpected item scanned
            if (unexpectedItems != null) {
                // Both the added reconcile items and the request's explicit unexpected entries are
                // recorded under the same record type.
                var recordType = UnexpectedEntryRecordType.Convert(req.ReconcileType);
                CreateUnexpectedRecords(unexpectedItems, recordType, seRec);
                // They also may be explicitly added by processing UnexpectedEntries
                CreateUnexpectedRecords(req.UnexpectedItems, recordType, seRec);
            }
        }

        internal void OnStartTrip(StartTripRequest req) {
            // The pretrip entry is written only when inspection is enabled, spanning the pretrip
            // start time to the request timestamp.
            if (Config.EnableInspection) {
                var inspRec = CreateScheduleEntry(ScheduleEntryType.PreTrip, req.PreTripStartTime, req.TStamp);
                inspRec.activityWorkflowData = FieldDataMap.ConvertToTaskExtData(req.FieldData);
                SchedEntryStore.UpsertRecord(inspRec);
                ScheduleEntryMap.AddToMap(req.RouteId, inspRec); // Yes, RouteId needs to be used here
            }
        }

        public bool StopRequiresReconcileSync(string stopId) {
            // True only for the start depot when reconciliation and its sync are both required by
            // configuration.
            return stopId == StartDepotStopId && Config.StartDepotReconciliationRequired
                && Config.RequireStartDepotReconcileSync;
        }

        internal bool OnStopResequenceReq(IStopResequenceRequest req) {
            // A null index list returns true without changes; the method always returns true.
            if (req.StopIndices == null) {
                return true; // catch possible null -- seen in debug, cause unknown
            }

            var offset = RouteInfoManager.IncrementSequenceOffset();
            Logger.Information($"Resequence stops with new sequence starting at {offset}");
            var resequenceRoute = false;
            foreach (var idx in req.StopIndices) {
                var stop = GetStopRecord(idx.StopId);
                if (stop != null) {
                    // Only stops with currentSequence 0 or above 1000 receive new values,
                    // consecutively in the listed order; e.g. with offset 3000, stops at 0, 5 and
                    // 2001 become 3001, 5 and 3002.
                    if ((stop.currentSequence == 0) || (stop.currentSequence > 1000)) {
                        var currentSequence = ++offset;
                        Logger.Debug($"ScheduleEntry {stop.scheduleEntryId} currentSeq updated -- old: {stop.currentSequence} new: {currentSequence}");
                        stop.currentSequence = currentSequence;
                        SchedEntryStore.UpsertRecord(stop, EDBRecordStatus.EndEdit);
                        resequenceRoute = true;
                    } else {
                        Logger.Debug($"ScheduleEntry {stop.scheduleEntryId} currentSeq not changed from {stop.currentSequence}");
                    }
                } else {
                    Logger.Debug("Resequence stops could not find stopId " + idx.StopId);
                }
            }

            // If at least one stop was resequenced, update last reseq time
            if (resequenceRoute) {
                UpdateLastReseqTime();
            }
            return true;
        }

        internal void UpdateLastReseqTime() {
            Logger.Debug("Update lastResequenceDateTime");
            // Stamps the schedule's lastResequenceDateTime with the current time; the comments
            // elsewhere use this to force a reload of the stop list.
            UpdateSchedule(schedRec => schedRec.lastResequenceDateTime = DateTime.Now);
        }

        /// <summary>
        /// Update the service record ORDER_STATUS ("9") and SERVICE_RECEIPT record
        /// IS_ACCEPTED field ("Y"-accept, "N"-reject).
        /// </summary>
        internal void OnOrderAcceptOrReject(Commands cmd, StatusMessageBaseRequest req) {            
            // Requests without a stop id are ignored, and an unknown stop is only logged.
            if (!string.IsNullOrEmpty(req.StopId)) {
                var stopRec = GetStopRecord(req.StopId);
                if (stopRec != null) {
                    Container.BuildUp(new ServiceManager()).SetAcceptOrRejectForStop(req, stopRec);
                } else {
                    Logger.Error("could not find stop " + req.StopId);
                }
            }
        }

        internal void UpdateExtendedStop(string origStopId, ScheduleEntryRecord extStop, string tStampStr) {
            // The entry is typed as an extended stop and always gets a fresh luid, even if it was
            // stored under another one.
            extStop.scheduleEntryTypeId = ScheduleEntryType.ExtStop;
            extStop.luid = LuidGenerator.Next;
            var origRec = GetStopRecord(origStopId);
            if (origRec != null) {
                var extStopStartTime = tStampStr.To2020DateTime();
                // When the stop's flag is 0, its end time is moved to the extended stop's start
                // and the link is saved so later depart and complete requests end the extended
                // stop instead.
                if (origRec.availForServiceFl == 0) {
                    // Will need to update end time of the extended stop when driver departs stop
                    Logger.Debug("UpdateExtendedStop origStopId " + origStopId + " not serviced");
                    SetEndTime(origRec, extStopStartTime);
                    var info = new ExtStopInfo() {
                        OrigStopId = origStopId,
                        ExtStopLuid = extStop.luid
                    };
                    RouteInfoManager.SaveExtStopInfo(info);
                }
                // Copy happens after the end time change, so the extended stop carries the stop's
                // actual start and its own end at the extended start time.
                CopyStopData(origRec, extStop);
                SetEndTime(extStop, extStopStartTime);
                extStop.originalStopLuid = origRec.luid;
                // The stop is then reset to an unstarted stop with a new current sequence.
                ResetAsAddedStop(origRec);
            } else {
                Logger.Warning("UpdateExtendedStop could not find origStopId " + origStopId);
            }
            // If this is already in store, but we changed the LUID, then we need to
            // insert with a new LUID
            SchedEntryStore.UpsertRecord(extStop, extStop.UpdateOrNew());
        }

        /// <summary>
        /// Handle end time for extended stop.  The plan is to add the extendd stop before the "normal"
        /// stop is completed, but this cannot always be done, depending on the connection.  If no 
        /// ext. stop has been defined, return false.
        /// </summary>
        internal bool UpdateExtendedStopEndTime(string origStopId, DateTime tStamp) {            
            var updated = false;
            var extStopInfo = RouteInfoManager.GetExtStopInfo();
            if (extStopInfo != null) {
                Logger.Debug("UpdateExtendedStopEndTime origStopId " + origStopId);
                // Only a matching original stop id updates the extended entry; saved info for
                // another stop is cleared instead.
                if (extStopInfo.OrigStopId == origStopId) {
                    var extStopRec = SchedEntryStore.GetRecordByLuid(extStopInfo.ExtStopLuid);
                    // The info is kept after a match, so a later depart or complete for the same
                    // stop updates the extended entry again.
                    if (extStopRec != null) {
                        extStopRec.actualEndDateTime = tStamp.ToLocalTime();
                        SchedEntryStore.UpsertRecord(extStopRec, EDBRecordStatus.EndEdit);
                        updated = true;
                    }
                } else {
                    ClearExtStopInfo();
                }
            }
            return updated;
        }

        internal void ClearExtStopInfo() {
            // Safe to call repeatedly; it only clears and logs when info is saved.
            if ( RouteInfoManager.GetExtStopInfo() != null) {
                Logger.Debug("ClearExtStopInfo origStopId " + RouteInfoManager.GetExtStopInfo().OrigStopId);
                RouteInfoManager.ClearExtStopInfo();
            }
        }

        internal void ResetAsAddedStop(ScheduleEntryRecord seRec) {
            if (seRec != null) {
                Logger.Debug("ResetAsAddedStop " + SchedEntryIdInfo(seRec));
                // Clears actual times and sequence numbers, marks the stop available, gives it one
                // past a fresh sequence offset and stamps a resequence.
                seRec.actualStartDateTime = default(DateTime);
                seRec.actualEndDateTime = default(DateTime);
                seRec.actualSequence = 0;
                seRec.scheduleEntryNumber = 0;
                seRec.availForServiceFl = 1;
                seRec.currentSequence =  1 + RouteInfoManager.IncrementSequenceOffset();
                UpdateLastReseqTime(); // force reload of stop list
                SchedEntryStore.UpsertRecord(seRec, EDBRecordStatus.EndEdit);
            }
        }

        internal string SchedEntryIdInfo(ScheduleEntryRecord seRec) {
            // Shows the server id when assigned, otherwise the luid, for log messages.
            return (seRec.scheduleEntryId != 0) ?
                        "ID " + seRec.scheduleEntryId.ToString() :
                        "LUID " + seRec.luid.ToString(); 
        }

        private bool ProcessAuthSignersComplete(CompleteStopRequest req, ScheduleEntryRecord origStop, DateTime tStamp) {
            var updateDB = false;
            var authSignersStatus = req.AuthSignersStatus;
            if (!string.IsNullOrEmpty(authSignersStatus)) {
                LogDebugAuthSigner(origStop, "status = " + authSignersStatus);
                // An entry without an actual sequence has not been started, so the signer
                // timestamp becomes its start with sequencing; a "last" status arriving first is
                // logged as a warning.
                if (origStop.actualSequence == 0) {
                    if (authSignersStatus == "last") {
                        Logger.Warning("Auth signer sequence not initialized for " + SchedEntryIdInfo(origStop));
                    }
                    LogDebugAuthSigner(origStop, "set start time");
                    SetStartTime(origStop, tStamp, true);                    
                    updateDB = true;
                } else {
                    LogDebugAuthSigner(origStop, "start time already set");
                }
                // "last" also ends the stop and drops any pending extended stop; e.g. a single
                // "last" on an unstarted stop sets start and end to the same timestamp.
                if (authSignersStatus == "last") {
                    LogDebugAuthSigner(origStop, "set end time");
                    SetEndTime(origStop, tStamp);
                    updateDB = true;
                    ClearExtStopInfo();
                }
            }
            return updateDB;
        }

        private void LogDebugAuthSigner(ScheduleEntryRecord origStop, string msg) {
            if (Logger.IsDebugEnabled) {
                Logger.Debug("Auth signer complete " + SchedEntryIdInfo(origStop) + ": " + msg);
            }
        }
        /// <summary>
        /// A string-keyed map where the latest record for an owner id wins; empty keys and null
        /// records are ignored, and GetRecord returns null for empty or unknown keys.
        /// </summary>
        protected class RecordMap<T> where T : EMobileRecord {
            private readonly Dictionary<string, T> map = new Dictionary<string, T>();

            internal void AddToMap(string ownerId, T record) {
                if (!string.IsNullOrEmpty(ownerId) && (record != null)) {
                    T temp;
                    if (map.TryGetValue(ownerId, out temp)) {
                        map[ownerId] = record;                        
                    } else {
                        map.Add(ownerId, record);
                    }
                }
            }

            internal T GetRecord(string ownerId) {
                T record = null;
                if (!string.IsNullOrEmpty(ownerId)) {
                    map.TryGetValue(ownerId, out record);
                }
                return record;
            }

            internal void Clear() {
                map.Clear();
            }
        }

        internal static bool IsUnsequencedStop(ScheduleEntryRecord seRec) {
            // A stop or extended stop whose actualSequence is still 0 has not been started and is
            // picked up by InitializeCurrentSequences.
            return (seRec.actualSequence == 0) && ScheduleEntryType.IsStopOrExtendedStop(seRec.scheduleEntryTypeId);
        }
    }
}
