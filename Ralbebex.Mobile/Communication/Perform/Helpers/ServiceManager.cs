using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Perform.Sync;
using Ralbebex.Mobile.Core.Exceptions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Models.Payments;
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.UnityExt;
using Unity;
using Unity.Lifetime;
using Ralbebex.Mobile.Communication.Perform.Models;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Interfaces;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    /// <summary>
    /// Extends ScheduleManager and turns stop-level requests (miss, complete, accept or reject,
    /// void) into service, service receipt, adjustment, workflow, scan-history and payment records
    /// held in MemTableStore record stores.
    /// </summary>
    public class ServiceManager : ScheduleManager
    {
        /// <summary>
        /// These stores are fetched once in the constructor and reused by the void and create paths
        /// below; the payment and pallet stores are fetched inside the methods that use them.
        /// </summary>
        protected RecordStore<ServiceReceiptRecord> SrStore;
        protected RecordStore<AdjustmentRecord> AdjStore;
        protected RecordStore<OrderItemRecord> OiStore;
        protected RecordStore<ScanHistoryRecord> ShStore;
        protected RecordStore<OrderServiceReceiptRecord> OrderSvcRcptStore;
        protected RecordStore<WorkflowItemActualRecord> ActWorkflowItemsStore;

        private OutboundPaymentManager _paymentManager;
        /// <summary>
        /// Created lazily through Container.CreateIfNull only while Config.PaymentEnabled is true,
        /// and null otherwise; every use in this class goes through ?., so all payment steps are
        /// skipped when payments are disabled.
        /// </summary>
        protected OutboundPaymentManager PaymentManager
        {
            get
            {
                return Config.PaymentEnabled ? Container.CreateIfNull(ref _paymentManager) : null;
            }
        }

        /// <summary>
        /// Rebuilt from OiStore by LoadDictionary at the start of CreateServiceAndReceipts;
        /// CreateServiceReceipt consults it to match added or id-less items against existing order
        /// items.
        /// </summary>
        internal OrderItemDictionary oiDict = new OrderItemDictionary();

        public ServiceManager()
        {
            SrStore = MemTableStore.getRecordStore<ServiceReceiptRecord>();
            AdjStore = MemTableStore.getRecordStore<AdjustmentRecord>();
            OiStore = MemTableStore.getRecordStore<OrderItemRecord>();
            ShStore = MemTableStore.getRecordStore<ScanHistoryRecord>();
            OrderSvcRcptStore = MemTableStore.getRecordStore<OrderServiceReceiptRecord>();
            ActWorkflowItemsStore = MemTableStore.getRecordStore<WorkflowItemActualRecord>();
        }

        /// <summary>
        /// Resolves the stop's service luid and logs a warning if it is 0. Otherwise, when the
        /// service record exists, it stamps the void reason and note, voids the receipts, deletes
        /// their actual workflow items, voids their adjustments and voids the service's payments.
        /// The stop's generated flag is reset whenever the luid is nonzero, even if the service
        /// record itself was not found.
        /// </summary>
        public void SetVoidServiceAndReceipts(StatusMessageBaseRequest req)
        {
            T2020DatabaseService.GetService().LogRouteTables("set void services and service receipts");
            // mark accepted service and service receipt records as void
            var serviceLuid = StopInfoManager.GetServiceLuid(req.StopId);
            if (serviceLuid != 0)
            {
                // mark service record as void
                var serviceRec = ServiceStore.GetRecordByLuid(serviceLuid);
                if (serviceRec != null)
                {
                    // A reason id that is not numeric is stored as 0.
                    serviceRec.voidReasonId = StringUtil.ToInt(req.ReasonId, 0);
                    serviceRec.note = req.ReasonNote;
                    ServiceStore.UpsertRecord(serviceRec, 4);

                    // mark service receipt records as void
                    var voidSrLuids = VoidServiceReceipts(serviceLuid);
                    if (voidSrLuids != null)
                        VoidWorkflowItems(voidSrLuids);
                    // mark adjustment records as void
                    if (voidSrLuids != null)
                        VoidAdjustments(voidSrLuids);

                    // void the payment records
                    VoidPayments(serviceLuid);
                }

                // Passing 0 where the other paths pass a service luid clears the stop's link to
                // generated service data.
                StopInfoManager.SetIs2020ServiceDataGenerated(req.StopId, 0);
            }
            else
            {
                Logger.Warning("Void not applied to stop ID " + req.StopId);
            }
        }

        /// <summary>
        /// Scans every receipt in SrStore and flags those whose serviceId_LUID matches. Example:
        /// two receipts with serviceId_LUID 7 are both set to voidFl 1, and the method returns the
        /// set of their two luids.
        /// </summary>
        private HashSet<int> VoidServiceReceipts(int serviceLuid)
        {
            HashSet<int> voidSrLuids = new HashSet<int>();
            foreach (ServiceReceiptRecord rec in SrStore)
            {
                if (rec.serviceId_LUID == serviceLuid)
                {
                    rec.voidFl = (byte)1;
                    SrStore.UpsertRecord(rec, 4);
                    voidSrLuids.Add(rec.luid);
                }
            }
            return (voidSrLuids.Count > 0) ? voidSrLuids : null;
        }

        /// <summary>
        /// Unlike receipts, adjustments and payments, which keep a void flag, actual workflow items
        /// tied to a voided receipt are removed from the store.
        /// </summary>
        private void VoidWorkflowItems(HashSet<int> voidSrLuids)
        {
            // Delete items marked as void
            foreach (WorkflowItemActualRecord rec in ActWorkflowItemsStore)
            {
                if (voidSrLuids.Contains(rec.serviceReceipt_LUID))
                {
                    ActWorkflowItemsStore.DeleteRecordByLuid(rec.GetLuid());
                }
            }
        }

        /// <summary>
        /// Adjustments reach the service only through their serviceReceiptId_LUID, so this step
        /// depends on the receipt luids collected by VoidServiceReceipts.
        /// </summary>
        private void VoidAdjustments(HashSet<int> voidSrLuids)
        {
            foreach (AdjustmentRecord rec in AdjStore)
            {
                if (voidSrLuids.Contains(rec.serviceReceiptId_LUID))
                {
                    rec.voidFl = (byte)1;
                    AdjStore.UpsertRecord(rec, 4);
                }
            }
        }

        private void VoidPayments(int serviceLuid)
        {
            RecordStore<PaymentRecord> paymentStore = MemTableStore.getRecordStore<PaymentRecord>();
            foreach (PaymentRecord rec in paymentStore)
            {
                if (rec.serviceId_LUID == serviceLuid)
                {
                    rec.voidFl = (byte)1;
                    paymentStore.UpsertRecord(rec, 4);
                }
            }
        }

        #region miss and complete
        /// <summary>
        /// Creates one service record, then one receipt for every item of every job whatever its
        /// status, and an order service receipt for each empty job. Finally it links the stop to
        /// the new service. The stop record's lastServiceId_LUID is only set in memory here; the
        /// complete path also upserts it.
        /// </summary>
        public void SetServiceForMissStop(MissStopRequest req, ScheduleEntryRecord stopRec)
        {
            int serviceLuid = CreateServiceRecord(req, stopRec);
            var stopLuid = stopRec.luid;

            if (req.Jobs != null)
            {
                foreach (MessageJobElement job in req.Jobs)
                {
                    foreach (MessageItemElement item in job.Items)
                    {
                        // No measures map is passed on a miss, so each receipt's actualMeasure and
                        // actualCatchWeight come out null.
                        CreateServiceReceipt(stopLuid, serviceLuid, job, item, null);
                    }

                    if (job.IsEmpty)
                    {
                        CreateOrderServiceReceipt(job, serviceLuid, req.ReasonId);
                    }
                }
            }

            StopInfoManager.SetIs2020ServiceDataGenerated((req as StatusMessageBaseRequest).StopId, serviceLuid);

            SaveLastServiceLUID(serviceLuid);
            stopRec.lastServiceId_LUID = serviceLuid;
        }

        /// <summary>
        /// Parses the job id as the order id. A result of 0, from a non-numeric id or a literal
        /// "0", only logs an error and writes nothing. Example: JobId "1234" gives a record with
        /// orderId 1234 and the parsed reason id.
        /// </summary>
        protected void CreateOrderServiceReceipt(MessageJobElement job, int serviceLuid, string reasonId)
        {
            int orderId = StringUtil.ToInt(job.JobId, 0);

            if (orderId != 0)
            {
                OrderServiceReceiptRecord rec = new OrderServiceReceiptRecord
                {
                    orderId = orderId,
                    service_LUID = Convert.ToInt32(serviceLuid),
                    closedReasonId = StringUtil.ToInt(reasonId, 0)
                };
                OrderSvcRcptStore.UpsertRecord(rec, 2);
            }
            else
            {
                Logger.Error("Unable to parse order ID from jobId '" + job.JobId + "'");
            }

        }

        /// <summary>
        /// Resolves a contact luid in one of three ways. If no customer matches by name, or the
        /// match has customerId 0 and the contact is new, a customer and contact are created. If
        /// the match has customerId 0 and the contact is not new, the matched record's luid is
        /// reused. Otherwise a contact with the same contact id is looked up under the customer's
        /// address and created if absent.
        /// </summary>
        public void ProcessAdHocPayment(AdHocPayment adHocPayment)
        {
            ContactRecord dbCustomer = GetCustomerRecord(adHocPayment.Customer);
            int contactLuid;
            Contact c = adHocPayment.Contact;

            //If customer is new or doesn't match the DB, create it
            if (dbCustomer == null || ((dbCustomer.customerId == 0) && c.IsNew))
            {
                //Create new customer with contact
                contactLuid = ContactManager.CreateCustomer(adHocPayment.Customer, c);
                if (c.IsNew)
                {
                    // Clears the contact's new flag before the customer is sent to
                    // ICustomerService, so the same contact is not treated as new again.
                    c.IsNew = false;
                    Container.Resolve<ICustomerService>().UpdateCustomer(adHocPayment.Customer);
                }
                // CustomerMap caches customer and contact rows; clearing it keeps later lookups
                // from returning data from before the new rows were created.
                CustomerMap.Clear();//Clear cached data   
            }
            else if (dbCustomer.customerId == 0)
            {
                contactLuid = dbCustomer.GetLuid();
            }
            else
            {
                adHocPayment.CustomerId = dbCustomer.customerId.ToString();
                // Compares the string form of each stored contactId with the payment's ContactId,
                // so 42 matches "42" but not "042".
                var match = CustomerMap.GetList(dbCustomer.customerAddressId).FirstOrDefault(cr => cr.contactId.ToString().Equals(adHocPayment.Contact.ContactId));
                if (match == null)//Create new contact for existing customer
                {
                    contactLuid = ContactManager.CreateContactForCustomer(adHocPayment.Contact, dbCustomer.customerId, dbCustomer.customerAddressId);
                    CustomerMap.Clear();//Clear cached data   
                }
                else
                {
                    contactLuid = match.GetLuid();
                    adHocPayment.ContactId = adHocPayment.Contact.ContactId;
                }
            }

            int scheduleEntryLuid = 1;
            // Skipped entirely when payments are disabled, though any customer or contact created
            // above remains.
            PaymentManager?.AddPayment(adHocPayment, null, scheduleEntryLuid, contactLuid);
        }

        /// <summary>
        /// Points each actual workflow record at the receipt's luid and upserts it. For added items
        /// it also updates the matching expected record so it belongs to the receipt's order item
        /// and the given order.
        /// </summary>
        private void UpdateActualWorkflowItems(ServiceReceiptRecord serviceReceiptRec, string itemId, List<WorkflowItemActualRecord> actRecords, int orderId, bool isAdded = false)
        {
            var expStore = MemTableStore.getRecordStore<WorkflowItemExpectedRecord>();
            var expMap = new Dictionary<int, WorkflowItemExpectedRecord>();
            if (isAdded)
            {
                // find existing expected records
                expMap = expStore.Cast<WorkflowItemExpectedRecord>().Where(wfe => wfe.luid != 0).ToDictionary(wfe => wfe.luid, wfe => wfe);
            }
            
            var actStore = MemTableStore.getRecordStore<WorkflowItemActualRecord>();
            actRecords.ForEach(actRec =>
            {
                actRec.serviceReceipt_LUID = serviceReceiptRec.GetLuid();
                actStore.UpsertRecord(actRec, 4);

                // update expected record
                WorkflowItemExpectedRecord expRec;
                if (isAdded && expMap.TryGetValue(actRec.workflowItemExpected_LUID, out expRec))
                {
                    // The expected record now refers to the order item by its local luid, and its
                    // orderItemId is reset to 0.
                    expRec.orderItemId = 0;
                    expRec.orderItem_LUID = serviceReceiptRec.orderItemId_LUID;
                    expRec.orderId = orderId;
                    expStore.UpsertRecord(expRec, 4);
                }
            });
        }

        /// <summary>
        /// Handles the complete path: creates the service record, reloads oiDict, and groups all
        /// actual workflow items by their serviceReceipt_LUID. For each item with a completing
        /// status it creates a receipt, links the item's workflow actuals and records its pallet.
        /// Each job then gets either an order service receipt or payment processing. Pallets are
        /// updated once at the end and the stop is saved with the new service luid, which is
        /// returned.
        /// </summary>
        public int CreateServiceAndReceipts(CompleteStopRequest req, ScheduleEntryRecord stopRec)
        {
            T2020DatabaseService.GetService().LogRouteTables("create services and service receipts");
            int serviceLuid = CreateServiceRecord(req, stopRec);
            var stopLuid = stopRec.luid;

            var measuresMap = new MeasuresMap(req.Measures);

            LoadDictionary();
            var wfAMap = new Dictionary<int, List<WorkflowItemActualRecord>>();
            // The lookup below uses the parsed item id as the key, so the serviceReceipt_LUID
            // field of each actual record is matched against item ids here.
            foreach (WorkflowItemActualRecord rec in MemTableStore.getRecordStore<WorkflowItemActualRecord>())
            {
                List<WorkflowItemActualRecord> list;
                if (!wfAMap.TryGetValue(rec.serviceReceipt_LUID, out list))
                {
                    wfAMap.Add(rec.serviceReceipt_LUID, list = new List<WorkflowItemActualRecord>());
                }
                list.Add(rec);
            }

            if (req.Jobs != null)
            {
                var palletJobMap = new PalletJobMap();

                foreach (var job in req.Jobs)
                {
                    foreach (var item in job.Items)
                    {
                        // Statuses that fail to parse become UNKNOWN and fall to the default case,
                        // so that item gets no receipt, no workflow linking and no pallet entry.
                        Ralbebex.Mobile.Routing.Model.Enums.RoutingStatus status = EnumUtil.Parse<RoutingStatus>(item.Status, RoutingStatus.UNKNOWN);
                        switch (status)
                        {
                            case RoutingStatus.COMPLETE:
                            case RoutingStatus.ShippedOnDelivery:
                            case RoutingStatus.DeliveredWorkflowCompletion:
                                break;

                            default:
                                continue;
                        }
                        ServiceReceiptRecord sr = CreateServiceReceipt(stopLuid, serviceLuid, job, item, measuresMap);

                        var serviceReceiptLuid = sr.GetLuid();

                        // Update Actual Workflow Items service receipt
                        if (int.TryParse(item.ItemId, out int itemId) && wfAMap.TryGetValue(itemId, out List<WorkflowItemActualRecord> wfaList))
                        {
                            UpdateActualWorkflowItems(sr, item.ItemId, wfaList, IntUtil.Parse(job.JobId), item.IsAdded);
                        }

                        // Maps the pallet to the job name for every receipted item;
                        // UpdatePalletRecords later writes that name into the pallet's
                        // orderNumber.
                        palletJobMap.AddPallet(item.PalletId, job.JobName);
                    }

                    // Unlike the miss path, an empty job needs a non-null ReasonId here; an empty
                    // job without one goes to payment processing instead.
                    if (job.IsEmpty && job.ReasonId != null)
                    {
                        CreateOrderServiceReceipt(job, serviceLuid, job.ReasonId);
                    }
                    else
                    {
                        PaymentManager?.ProcessJob(job, serviceLuid);
                    }
                }

                // Runs once after all jobs so each pallet in the map is written a single time.
                UpdatePalletRecords(palletJobMap);
            }

            StopInfoManager.SetIs2020ServiceDataGenerated((req as StatusMessageBaseRequest).StopId, serviceLuid);

            SaveLastServiceLUID(serviceLuid);
            stopRec.lastServiceId_LUID = serviceLuid;
            // The stop is saved with its current syncStatus, so this update does not change its
            // sync state.
            SchedEntryStore.UpsertRecord(stopRec, stopRec.syncStatus);

            return serviceLuid;
        }

        /// <summary>
        /// Looks up each pallet id by guid or luid and skips ids with no record. For the rest it
        /// sets orderNumber to the mapped job name and resets miscFlags to 0.
        /// </summary>
        protected void UpdatePalletRecords(PalletJobMap palletJobMap)
        {
            if (palletJobMap.Count > 0)
            {
                var palletStore = MemTableStore.getRecordStore<PalletRecord>();
                foreach (string palletId in palletJobMap.Keys)
                {
                    var rec = palletStore.GetRecordByGuidOrLuid(palletId);
                    if (rec != null)
                    {
                        rec.orderNumber = palletJobMap[palletId];
                        rec.miscFlags = 0;
                        palletStore.UpsertRecord(rec, rec.syncStatus);
                    }
                }
            }
        }

        /// <summary>
        /// Create the Perform Service Record for the stop.
        /// </summary>
        public int CreateServiceRecord(StatusMessageBaseRequest req, ScheduleEntryRecord stopRec)
        {
            // The scheduleEntryId is set only for complete requests not added by the customer, so
            // miss requests leave it at its default. Contact, note, reason, early-arrive and
            // payment data are filled only for complete requests; the record is stored last so the
            // payment step's changes to it are kept.
            ServiceRecord serviceRec = new ServiceRecord();

            var completeStopRequest = req as CompleteStopRequest;
            if (completeStopRequest != null && !completeStopRequest.AddedByCustomer)
            {
                // Prefers the original stop id. Example: OriginalStopId "" and StopId "815" give
                // scheduleEntryId 815, and an id that is not numeric gives 0.
                var origStopId = !string.IsNullOrEmpty(req.OriginalStopId) ? req.OriginalStopId : req.StopId;
                serviceRec.scheduleEntryId = StringUtil.ToInt(origStopId, 0);
            }
            serviceRec.scheduleEntryId_LUID = stopRec.luid;
            serviceRec.serviceDateTime = GetServiceDateTime(req, stopRec);

            var completeRequest = req as CompleteStopRequest;
            if (completeRequest != null)
            {
                serviceRec.stopWorkflowData = FieldDataMap.GetMobileFormData(req.StopId);
                ContactElement c = completeRequest.Contact;
                if (c != null)
                {
                    serviceRec.contactSignature = c.Signature;
                    if (c.IsNew)
                    {
                        // The new or matched contact supplies the luid; its lastSignedDateTime is
                        // set on the returned record without an upsert here.
                        var contactRecord = ContactManager.CreateOrGetNewContactFromSignee(stopRec, c, ScheduleId);
                        serviceRec.contactId_LUID = contactRecord.GetLuid();
                        contactRecord.lastSignedDateTime = DateTime.Now;
                    }
                    else
                    {
                        serviceRec.contactId = IntUtil.Parse(c.ContactId);
                        // The parsed contact id is used as the guid for the lookup; if no contact
                        // record matches, contactId_LUID is 0.
                        var contactRecord = MemTableStore.getRecordStore<ContactRecord>().GetRecordByGuid(serviceRec.contactId);
                        serviceRec.contactId_LUID = contactRecord != null ? contactRecord.luid : 0;
                    }
                }
                // Any reason type other than Accepted stores the request's reason note; Accepted
                // stores the signature note instead.
                if (req.ReasonType != ReasonType.Accepted)
                {
                    serviceRec.note = req.ReasonNote;
                }
                else
                {
                    serviceRec.note = completeRequest.SignatureNote;
                }
                // The same ReasonId goes to a different field depending on type: serviceReasonId
                // for Exception, signatureOverrideReasonId for AcceptedWithNote, and neither field
                // for other types.
                if (req.ReasonType == ReasonType.Exception)
                {
                    serviceRec.serviceReasonId = StringUtil.ToInt(req.ReasonId, 0);
                }
                else if (req.ReasonType == ReasonType.AcceptedWithNote)
                {
                    serviceRec.signatureOverrideReasonId = StringUtil.ToInt(req.ReasonId, 0);
                }

                // preserve the early arrive reason ID/note that were entered at the map to make sure
                // we send it as part of the service record
                if (Config.EarlyArriveEnabled)
                {
                    var info = StopInfoManager.GetStopInfo(req.StopId);
                    // An arrive-time reason id of 0 means none was entered, so nothing is copied.
                    if (info.ArriveTimeReasonId != 0)
                    {
                        serviceRec.arriveTimeReasonId = info.ArriveTimeReasonId;
                        serviceRec.arriveTimeNote = info.ArriveTimeReasonNote;
                    }
                }

                PaymentManager?.ProcessStop(serviceRec, completeRequest.StopInvoice);
            }

            ServiceStore.UpsertRecord(serviceRec, 2);
            return serviceRec.GetLuid();
        }

        /// <summary>
        /// Create the Accepted/Rejected Service Record 
        /// </summary>
        public void SetAcceptOrRejectForStop(StatusMessageBaseRequest req, ScheduleEntryRecord stopRec)
        {
            // Only INITSC_RQST counts as Accepted; every other command, including one that fails
            // to parse and becomes NONE, is treated as Rejected.
            var dbAction = EnumUtil.Parse<Commands>(req.Cmd, Commands.NONE) == Commands.INITSC_RQST ? (int)ServiceAction.Accepted : (int)ServiceAction.Rejected;
            var date = Converter.To2020DateTime(req.TStamp);

            // reinitialize counts and sequence
            InitializeCurrentSequence(stopRec);

			if (dbAction == (int)ServiceAction.Accepted)
            {
                // Accepted stops are marked available for service; rejected stops get both start
                // and end time set to the request timestamp.
                stopRec.availForServiceFl = (byte)1;
            }
            else
            {
                SetStartTime(stopRec, date, true);
                SetEndTime(stopRec, date);
            }
            
            ServiceRecord serviceRec = new ServiceRecord
            {
                scheduleEntryId = stopRec.scheduleEntryId,
                actionId = (ushort)dbAction,
                serviceDateTime = Converter.To2020DateTime(req.TStamp),
                serviceReasonId = StringUtil.ToInt(req.ReasonId, 0),
                note = req.ReasonNote
            };
            var serviceLuid = serviceRec.GetLuid();
            stopRec.lastServiceId_LUID = serviceLuid;

            // build order/orderitem service receipts (predicted scenario)
            var orderMap = Container.BuildUp(new StopOrderMap());
            var orderItemMap = Container.BuildUp(new OrderItemMap());
            var orderList = orderMap.GetList(IntUtil.Parse(req.StopId));
            orderList?.ForEach(order =>
            {
                orderItemMap.GetList(order.orderId)?.ForEach(item =>
                {
                    var srRec = new ServiceReceiptRecord();
                    srRec.serviceId_LUID = serviceLuid;
                    srRec.orderItemId = item.orderItemId;
                    SrStore.UpsertRecord(srRec, 2);
                });

                if (ByteUtil.ToBool(order.scheduledEmptyFl))
                {
                    // A job with only JobId set lets CreateOrderServiceReceipt reuse its id
                    // parsing; an order id of 0 only logs an error.
                    var job = new MessageJobElement();
                    job.JobId = IntUtil.ToIntString(order.orderId, 0);
                    CreateOrderServiceReceipt(job, serviceLuid, req.ReasonId);
                }
            });

            ServiceStore.UpsertRecord(serviceRec, 2);
            SchedEntryStore.UpsertRecord(stopRec, 4);
        }
        #endregion miss and complete

        #region Customers and Contacts
        /// <summary>
        /// Returns 0 when the stop is not found by guid or luid; otherwise the customer id comes
        /// from the stop's customer address id.
        /// </summary>
        public int GetCustomerId(Stop stop)
        {
            var rec = SchedEntryStore.GetRecordByGuidOrLuid(stop.StopId);
            return rec != null ? CustomerMap.GetIdForAddressId(rec.customerAddressId) : 0;
        }

        public ContactRecord GetCustomerRecord(Customer customer)
        {
            // Customers are matched by name alone.
            return CustomerMap.GetRecordForCustomerName(customer.Name);
        }

        #endregion

        #region Misc
        /// <summary>
        /// Computes the service date to put in the service record.
        /// </summary>
        /// <param name="req">The stop request</param>
        /// <param name="stopRec">The stop record</param>
        /// <returns>The service date to put in the service record</returns>
        protected DateTime GetServiceDateTime(StatusMessageBaseRequest req, ScheduleEntryRecord stopRec)
        {
            // Miss and BEGIN_EXP_TRACK requests use the request timestamp. All others use the
            // stop's actual start time if it is valid, otherwise the current local time.
            DateTime serviceDateTime;
            Commands cmd = EnumUtil.Parse(req.Cmd, Commands.NONE);
            if (cmd == Commands.MISSSC_RQST || cmd == Commands.BEGIN_EXP_TRACK)
            {
                serviceDateTime = Converter.To2020DateTime(req.TStamp);
            }
            else
            {
                serviceDateTime = stopRec.actualStartDateTime.IsValidDateTime() ? stopRec.actualStartDateTime : DateTime.Now;
            }
            return serviceDateTime;
        }

        private void LoadDictionary()
        {
            // Clearing first drops order items from earlier runs, so the dictionary mirrors
            // OiStore as it is now.
            oiDict.Clear();
            foreach (OrderItemRecord rec in OiStore)
            {
                oiDict.AddOrderItem(rec);
            }
        }

        /// <summary>
        /// Create the 2020 service receipt and supporting 2020 records (as needed).
        /// </summary>
        public ServiceReceiptRecord CreateServiceReceipt(int stopLuid, int serviceLuid, MessageJobElement job, MessageItemElement item, MeasuresMap measuresMap)
        {
            // Resolves the order item in one of three ways. An added or id-less item is matched in
            // oiDict and updated, or a new item is created. Any other item's id is stored as
            // orderItemId and looked up in the store. When an existing order item is found, its
            // optional data is set, it is saved, and its luid is linked to the receipt.
            LoggerUtil.ConsoleLog("      CreateServiceReceipt: " + item.Key);
            ServiceReceiptRecord sr = new ServiceReceiptRecord();
            sr.serviceId_LUID = serviceLuid;

            // The receipt is registered against the item id before its fields are filled and
            // before it is stored.
            ScheduleManager.ItemServiceMap.AddToMap(item.ItemId, sr);

            var oiStore = MemTableStore.getRecordStore<OrderItemRecord>();
            OrderItemRecord oi = oiStore.GetRecordByGuidOrLuid(item.ItemId);

            if (item.IsAdded || string.IsNullOrEmpty(item.ItemId))
            {
                OrderItemRecord oir = oiDict.GetOrderItem(job, item);
                if (oir != null)
                {
                    oi = oir;
                    UpdateAddedVoidedItemData(item, oi);          // item was previously added but unassigned - needed for voids
                }
                else
                {
                    // The new item's luid goes straight onto the receipt, and oi is nulled so the
                    // optional-data step below is skipped for it.
                    sr.orderItemId_LUID = Create2020Item(stopLuid, job, item);
                    oi = null;
                }   
            }
            else
            {
                // If this item id matches no stored order item, orderItemId is set but
                // orderItemId_LUID stays unset.
                sr.orderItemId = StringUtil.ToInt(item.ItemId, 0);
            }
            if (oi != null)
            {
                SetItemOptionalData(stopLuid, item, oi);
                oiStore.UpsertRecord(oi, oi.syncStatus);
                sr.orderItemId_LUID = oi.GetLuid();
            }

            // Missing expected or actual piece counts are stored as 0.
            sr.expectedServiceQuantity = (item.Pcs.HasValue) ? item.Pcs.Value : 0;
            sr.acceptedQuantity = (item.ActualPcs.HasValue) ? item.ActualPcs.Value : 0;

            // Pallet service records the parsed pallet id, which is 0 if PalletId is not numeric;
            // piece service records no pallet.
            if (item.ServicedOnPallet)
            {
                sr.serviceLevelTypeId = (ushort)LevelServicedType.Pallet;
                sr.palletId = StringUtil.ToInt(item.PalletId, 0);
            }
            else
            {
                sr.serviceLevelTypeId = (ushort)LevelServicedType.Piece;
            }
            sr.taskExtData = FieldDataMap.GetMobileFormData(item.ItemId);

            // Explicit adjustments take precedence. Otherwise an added item in a non-empty job
            // gets one adjustment built from its own reason and piece count.
            if (item.HasAdjustments)
            {
                CreateAdjustments(stopLuid, sr.GetLuid(), item);
            }
            else if (item.IsAdded && job != null && !job.IsEmpty)
            {
                CreateAdjustmentForNewItem(stopLuid, sr.GetLuid(), item);
            }

            if(item.GS1Barcodes!=null)
            {
                sr.gs1Barcodes = ConvertGS1ToBase64(item.GS1Barcodes);
            }

            sr.actualMeasure = measuresMap?.GetItemMeasure(item.ItemId);
            // The catch weight copies the measured value, so both are null when no measures map
            // was passed or the map has no measure for the item.
            sr.actualCatchWeight = sr.actualMeasure;
            sr.loadedOnCartFl = ByteUtil.ToByte(item.LoadedOnCart);
            AddPartialCredit(sr, item.PartialCredit);
            SrStore.UpsertRecord(sr, 2);

            // Only scan-mode items get a scan history record, which is linked to the receipt's
            // luid.
            if (item.Mode == ServiceMode.Scan)
            {
                CreateScanHistory(item, sr.luid);
            }

            return sr;
        }

        /// <summary>
        /// A null partial credit leaves the receipt's partial credit fields untouched.
        /// </summary>
        protected void AddPartialCredit(ServiceReceiptRecord sr, ItemPartialCredit pc)
        {
            if (pc != null)
            {
                sr.partialCreditCount = pc.Count;
                sr.partialCreditReasonNote = pc.ReasonNote;
                sr.partialCreditReasonId = IntUtil.Parse(pc.ReasonId);
            }
        }

        /// <summary>
        /// Voided adjustments are skipped. The order item is looked up once, and if it is not found
        /// every adjustment gets orderItemId_LUID 0.
        /// </summary>
        protected void CreateAdjustments(int stopLuid, int serviceReceiptLuid, MessageItemElement item)
        {
            var orderItem = OiStore.GetRecordByGuidOrLuid(item.ItemId);
            foreach (var adjustment in item.Adjustments)
            {
                if(!adjustment.IsVoid)
                {
                    var ar = new AdjustmentRecord();
                    ar.serviceReceiptId_LUID = serviceReceiptLuid;
                    ar.adjustReasonId = StringUtil.ToInt(adjustment.ReasonId, 0);
                    ar.note = adjustment.ReasonNote;
                    ar.adjustDispositionId = StringUtil.ToInt(adjustment.DispositionId, 0);
                    ar.adjustQuantity = adjustment.Value.ToString();
                    SetAdjustmentOptionalFields(ar, orderItem, stopLuid);
                    AdjStore.UpsertRecord(ar, 2);
                }
            }
        }

        /// <summary>
        /// Builds one adjustment from the item itself, with no note, no disposition and no order
        /// item link.
        /// </summary>
        protected void CreateAdjustmentForNewItem(int stopLuid, int serviceReceiptLuid, MessageItemElement item)
        {
            var ar = new AdjustmentRecord();
            ar.serviceReceiptId_LUID = serviceReceiptLuid;
            ar.adjustReasonId = StringUtil.ToInt(item.ReasonId, 0);
            ar.adjustQuantity = IntUtil.ToIntString(item.Pcs, 0);

            SetAdjustmentOptionalFields(ar, null, stopLuid);
            AdjStore.UpsertRecord(ar, 2);
        }

        /// <summary>
        /// afterServiceFl is always set to false and the stop luid is copied onto every adjustment.
        /// </summary>
        private void SetAdjustmentOptionalFields(AdjustmentRecord ar, OrderItemRecord oiRecord, int stopLuid)
        {
            ar.orderItemId_LUID = oiRecord != null ? oiRecord.luid : 0;
            ar.afterServiceFl = ByteUtil.ToByte(false);
            ar.scheduleEntry_LUID = stopLuid;
        }

        protected int Create2020Item(int stopLuid, MessageJobElement job, MessageItemElement item)
        {
            // Returns the luid of the order item that AddOrderItem builds for this stop, job and
            // item.
            var record = AddOrderItem(stopLuid, job, item);
            return record.GetLuid();
        }

        protected void UpdateAddedVoidedItemData(MessageItemElement item, OrderItemRecord oi)
        {
            // Ordered and serviced quantities both take Pcs, or 0 if it is missing. The caller
            // then upserts with oi.syncStatus, so the status value set here is the one used.
            oi.orderedQuantity = oi.serviceQuantity = (item.Pcs.HasValue) ? item.Pcs.Value : 0;  // Not empty - update existing item from GET MISSED for added items.
            oi.purposeId = StringUtil.ToInt(item.PurposeId, 0);
            oi.syncStatus = 4;
        }

        private void CreateScanHistory(MessageItemElement item, int receiptLUID)
        {
            // A missing order item only logs an error and writes nothing. A missing stop leaves
            // scheduleEntryId at 0, while scheduleEntry_LUID is still taken from the order item.
            var scheduleStore = MemTableStore.getRecordStore<ScheduleEntryRecord>();
            OrderItemRecord orderItem = OiStore.GetRecordByGuidOrLuid(item.ItemId);
            if (orderItem != null)
            {
                ScheduleEntryRecord sch = scheduleStore.GetRecordByGuidOrLuid(orderItem.scheduleEntry_LUID.ToString());
                var scanRec = new ScanHistoryRecord
                {
                    scanTypeId = (int)ScanCode.OrderServiced,
                    effectiveDateTime = Converter.To2020DateTime(item.TStamp),
                    objectTypeId = 1,                           // Hardcoded, FUTURE USE
                    objectId = orderItem.orderItemId,
                    object_LUID = orderItem.luid,
                    serviceReceipt_LUID = receiptLUID,
                    scheduleEntry_LUID = orderItem.scheduleEntry_LUID,
                    scheduleEntryId = (sch != null) ? sch.GetGuid() : 0
                };
                ShStore.UpsertRecord(scanRec, 2);
            }
            else
            {
                Logger.Error("failed to create scan history for " + item.Key + ": OrderItem not found");
            }
        }

        protected void SaveLastServiceLUID(int serviceLuid)
        {
            // The receipt service is resolved on each call and records the service luid passed in.
            Resolver.Resolve<ILegacyFormatReceiptService>().SaveLastServiceLUID(serviceLuid);
        }

        protected string ConvertGS1ToBase64(List<GS1BarcodeElement> GS1list)
        {
            // Each value is UTF-8 encoded, Base64 encoded and joined with commas, which cannot
            // occur inside Base64 text. Example: values "AB" and "C" give "QUI=,Qw==".
            return string.Join(",", GS1list.Select(gs1 => Convert.ToBase64String(Encoding.UTF8.GetBytes(gs1.Value))));
        }
        #endregion
    }
}
