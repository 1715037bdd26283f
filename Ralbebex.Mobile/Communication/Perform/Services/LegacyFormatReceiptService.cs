/*
 * Builds the HTML page that renders a receipt in a web view, and stores finished receipts as print
 * records. FormatReceipt writes, in order, fixed JavaScript helpers, a propName mapping from field
 * names to numeric code strings, a JSON snapshot of the in-memory record stores passed to
 * loadData(, the format's own script, and a body whose button hands the rendered HTML back through
 * Native("dataCallback", ...). PopulateTablesUsed decides from the format's TablesUsed list which
 * tables go into the JSON. The table readers then share per-instance state: contact and
 * order-number maps that earlier readers fill for later ones, and a vehicle id taken from the
 * schedule. SaveLastServiceLUID sets a static LUID that FormatReceipt uses to key the raw HTML and
 * that SaveReceiptToDB falls back on, so it has to run before both. SaveReceiptToDB swaps the
 * device's receipt print path for a fixed token before storing the record.
 */
using System;
using System.Text;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

using Unity;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using GARVEVEX.Foundation.Core.Services;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;

using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;

using Ralbebex.Mobile.Routing.Model;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Interfaces;

using Ralbebex.Mobile.Communication;
using Ralbebex.Mobile.Communication.Perform.Helpers;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Perform.Services;
using Ralbebex.Mobile.Communication.Perform.Sync;

using Ralbebex.Mobile.Persistence.Routing.Services;


namespace Ralbebex.Mobile.Communication.Perform.Services
{
    /// <summary>
    /// An instance carries state from one receipt to the next: TablesUsed, the contact and
    /// order-number maps, _vehicleId and the cached mapping text. FormatReceipt resets the maps but
    /// not _vehicleId, and every instance shares the static _lastServiceLUID. Calls on one instance
    /// have to run one at a time, because one receipt's readers write into the same maps that
    /// another receipt's readers would read.
    /// </summary>
    public class LegacyFormatReceiptService : ILegacyFormatReceiptService
    {
        // Fields from BasicReceiptService.java
        protected delegate bool ContentFilter<T>(T rec);

        /// <summary>
        /// Filled on the first read of FileSystem and reused afterwards. Nothing else assigns it.
        /// </summary>
        private IMLFileSystemService _fileSystem;
        /// <summary>
        /// These four store fields start null, and the matching properties fill them on first read.
        /// Most readers below call MemTableStore.getRecordStore directly instead of going through
        /// these properties.
        /// </summary>
        private RecordStore<ScheduleEntryRecord> _schedEntryStore;
        private RecordStore<OrderRecord> _orderStore;
        private RecordStore<ReceiptPrintRecord> _receiptPrintStore;
        private RecordStore<ServiceReceiptRecord> _serviceReceiptStore;
        /// <summary>
        /// Stays null until FieldNameMapping is first read. After that it holds every mapping line
        /// and is never rebuilt or cleared.
        /// </summary>
        private StringBuilder _fieldNameMapping;

        /// <summary>
        /// Unity fills this when the container creates or builds up the instance. On an instance
        /// made with plain new, it stays null until something sets it, and most methods log through
        /// it.
        /// </summary>
        [Unity.Dependency]
        public ILoggerService Logger { get; set; }

        /// <summary>
        /// Read only by GetUsers, which matches user records against Config.DeviceInfo.DriverId.
        /// </summary>
        [Unity.Dependency]
        public IConfiguration Config { get; set; }

        /// <summary>
        /// Resolved from the container on every access rather than cached, so each call to
        /// SaveRawHTML or SaveSignature goes through Resolver.Resolve again.
        /// </summary>
        protected IFormatReceiptService FormatReceiptService
        {
            get
            {
                return Resolver.Resolve<IFormatReceiptService>();
            }
        }

        protected IMLFileSystemService FileSystem
        {
            get
            {
                // The service is resolved once and kept in _fileSystem for the life of the
                // instance.
                if (_fileSystem == null)
                {
                    _fileSystem = Resolver.Resolve<IMLFileSystemService>();
                }
                return _fileSystem;
            }
        }

        /// <summary>
        /// Each read creates a new empty list, so a caller that adds to it changes nothing shared.
        /// </summary>
        private List<SyncResponseReceiptFormat> Empty
        {
            get
            {
                return new List<SyncResponseReceiptFormat>();
            }
        }

        /// <summary>
        /// Read by the no-argument GetScheduleEntry, which builds the reconcile receipt's schedule
        /// entries.
        /// </summary>
        protected RecordStore<ScheduleEntryRecord> SchedEntryStore
        {
            get
            {
                // The ?? with an assignment fills the field on the first read and returns the
                // cached store afterwards. The other three store properties follow the same
                // pattern.
                return _schedEntryStore ?? (_schedEntryStore = MemTableStore.getRecordStore<ScheduleEntryRecord>());
            }
        }

        protected RecordStore<OrderRecord> OrderStore
        {
            get
            {
                return _orderStore ?? (_orderStore = MemTableStore.getRecordStore<OrderRecord>());
            }
        }

        protected RecordStore<ReceiptPrintRecord> ReceiptPrintStore
        {
            get
            {
                // Used by SaveReceiptToDB to write the finished receipt record.
                return _receiptPrintStore ?? (_receiptPrintStore = MemTableStore.getRecordStore<ReceiptPrintRecord>());
            }
        }

        protected RecordStore<ServiceReceiptRecord> ServiceReceiptStore
        {
            get
            {
                // Read by GetLastServiceLUID. GetServiceReceipts fetches the same record type
                // straight from MemTableStore instead.
                return _serviceReceiptStore ?? (_serviceReceiptStore = MemTableStore.getRecordStore<ServiceReceiptRecord>());
            }
        }

        /// <summary>
        /// The mapping is built once per instance, on first use, and then reused as a string.
        /// InitNameMapping must only run while _fieldNameMapping is freshly empty, or entries would
        /// be duplicated.
        /// </summary>
        protected string FieldNameMapping
        {
            get
            {
                if (_fieldNameMapping == null)
                {
                    _fieldNameMapping = new StringBuilder();
                    InitNameMapping();
                }
                // ToString builds a new string from the builder on every read, so the full mapping
                // text is copied each time a receipt is formatted.
                return _fieldNameMapping.ToString();
            }
        }

        /// <summary>
        /// Used as a set of table names: only the keys matter, and every value is the shared
        /// _mapPlaceholder. PopulateTablesUsed clears and refills it for each receipt before the
        /// data builders test it.
        /// </summary>
        private Dictionary<string, object> TablesUsed { get; set; }

        /// <summary>
        /// Set of positive server contact ids seen on the orders, services or payments read for the
        /// current receipt. GetContacts selects contacts whose contactId is a key here.
        /// </summary>
        private Dictionary<int, object> ContactMap { get; set; }

        /// <summary>
        /// Same as ContactMap, but keyed by local contact LUIDs, so GetContacts still finds
        /// contacts that have no server id yet.
        /// </summary>
        private Dictionary<int, object> ContactLUIDMap { get; set; }

        /// <summary>
        /// Order numbers taken from unreconciled payments by the no-argument GetPayments.
        /// GetPaymentReconcileDataDict reads it to choose which orders to include, and the stop
        /// receipt path does not fill it.
        /// </summary>
        private Dictionary<string, object> OrderNumberMap { get; set; }
        //=====  End fields from BasicReceiptService.java


        public bool StopReceiptDataReady(string stopId)
        {
            // The assignment inside the condition runs before the count test, so isReady always
            // holds the latest check. Trace: if data is ready at the first check, it returns true
            // without sleeping. If data never becomes ready, the condition is checked 26 times,
            // the loop sleeps 25 times, and count ends at 25.
            int count = 0;
            bool isReady;
            // This polls for up to 25 extra seconds, one check per second, and blocks the calling
            // thread while it waits. It returns the readiness seen on the last check, so it can
            // still be false after the 25th retry.
            while (!(isReady = StopInfoManager.GetIs2020ServiceDataGenerated(stopId))
                   && count < 25)
            {
                count++;
                System.Threading.Thread.Sleep(1000);
            }
            return isReady;
        }

        public string FormatReceipt(string stopId, SyncResponseReceiptFormat receiptFormat)
        {
            // Demo-mode table setup runs before the receipt is built. The three-argument overload
            // is then called with an empty workflowData string.
            Init2020TablesForDemoMode();
            return FormatReceipt(stopId, "", receiptFormat);
        }

        /// <summary>
        /// Returns the page text. On the STOP path, this can block for up to 25 seconds inside
        /// StopReceiptDataReady before any data is read.
        /// </summary>
        public string FormatReceipt(string stopId, string workflowData,
                                    SyncResponseReceiptFormat format)
        {
            // Builds the full receipt page in a fixed order: script helpers and the field-name
            // mapping, then the JSON passed to loadData(, then the part that closes it, then the
            // format's own script, then the body. The JSON must sit exactly between RECEIPT_PART1e
            // and RECEIPT_PART2, because those two strings open and close the loadData call.
            ReceiptFormatType type = format.ReceiptFormatType;
            string receiptName = format.Name;
            // The format Name serves both as the script file name for ReadReceiptFormatJS and as
            // the label in the logged table list.
            string formatFileName = format.Name;

            // These maps are filled as a side effect of reading orders, services and payments, and
            // GetContacts reads them later. They are cleared for each receipt so contacts from an
            // earlier stop do not leak into this one.
            ContactMap.Clear();
            ContactLUIDMap.Clear();
            OrderNumberMap.Clear();
            StringBuilder sb = new StringBuilder();

            // The first call on an instance also builds the field-name mapping through
            // FieldNameMapping. Later calls reuse the cached builder.
            GetHtmlReceipt1(sb);

            // This must run before the data dictionaries are built, because those builders only
            // add the tables named in TablesUsed.
            PopulateTablesUsed(formatFileName, format);
            
            // Only STOP and the two payment reconcile types add JSON. Any other type leaves
            // loadData() called with nothing, so receiptData stays undefined when the format
            // script runs.
            if (type == ReceiptFormatType.STOP)
            {
                // ServiceManager is created with new and then built up by the container, so its
                // injected members are set before GetStopRecord runs. The lookup happens before
                // the readiness wait below, so the record reflects the store as it was before any
                // waiting.
                ScheduleEntryRecord scheduleEntryRec =
                    Resolver.Resolve<IUnityContainer>().BuildUp<ServiceManager>(new ServiceManager()).GetStopRecord(stopId);

                // 2020/3/25 STOP RECEIPT WAS USING PAYMENT AND
                // ADJUSTMENT DATA PASSED IN DIRECTLY FROM CALLING ROUTINE
                // SINCE LEGACY BYTE RECEIPT IS NOT IN PLAY AND WORKFLOW DATA IS GONE
                // PULL THE DATA FROM THE DB HERE AND EMBED IT EMBED RESULTS

                if (!(StopReceiptDataReady(stopId)))
                {
                    Logger.Error("FormatReceipt -- No service data available");
                    return NoServiceDataHtml();
                }
                // When no stop record is found, nothing is placed inside loadData(). The page then
                // calls loadData() with no argument.
                if (scheduleEntryRec != null)
                {
                    // JavaScriptDateTimeConverter writes each DateTime as a JavaScript new
                    // Date(milliseconds) expression rather than a JSON string. The result is not
                    // strict JSON, but it works here because the text is pasted straight into
                    // script source as the loadData argument and the page evaluates it.
                    sb.Append(JsonConvert.SerializeObject(GetStopDataDict(scheduleEntryRec, formatFileName), new JavaScriptDateTimeConverter()));
                }
            }
            else if (type == ReceiptFormatType.PAYMENT_RECONCILE ||
                     type == ReceiptFormatType.PAYMENT_RECONCILE_BYTE)
            {
                // The reconcile data does not depend on stopId and is built without the readiness
                // wait used for stop receipts.
                sb.Append(JsonConvert.SerializeObject(GetPaymentReconcileDataDict(), new JavaScriptDateTimeConverter()));
            }

            // Closes the loadData( call opened at the end of the first part, and starts the script
            // block that the format's own code is appended into.
            GetHtmlReceipt2(sb);

            // The format script is stored with a placeholder directory token. Here it is swapped
            // for the real receipt print path. SaveReceiptToDB swaps it back before storing, so
            // the saved HTML never depends on where the device keeps its files.
            string receiptJs = FileSystem.ReadReceiptFormatJS(formatFileName);
            // When the format has no script file, only the shared helpers and data are emitted.
            // The page then has no createReceipt of its own.
            if (receiptJs != null)
            {
                // String.Replace swaps every occurrence of the token, so every reference to the
                // placeholder directory in the script points at the real print path.
                receiptJs = receiptJs.Replace(LegacyFormatReceiptService.PROGRAM_FILES_RECEIPT_DIR, FileSystem.GetReceiptPrintPath());
                sb.Append(receiptJs);
            }

            // Closes the format's script block and appends the body. The body's onload runs
            // load(), and its button sends htmlText back.
            GetHtmlReceipt3(sb);

            string ret = sb.ToString();
            // The raw HTML is keyed by the last service LUID stored in the static field, not by
            // anything passed in here. SaveLastServiceLUID must be called first, or the page is
            // saved under 0 or under the LUID of an earlier stop.
            FormatReceiptService.SaveRawHTML(_lastServiceLUID.ToString(), ret);
            // The returned text is the same string that was just saved as raw HTML.
            return ret;
        }

        /// <summary>
        /// Builds a minimal page with the localized Receipt_DataNotAvailable text as both the TITLE
        /// and the H1 heading. It has no loadData call and no format script.
        /// </summary>
        string NoServiceDataHtml()
        {
            string msg = Resolver.Resolve<ILocalizationService>().GetString("Receipt_DataNotAvailable");

            string button = "<BUTTON id='buttonAction' style='width: 100%; height: 60px' onclick='Native(\"dataCallback\", null);'>Tap to proceed</BUTTON>";
            // This fallback page still calls Native("dataCallback", null) from its button, so the
            // caller's callback runs with no receipt data.
            return "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 3.2 Final//EN\"><HTML><TITLE>" + msg +"</TITLE><BODY>" + button + "<H1>" + msg + "</H1></BODY></HTML>";                                
        }

        // Save off at a high level (for format stop) for when we save the receipt to the db, which can be a more manual process and
        // can be called from somewhere we have less info on
        static int _lastServiceLUID = 0;
        /// <summary>
        /// Because _lastServiceLUID is static, the value set here is seen by every instance of the
        /// service, not only this one.
        /// </summary>
        public void SaveLastServiceLUID(int serviceLuid)
        {
            _lastServiceLUID = serviceLuid;

            // The LUID is also stored on the selected stop. When no route or stop is selected,
            // only the static value is updated and an error is logged.
            Stop stop = Resolver.Resolve<IRoute>()?.SelectedStop;
            if (stop != null)
            {
                // The stop keeps its own copy of the LUID, separate from the static field that
                // FormatReceipt and SaveReceiptToDB read.
                stop.T2020LastServiceLUID = serviceLuid;
            }
            else
            {
                Logger.Error($"Unable to determine stop for serviceLuid {serviceLuid}");
            }
        }

        void Init2020TablesForDemoMode()
        {
            // Delegates to the shared T2020DatabaseService instance returned by GetService. It is
            // called at the start of both the two-argument FormatReceipt and SaveReceiptToDB.
            T2020DatabaseService.GetService().Init2020TablesForDemoMode();
        }


        /// <summary>
        /// printed defaults to false, so a receipt saved without an explicit flag is stored as not
        /// printed.
        /// </summary>
        public void SaveReceiptToDB(string receiptHTML, int serviceLuid, SyncResponseReceiptFormat format, bool printed = false)
        {
            Init2020TablesForDemoMode();

            // receiptName is used only in the parse-failure log message. The record stores
            // format.Name directly.
            string receiptName     = format.Name;
            string strReceiptId    = format.ReceiptFormatId;
            byte printedByte       = ByteUtil.ToByte(printed);
            // Paper width is fixed at 4, matching the page width reported in GetPrinterConfigs.
            int paperWidth         = 4;
            // DateTime.Now is the device's local time, not UTC.
            DateTime createdTime   = DateTime.Now;

            // The ID is supposed to be int, but sometimes we can get strings like "titan_receipt_payment"
            int receiptId = 0;
            // Trace: "42" parses to 42 and is stored as is. A non-numeric id fails TryParse, is
            // logged, and the record is stored with receiptFormatId 0.
            if (!Int32.TryParse(strReceiptId, out receiptId))
            {
                Logger.Error("Failed to convert receipt format id ({0}) to int for receipt name {1}", strReceiptId, receiptName);
                receiptId = 0;
            }

            // Take the passed in serviceLuid, if it is 0, take it from the saved lastServiceId
            if (serviceLuid == 0)
            {
                // This warning is logged whenever serviceLuid is 0, even when the static value
                // then supplies a usable LUID.
                Logger.Warning("serviceLuid not set when saving the receipt to the database. Using the last saved serviceLuid ({0})", _lastServiceLUID);
                // Fallback order: the passed value when non-zero, then the static last LUID, then
                // the largest serviceId_LUID among stored service receipts. If all three are zero,
                // the record is saved with serviceLUID 0.
                if (_lastServiceLUID != 0)
                {
                    serviceLuid = _lastServiceLUID;
                }
                else 
                {
                    // As a last result, use what is stored in the DB.
                    serviceLuid = GetLastServiceLUID();
                }
            }
            else if (serviceLuid != _lastServiceLUID)
            {
                // A mismatch is only logged. The passed value is used, and the static field is
                // left unchanged.
                Logger.Warning("The provided serviceLuid of {0} is different from the last saved serviceLuid of {1}. Using the provided serviceLuid", serviceLuid, _lastServiceLUID);
            }
            
            // Replace the last part of the file with our token to the print directory
            string formattedHTML = receiptHTML.Replace(FileSystem.GetReceiptPrintPath(), LegacyFormatReceiptService.PROGRAM_FILES_RECEIPT_DIR);
                                           
            // Save it off
            ReceiptPrintRecord receiptRec = new ReceiptPrintRecord();
            // serviceLuid here is the value left after the fallbacks above.
            receiptRec.serviceLUID = serviceLuid;
            receiptRec.createdDateTime = createdTime;
            receiptRec.receiptFormatId = receiptId;
            // The enum is stored as its numeric value.
            receiptRec.receiptFormatTypeId = (int)format.ReceiptFormatType;
            receiptRec.receiptFormatName = format.Name;
            receiptRec.printedFl = printedByte;
            receiptRec.paperWidth = paperWidth;
            // The text is stored with the token in place of the device path. Code that shows it
            // again has to swap the token back, as FormatReceipt does for the format script.
            receiptRec.text = formattedHTML;

            // Logs only the length of the stored HTML, not its content.
            Ralbebex.Mobile.Communication.Perform.Helpers.LoggerUtil.ConsoleLog("   receiptRec.text.Length: " + receiptRec.text.Length);

            // The record is written through the cached ReceiptPrintStore property.
            ReceiptPrintStore.UpsertRecord(receiptRec);
        }

        /// <summary>
        /// Returns the largest serviceId_LUID found among service receipt records, or 0 when there
        /// are none.
        /// </summary>
        private int GetLastServiceLUID()
        {
            // The store is copied into a list so that LINQ ordering can run over it.
            List<ServiceReceiptRecord> receiptRecs = new List<ServiceReceiptRecord>();
            foreach (ServiceReceiptRecord rec in ServiceReceiptStore)
            {
                receiptRecs.Add(rec);
            }
            // Trace: LUIDs 3, 9 and 5 sort to 3, 5, 9, and the last one, 9, is returned. An empty
            // store gives null from LastOrDefault, and ?? turns that into 0.
            return receiptRecs.OrderBy(rec => rec.serviceId_LUID).LastOrDefault()?.serviceId_LUID ?? 0;
        }

        // Fields from BasicReceiptService.java
        private object _mapPlaceholder = new object();
        /// <summary>
        /// Starts at -1 and is changed only by GetSchedule's filter. It is not reset between
        /// receipts, so when a later receipt finds no schedule, the vehicle from an earlier
        /// receipt's schedule is used.
        /// </summary>
        private int _vehicleId = -1;

        /// <summary>
        /// The maps are created once here. FormatReceipt clears ContactMap, ContactLUIDMap and
        /// OrderNumberMap for each receipt, and PopulateTablesUsed clears TablesUsed.
        /// </summary>
        public LegacyFormatReceiptService()
        {
            TablesUsed = new Dictionary<string, object>();
            ContactMap = new Dictionary<int, object>();
            ContactLUIDMap = new Dictionary<int, object>();
            OrderNumberMap = new Dictionary<string, object>();
        }

        /// <summary>
        /// Builds the JSON object for a stop receipt. Printer configs, schedules and vehicles are
        /// always included, and every other table only when the format uses it. Schedules must be
        /// read before vehicles because GetSchedule sets _vehicleId, which the vehicle filter then
        /// uses. Contacts must come after orders and services, because those calls fill the contact
        /// maps that GetContacts reads.
        /// </summary>
        protected Dictionary<string, object> GetStopDataDict(ScheduleEntryRecord scheduleEntryRec, string formatFileName)
        {
            // dict.Add throws ArgumentException on a repeated key. Each key below is added by
            // exactly one branch, so no key is added twice in one call.
            Dictionary<string, object> dict = new Dictionary<string, object>();

            // printerConfigs, schedules and vehicles are added whatever TablesUsed contains.
            dict.Add(TABLE_PRINTER_CONFIGS, GetPrinterConfigs());

            // Each optional table is read only when its name is in TablesUsed, either listed
            // directly or implied by PopulateTablesUsed. A table that is not used leaves its key
            // out of the JSON rather than sending an empty array.
            if (TablesUsed.ContainsKey(TABLE_CENTERS))
            {
                dict.Add(TABLE_CENTERS, GetCenters());
            }

            if (TablesUsed.ContainsKey(TABLE_CENTER_REASONS))
            {
                dict.Add(TABLE_CENTER_REASONS, GetCenterReasons());
            }

            if (TablesUsed.ContainsKey(TABLE_PAYMENT_TYPES))
            {
                dict.Add(TABLE_PAYMENT_TYPES, GetPaymentTypes());
            }

            if (TablesUsed.ContainsKey(TABLE_PURPOSES))
            {
                dict.Add(TABLE_PURPOSES, GetPurposes());
            }

            if (TablesUsed.ContainsKey(TABLE_PURPOSE_CATEGORIES))
            {
                dict.Add(TABLE_PURPOSE_CATEGORIES, GetPurposeCategories());
            }

            if (TablesUsed.ContainsKey(TABLE_ROUTES))
            {
                dict.Add(TABLE_ROUTES, GetRoutes());
            }

            // The schedule read here sets _vehicleId, which GetVehicles filters on at the end of
            // this method.
            dict.Add(TABLE_SCHEDULES, GetSchedule());

            if (TablesUsed.ContainsKey(TABLE_WORKFLOWS))
            {
                dict.Add(TABLE_WORKFLOWS, GetWorkflows());
            }

            if (TablesUsed.ContainsKey(TABLE_USERS))
            {
                dict.Add(TABLE_USERS, GetUsers());
            }

            if (TablesUsed.ContainsKey(TABLE_ORDERS))
            {
                List<string> ordersForStop;
                // Besides returning the order dictionaries, this fills ordersForStop and adds the
                // orders' contact ids and LUIDs to the contact maps.
                dict.Add(TABLE_ORDERS, GetOrders(scheduleEntryRec, out ordersForStop));

                // Order items are restricted to the order numbers collected just above. When the
                // stop has no orders, the key is left out entirely rather than sent as an empty
                // list.
                if (ordersForStop.Count() > 0 && TablesUsed.ContainsKey(TABLE_ORDER_ITEMS))
                {
                    List<int> palletsForStop;
                    Dictionary<int, int> orderItemIdMap;
                    // Order items are matched on the order numbers collected above, so they follow
                    // the same id-or-LUID choice that was made for orders.
                    dict.Add(TABLE_ORDER_ITEMS, GetOrderItems(ordersForStop, out palletsForStop, out orderItemIdMap));
                }
            }

            if (TablesUsed.ContainsKey(TABLE_SCAN_HISTORIES))
            {
                // Scan histories are not restricted by the service or order lists. They are
                // matched straight against the stop's scheduleEntryId.
                dict.Add(TABLE_SCAN_HISTORIES, GetScanHistories(scheduleEntryRec));
            }

            if (TablesUsed.ContainsKey(TABLE_SCHEDULE_ENTRIES))
            {
                // Only the stop's own schedule entry goes in, as a one-element list.
                dict.Add(TABLE_SCHEDULE_ENTRIES, GetScheduleEntry(scheduleEntryRec));
            }

            if (TablesUsed.ContainsKey(TABLE_SERVICES))
            {
                List<int> servicesForStop;
                // GetServices also saves each included service's signature and adds its contacts
                // to the maps, so requesting services has effects beyond the JSON.
                dict.Add(TABLE_SERVICES, GetServices(scheduleEntryRec, out servicesForStop));

                // Every table keyed by service LUID is skipped when the stop has no valid
                // services. Those keys are then missing from the JSON instead of holding empty
                // arrays.
                if (servicesForStop.Count() > 0)
                {
                    if (TablesUsed.ContainsKey(TABLE_SERVICE_RECEIPTS))
                    {
                        List<int> serviceReceiptsForStop;
                        // serviceReceiptsForStop holds the LUIDs of the non-void receipts found.
                        // Adjustments are filtered on those receipt LUIDs rather than on service
                        // LUIDs.
                        dict.Add(TABLE_SERVICE_RECEIPTS, GetServiceReceipts(servicesForStop, out serviceReceiptsForStop));

                        // Adjustments are nested under service receipts. When the stop has no
                        // non-void service receipts, the adjustments key is left out even if it
                        // was requested.
                        if (serviceReceiptsForStop.Count() > 0 && TablesUsed.ContainsKey(TABLE_ADJUSTMENTS))
                        {
                            dict.Add(TABLE_ADJUSTMENTS, GetAdjustments(serviceReceiptsForStop));
                        }
                    }
                    if (TablesUsed.ContainsKey(TABLE_ORDER_SERVICE_RECEIPTS))
                    {
                        // Order and item service receipts are both matched on service_LUID against
                        // the same list of non-void service LUIDs.
                        dict.Add(TABLE_ORDER_SERVICE_RECEIPTS, GetOrderServiceReceipts(servicesForStop));
                    }
                    if (TablesUsed.ContainsKey(TABLE_ITEM_SERVICE_RECEIPTS))
                    {
                        dict.Add(TABLE_ITEM_SERVICE_RECEIPTS, GetItemServiceReceipts(servicesForStop));
                    }
                    if (TablesUsed.ContainsKey(TABLE_PAYMENTS))
                    {
                        // Payments for a stop are filtered by service LUID and void flag only. The
                        // reconciled flag that the reconcile receipt uses plays no part here.
                        dict.Add(TABLE_PAYMENTS, GetPayments(servicesForStop));
                    }
                    // A format that asks for "paymentOrderAdjDetails" gets both the order and item
                    // detail tables.
                    if (TablesUsed.ContainsKey(TABLE_PAYMENT_ORDER_DETAIL) || TablesUsed.ContainsKey("paymentOrderAdjDetails"))
                    {
                        dict.Add(TABLE_PAYMENT_ORDER_DETAIL, GetPaymentOrderAdj(servicesForStop));
                    }
                    if (TablesUsed.ContainsKey(TABLE_PAYMENT_ITEM_DETAIL) || TablesUsed.ContainsKey("paymentOrderAdjDetails"))
                    {
                        dict.Add(TABLE_PAYMENT_ITEM_DETAIL, GetPaymentItemAdj(servicesForStop));
                    }
                    if (TablesUsed.ContainsKey(TABLE_PAYMENT_ADJUSTMENTS))
                    {
                        // This key is added whenever the stop has services, and it holds every
                        // payment adjustment record on the device.
                        dict.Add(TABLE_PAYMENT_ADJUSTMENTS, GetPaymentAdjustments(servicesForStop));
                    }
                    
                }
                // This check sits inside the services branch, so contacts are only sent when
                // services were requested. PopulateTablesUsed always adds services whenever
                // contactInformations is listed.
                if (TablesUsed.ContainsKey(TABLE_CONTACT_INFOS))
                {
                    // We go all contacts, if the map is empty we just get nothing
                    if (ContactMap.Count() > 0 || ContactLUIDMap.Count() > 0)
                    {
                        // At this point the contact maps hold ids from the stop's orders and
                        // services, because both readers ran above.
                        dict.Add(TABLE_CONTACT_INFOS, GetContacts());
                    }
                }
            }


            // Vehicles come last so that GetSchedule has already set _vehicleId.
            dict.Add(TABLE_VEHICLES, GetVehicles());

            return dict;
        }

        /// <summary>
        /// Builds the JSON object for payment reconciliation. Payments must be read before orders
        /// and contacts, because GetPayments collects the order numbers and contact IDs that those
        /// two steps filter on. Schedules still come before vehicles so that _vehicleId is set.
        /// </summary>
        protected Dictionary<string, object> GetPaymentReconcileDataDict()
        {

            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add(TABLE_PRINTER_CONFIGS, GetPrinterConfigs());

            // The reconcile receipt honours fewer optional tables than the stop receipt. Purposes,
            // purpose categories, workflows, scan histories and the service-linked tables are
            // never added here, even when listed.
            if (TablesUsed.ContainsKey(TABLE_CENTERS))
            {
                dict.Add(TABLE_CENTERS, GetCenters());
            }
            if (TablesUsed.ContainsKey(TABLE_CENTER_REASONS))
            {
                dict.Add(TABLE_CENTER_REASONS, GetCenterReasons());
            }
            if (TablesUsed.ContainsKey(TABLE_PAYMENT_TYPES))
            {
                dict.Add(TABLE_PAYMENT_TYPES, GetPaymentTypes());
            }
            if (TablesUsed.ContainsKey(TABLE_ROUTES))
            {
                dict.Add(TABLE_ROUTES, GetRoutes());
            }
            // Sets _vehicleId for GetVehicles below, as in the stop receipt.
            dict.Add(TABLE_SCHEDULES, GetSchedule());

            if (TablesUsed.ContainsKey(TABLE_SCHEDULE_ENTRIES))
            {
                // The no-argument overload scans every schedule entry and filters by type id,
                // instead of taking a single stop's entry.
                dict.Add(TABLE_SCHEDULE_ENTRIES, GetScheduleEntry());
            }
            if (TablesUsed.ContainsKey(TABLE_USERS))
            {
                dict.Add(TABLE_USERS, GetUsers());
            }
            if (TablesUsed.ContainsKey(TABLE_PAYMENTS))
            {
                // The no-argument overload takes unreconciled payments from the whole device and
                // records their order numbers and contacts as it goes.
                dict.Add(TABLE_PAYMENTS, GetPayments());
            }
            if (TablesUsed.ContainsKey(TABLE_ORDERS))
            {
                // When payments were not requested, or none referenced an order, the orders key is
                // left out.
                if (OrderNumberMap.Count() > 0)
                {
                    // GetOrders with the map also adds each matched order's contacts, so contacts
                    // reached through orders are included in the lookup below.
                    dict.Add(TABLE_ORDERS, GetOrders(OrderNumberMap));
                }
            }
            if (TablesUsed.ContainsKey(TABLE_CONTACT_INFOS))
            {
                // We go all contacts, if the map is empty we just get nothing
                if (ContactMap.Count() > 0 || ContactLUIDMap.Count() > 0)
                {
                    // Here the contact maps hold ids from unreconciled payments and from the
                    // orders those payments list.
                    dict.Add(TABLE_CONTACT_INFOS, GetContacts());
                }
            }
            dict.Add(TABLE_VEHICLES, GetVehicles());
            return dict;
        }

        private void PopulateTablesUsed(string formatFileName, SyncResponseReceiptFormat formatRec)
        {
            // Clearing first keeps tables from a previous format out of this receipt's set.
            TablesUsed.Clear();       
            // The raw TablesUsed string is logged before it is parsed.
            Logger.Information("Tables used for " + formatFileName + ": " + formatRec.TablesUsed);
           
            // TablesUsed comes from the format as a comma-separated list, and each name is
            // trimmed. "orders, services" therefore gives the keys "orders" and "services". An
            // empty entry such as the one left by a trailing comma is added as the key "" and
            // matches no table.
            foreach (string s in formatRec.TablesUsed.Split(','))
            {
                // Assigning through the indexer collapses repeated names, so "orders,orders"
                // leaves one key. A null TablesUsed would make Split throw, so the format needs a
                // string here, even an empty one.
                TablesUsed[s.Trim()] = _mapPlaceholder;
            }
            // These dependency rules run in a fixed order so that each implied table can trigger
            // the next. For example, adjustments adds serviceReceipts, serviceReceipts adds
            // services, and services adds orders. If they were reordered, a format that lists only
            // "adjustments" would get no services or orders, and GetStopDataDict would then never
            // reach the adjustments block.
            if (TablesUsed.Keys.Contains(TABLE_ADJUSTMENTS))
            {
                TablesUsed[TABLE_SERVICE_RECEIPTS] = _mapPlaceholder;
            }
            // Order items are needed before payment adjustments or pallet tables can be resolved.
            // Pallet tables have no reader in this class, so the only effect they have is to pull
            // in order items and, through them, orders.
            if (TablesUsed.Keys.Contains(TABLE_PAYMENT_ADJUSTMENTS) || TablesUsed.Keys.Contains(TABLE_PALLETS) || TablesUsed.Keys.Contains(TABLE_PALLET_ORDER_ITEMS))
            {
                TablesUsed[TABLE_ORDER_ITEMS] = _mapPlaceholder;
            }
            if (TablesUsed.Keys.Contains(TABLE_SERVICE_RECEIPTS) ||
                TablesUsed.Keys.Contains(TABLE_ORDER_SERVICE_RECEIPTS) ||
                TablesUsed.Keys.Contains(TABLE_ITEM_SERVICE_RECEIPTS) ||
                TablesUsed.Keys.Contains(TABLE_PAYMENTS) ||
                TablesUsed.Keys.Contains(TABLE_PAYMENT_ORDER_DETAIL) ||
                TablesUsed.Keys.Contains(TABLE_PAYMENT_ITEM_DETAIL) ||
                TablesUsed.Keys.Contains(TABLE_CONTACT_INFOS)
                )
            {
                // Trace: a format listing only "payments" gets services here and then orders in
                // the next rule. GetStopDataDict then reaches its services branch, which is where
                // payments are read.
                TablesUsed[TABLE_SERVICES] = _mapPlaceholder;
            }
            // Orders always come along with order items or services. In GetStopDataDict,
            // orderItems is only read inside the orders branch, and the contact lookups are filled
            // from the orders it collects.
            if (TablesUsed.Keys.Contains(TABLE_ORDER_ITEMS) || TablesUsed.Keys.Contains(TABLE_SERVICES))
            {
                // Because this rule runs last, orders are added for any format that ends up with
                // services or order items, whether listed directly or implied by the rules above.
                TablesUsed[TABLE_ORDERS] = _mapPlaceholder;
            }
        }

        private List<Dictionary<string, object>> GetPrinterConfigs()
        {
            // Returns a one-element list holding one settings object. The keys are the constants'
            // code strings, so pageWidth adds the key "152" and copies adds the key "61". The
            // format script reaches them through the propName mapping.
            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
            Dictionary<string, object> dict = new Dictionary<string, object>();

            // This is a long so it serialises the same way as on the other platform. The COM port
            // is fixed at 15 and copies at 1.
            long pageWidthLong = 4;  // as a long as in Android
            dict.Add(pageWidth, pageWidthLong);
            dict.Add(copies, 1);

            dict.Add(COMMPort, 15);
            list.Add(dict);

            return list;
        }

        private List<Dictionary<string, object>> GetCenters()
        {
            // Takes only the first center record, because the filter accepts everything.
            return GetOneListEntry<CenterRecord>(delegate (CenterRecord rec) { return true; });
        }

        private List<Dictionary<string, object>> GetCenterReasons()
        {
            // A null filter makes GetContentList return every center reason record. The payment
            // type, purpose, purpose category and workflow readers below do the same.
            return GetContentList<CenterReasonRecord>(null);
        }

        private List<Dictionary<string, object>> GetPaymentTypes()
        {
            return GetContentList<PaymentTypeRecord>(null);
        }

        private List<Dictionary<string, object>> GetPurposes()
        {
            return GetContentList<PurposeRecord>(null);
        }

        private List<Dictionary<string, object>> GetPurposeCategories()
        {
            return GetContentList<PurposeCategoryRecord>(null);
        }

        private List<Dictionary<string, object>> GetRoutes()
        {
            // The route list holds only the current route's Name, so Contains acts as an equality
            // test against routeNumber.
            List<string> selectedRoutes = new List<string>();
            // Only the route whose number matches the current route's name is returned.
            selectedRoutes.Add(Resolver.Resolve<IRoute>().Name);
            return GetContentList<RouteRecord>(delegate (RouteRecord rec) { return selectedRoutes.Contains(rec.routeNumber); });
        }

        private List<Dictionary<string, object>> GetSchedule()
        {
            // The filter also records the first schedule's vehicleId as a side effect. GetVehicles
            // relies on it, and it keeps whatever value it had before (initially -1) when there
            // are no schedules.
            return GetOneListEntry<ScheduleRecord>(delegate (ScheduleRecord rec) 
            { 
                // Because GetOneListEntry stops at the first match, only the first schedule record
                // in store order sets _vehicleId.
                _vehicleId = rec.vehicleId; 
                return true; 
            }); 
        }

        private List<Dictionary<string, object>> GetWorkflows()
        {
            return GetContentList<WorkflowRecord>(null);
        }

        private List<Dictionary<string, object>> GetUsers()
        {
            // Returns the first user whose userName equals the device's DriverId. The match is
            // case-sensitive.
            return GetOneListEntry<UserRecord>(delegate (UserRecord rec) { return Config.DeviceInfo.DriverId.Equals(rec.userName); });
        }

        private List<Dictionary<string, object>> GetOrders(ScheduleEntryRecord scheduleEntryRec, out List<string> ordersForStop)
        {
            List<Dictionary<string, object>> ret = new List<Dictionary<string, object>>();
            // The store is fetched directly from MemTableStore rather than through the cached
            // OrderStore property.
            RecordStore<OrderRecord> store = MemTableStore.getRecordStore<OrderRecord>();
            // ordersForStop is set before the scan, so GetStopDataDict can read its Count even
            // when no order matches.
            ordersForStop = new List<string>();

            // A schedule entry id of 0 means the entry has not been synced yet, so orders are
            // matched on the local LUID instead of the server id.
            bool useLuid = scheduleEntryRec.scheduleEntryId == 0;
            // The local function captures useLuid and the stop record, so the id-or-LUID choice is
            // made once for the whole scan. Trace: an entry with scheduleEntryId 0 and luid 17
            // matches orders whose scheduleEntry_LUID is 17.
            bool isOnStop(OrderRecord orderRec)
            {
                if (!useLuid)
                {
                    return orderRec.scheduleEntryId == scheduleEntryRec.scheduleEntryId;                    
                }
                else
                {
                    return orderRec.scheduleEntry_LUID == scheduleEntryRec.luid;
                }
            }
       
            foreach (OrderRecord rec in store)
            {
                if (isOnStop(rec))
                {
                    // ordersForStop keeps order numbers in store order, and it can hold the same
                    // number twice if two order records share it.
                    ordersForStop.Add(rec.orderNumber);
                    Dictionary<string, object> dict = rec.GetJsonDictionaryForReceipt();
                    int contId = rec.contactId;
                    // Zero or negative ids mean no contact. Only positive server ids and local
                    // LUIDs are recorded for the later contact lookup.
                    if (contId > 0)
                    {
                        // The indexer is used instead of Add, so a contact referenced by several
                        // orders is recorded once without throwing.
                        ContactMap[contId] = _mapPlaceholder;
                    }
                    int contLuid = rec.contactId_LUID;
                    if (contLuid > 0)
                    {
                        ContactLUIDMap[contLuid] = _mapPlaceholder;
                    }
                    ret.Add(dict);
                }
            }
            return ret;
        }

        /// <summary>
        /// Selects orders whose orderNumber is an exact key in the map. Trace: payment order
        /// numbers "A1, B2" split into "A1" and " B2", so only an order numbered exactly "A1"
        /// matches, unless another order is stored with the leading space.
        /// </summary>
        private List<Dictionary<string, object>> GetOrders(Dictionary<string, object> orderNumberMap)
        {
            List<Dictionary<string, object>> ret = new List<Dictionary<string, object>>();

            RecordStore<OrderRecord> store = MemTableStore.getRecordStore<OrderRecord>();
            foreach (OrderRecord rec in store)
            {
                if (orderNumberMap.ContainsKey(rec.orderNumber))
                {
                    Dictionary<string, object> dict = rec.GetJsonDictionaryForReceipt();
                    int contId = rec.contactId;
                    if (contId > 0)
                    {
                        ContactMap[contId] = _mapPlaceholder;
                    }
                    int contLuid = rec.contactId_LUID;
                    if (contLuid > 0)
                    {
                        ContactLUIDMap[contLuid] = _mapPlaceholder;
                    }
                    ret.Add(dict);
                }
            }

            return ret;
        }

        private List<Dictionary<string, object>> GetOrderItems(List<string> ordersForStop, out List<int> palletsForStop, out Dictionary<int, int> orderItemIdMap)
        {
            List<Dictionary<string, object>> ret = new List<Dictionary<string, object>>();
            var store = MemTableStore.getRecordStore<OrderItemRecord>();

            orderItemIdMap = new Dictionary<int, int>();
            palletsForStop = null;

            foreach (OrderItemRecord rec in store)
            {
                // ordersForStop is a list, so each item does a linear Contains check, and the work
                // grows with items times orders.
                if (ordersForStop.Contains(rec.orderNumber))
                {
                    int itemId = rec.orderItemId;
                    // Only the first record seen for each orderItemId is kept, so duplicates are
                    // dropped. palletsForStop always comes back null.
                    if (!(orderItemIdMap.ContainsKey(itemId)))
                    {
                        Dictionary<string, object> dict = rec.GetJsonDictionaryForReceipt();
                        var luid = rec.luid;
                        // The map pairs each server orderItemId with its record's LUID. All
                        // records that share one orderItemId, including a shared 0, collapse to
                        // the first one read.
                        orderItemIdMap.Add(itemId, luid);
                        ret.Add(dict);
                    }
                }
            }
            return ret;
        }

        private List<Dictionary<string, object>> GetScanHistories(ScheduleEntryRecord scheduleEntryRec)
        {
            // Scan histories match on the server scheduleEntryId only. A stop still at id 0
            // matches every scan history whose id is also 0.
            return GetContentList<ScanHistoryRecord>(delegate(ScanHistoryRecord rec) { return rec.scheduleEntryId == scheduleEntryRec.scheduleEntryId; });
        }

        private List<Dictionary<string, object>> GetScheduleEntry(ScheduleEntryRecord scheduleEntryRec)
        {
            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();

            // A null record yields an empty list rather than an exception.
            if (scheduleEntryRec != null)
	        {
                Dictionary<string, object> dict = scheduleEntryRec.GetJsonDictionaryForReceipt();
                list.Add(dict);
	        }

            return list;
        }

        private List<Dictionary<string, object>> GetScheduleEntry()
        {
            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();

            RecordStore<ScheduleEntryRecord> store = SchedEntryStore;
            // SchedEntryStore is the cached store. Every entry on the device is examined, not only
            // the current stop's.
            foreach (ScheduleEntryRecord rec in store)
            {
                // Only schedule entries with this type id are included on the reconciliation
                // receipt.
                if (rec.scheduleEntryTypeId == 0x13)
                {      
                    list.Add(rec.GetJsonDictionaryForReceipt());   
                }
            }

            return list;
        }

        private List<Dictionary<string, object>> GetServices(ScheduleEntryRecord scheduleEntryRec, out List<int> servicesForStop)
        {
            List<Dictionary<string, object>> ret = new List<Dictionary<string, object>>();
            RecordStore<ServiceRecord> store = MemTableStore.getRecordStore<ServiceRecord>();
            // servicesForStop is created empty before the scan, so the caller can test its Count
            // even when the stop has no services.
            servicesForStop = new List<int>();
            foreach (ServiceRecord rec in store)
            {
                // Voided services, meaning those with a non-zero voidReasonId, are left out.
                // Matching uses the server scheduleEntryId, not the LUID fallback used for orders.
                if (rec.scheduleEntryId == scheduleEntryRec.scheduleEntryId && rec.voidReasonId == 0)
                {
                    Dictionary<string, object> dict = rec.GetJsonDictionaryForReceipt();
                    // The service's local LUID, not its server id, is collected. Every
                    // service-linked table below matches on this LUID.
                    servicesForStop.Add(rec.luid);
                    int contId = rec.contactId;
                    if (contId > 0)
                    {
                        ContactMap[contId] = _mapPlaceholder;
                    }
                    int contLuid = rec.contactId_LUID;
                    if (contLuid > 0)
                    {
                        ContactLUIDMap[contLuid] = _mapPlaceholder;
                    }
                    ret.Add(dict);
                    // Each included service's signature is saved as a side effect of building the
                    // data, keyed by the service LUID.
                    SaveSignature(rec);
                }
            }
            return ret;
        }

        private List<Dictionary<string, object>> GetServiceReceipts(List<int> servicesForStop, out List<int> serviceReceiptsForStop)
        {
            List<Dictionary<string, object>> ret = new List<Dictionary<string, object>>();
            RecordStore<ServiceReceiptRecord> store = MemTableStore.getRecordStore<ServiceReceiptRecord>();
            serviceReceiptsForStop = new List<int>();
            foreach (ServiceReceiptRecord rec in store)
            {
                // Service receipts are tied to services by the service LUID, and voided ones are
                // skipped. The LUIDs collected here are what adjustments are filtered on.
                if (servicesForStop.Contains(rec.serviceId_LUID) && rec.voidFl == 0)
                {
                    // The receipt's own LUID is collected here for the adjustments filter.
                    serviceReceiptsForStop.Add(rec.luid);
                    Dictionary<string, object> dict = rec.GetJsonDictionaryForReceipt();
                    ret.Add(dict);
                }
            }
            return ret;
        }

        private List<Dictionary<string, object>> GetAdjustments(List<int> serviceReceiptsForStop)
        {
            // Adjustments link to service receipts through serviceReceiptId_LUID.
            return GetContentList<AdjustmentRecord>(delegate(AdjustmentRecord rec) { return serviceReceiptsForStop.Contains(rec.serviceReceiptId_LUID); });
        }

        private List<Dictionary<string, object>> GetOrderServiceReceipts(List<int> servicesForStop)
        {
            // Matched on service_LUID against the stop's non-void service LUIDs. Item service
            // receipts below use the same rule.
            return GetContentList<OrderServiceReceiptRecord>(delegate(OrderServiceReceiptRecord rec) { return servicesForStop.Contains(rec.service_LUID); });
        }

        private List<Dictionary<string, object>> GetItemServiceReceipts(List<int> servicesForStop)
        {
            return GetContentList<ItemServiceReceiptRecord>(delegate(ItemServiceReceiptRecord rec) { return servicesForStop.Contains(rec.service_LUID); });
        }

        private List<Dictionary<string, object>> GetPayments(List<int> servicesForStop)
        {
            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();

            RecordStore<PaymentRecord> store = MemTableStore.getRecordStore<PaymentRecord>();
            foreach (PaymentRecord rec in store)
            {
                // Voided payments, meaning those with a non-zero voidFl, are skipped.
                if (servicesForStop.Contains(rec.serviceId_LUID) && rec.voidFl == 0)
                {
                    Dictionary<string, object> dict = rec.GetJsonDictionaryForReceipt();
                    list.Add(dict);
                }
            }
            return list;
        }

        private List<Dictionary<string, object>> GetPayments()
        {
            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();

            RecordStore<PaymentRecord> store = MemTableStore.getRecordStore<PaymentRecord>();
            foreach (PaymentRecord rec in store)
            {
                // Every unreconciled payment on the device is included, not only those for one
                // stop. Its contacts and its comma-separated order numbers are recorded for the
                // later steps, with no trimming.
                if (rec.reconciledFl == 0)
                {
                    list.Add(rec.GetJsonDictionaryForReceipt());
                    int contId = rec.contactId;
                    if (contId > 0)
                    {
                        ContactMap[contId] = _mapPlaceholder;
                    }
                    int contLuid = rec.contactId_LUID;
                    if (contLuid > 0)
                    {
                        ContactLUIDMap[contLuid] = _mapPlaceholder;
                    }
                    if (!string.IsNullOrEmpty(rec.orderNumbers))
                    {
                        // Split keeps empty pieces, so "A1,,B2" also records an empty key, which
                        // matches only an order with an empty number.
                        foreach (string orderNumber in rec.orderNumbers.Split(','))
                        {
                            OrderNumberMap[orderNumber] = _mapPlaceholder;
                        }
                    }
                }
            }
            return list;
        }

        private List<Dictionary<string, object>> GetPaymentOrderAdj(List<int> servicesForStop)
        {
            // Payment order and payment item adjustment details both link to services by
            // serviceId_LUID.
            return GetContentList<PaymentOrderAdjDetailRecord>(delegate(PaymentOrderAdjDetailRecord rec) { return servicesForStop.Contains(rec.serviceId_LUID); });
        }

        private List<Dictionary<string, object>> GetPaymentItemAdj(List<int> servicesForStop)
        {
            return GetContentList<PaymentItemAdjDetailRecord>(delegate(PaymentItemAdjDetailRecord rec) { return servicesForStop.Contains(rec.serviceId_LUID); });
        }

        private List<Dictionary<string, object>> GetPaymentAdjustments(List<int> servicesForStop)
        {
            // The service list is ignored, and all payment adjustment records are returned.
            return GetContentList<PaymentAdjustmentRecord>(null);
        }

        private List<Dictionary<string, object>> GetVehicles()
        {
            // This uses the vehicleId captured by GetSchedule. When it is still -1, no vehicle is
            // likely to match and the list stays empty.
            return GetOneListEntry<VehicleRecord>(delegate(VehicleRecord rec) { return rec.vehicleId == _vehicleId; });
        }

        private List<Dictionary<string, object>> GetContacts()
        {
            List<Dictionary<string, object>> ret = new List<Dictionary<string, object>>();
            RecordStore<ContactRecord> store = MemTableStore.getRecordStore<ContactRecord>();
            // addressMap is local, so the address cache starts empty on each call.
            Dictionary<int, object> addressMap = new Dictionary<int, object>();
            // The records are copied into a list so they can be sorted before filtering.
            List<ContactRecord> sorted = new List<ContactRecord>();
            foreach (ContactRecord rec in store)
            {
                sorted.Add(rec);
            }
            // Contacts are ordered by ascending syncStatus, so records with a lower status come
            // first in the output.
            sorted.Sort(delegate(ContactRecord left, ContactRecord right)
            {
                // The comparison returns left minus right, so a negative result puts left first.
                // Trace: statuses 2 and 0 give 2, which places the 0 record first. List.Sort is
                // not stable, so contacts with equal syncStatus may come out in any relative
                // order.
                return left.syncStatus - right.syncStatus;
            });

            foreach (ContactRecord rec in sorted)
            {
                int contId = rec.contactId;
                // The match checks the contact record's own luid against ContactLUIDMap, which
                // holds the contactId_LUID values of orders, services and payments.
                int contLuid = rec.luid;
                // A contact is included when either its server id or its local LUID was referenced
                // by an order, service or payment.
                if (ContactMap.ContainsKey(contId) || ContactLUIDMap.ContainsKey(contLuid))
                {
                    // The contact's own fields are converted first, and the address fields are
                    // then set on top of them below.
                    Dictionary<string, object> dict = rec.GetJsonDictionaryForReceipt();
                    Dictionary<string, object> address = null;
                    object cache;
                    // Address fields are cached per customerAddressId. A later contact with the
                    // same address id is given the first contact's address and customer fields,
                    // not its own. Id 0 is never cached, so every contact with id 0 keeps its own
                    // fields.
                    if (!addressMap.TryGetValue(rec.customerAddressId, out cache))
                    {
                        address = new Dictionary<string, object> {
                            { customerNumber, rec.customerNumber },
                            { customerName, rec.customerName },
                            { addressLine1, rec.addressLine1 },
                            { addressLine2, rec.addressLine2 },
                            { addressLine3, rec.addressLine3 },
                            { city, rec.city },
                            { state, rec.state },
                            { zipCode, rec.zipCode },
                            { country, rec.country }
                        };
                        if (rec.customerAddressId != 0)
                        {
                            addressMap[rec.customerAddressId] = address;
                        }
                    }
                    else
                    {
                        // The cached object is the address dictionary stored above, so the as cast
                        // returns it.
                        address = cache as Dictionary<string, object>;
                    }
                    // These lines set the code keys, such as city under "51", to the address
                    // values, replacing any value the record's dictionary already held under those
                    // keys.
                    dict[customerNumber] = address[customerNumber];
                    dict[customerName] = address[customerName];
                    dict[addressLine1] = address[addressLine1];
                    dict[addressLine2] = address[addressLine2];
                    dict[addressLine3] = address[addressLine3];
                    dict[city] = address[city];
                    dict[state] = address[state];
                    dict[zipCode] = address[zipCode];
                    dict[country] = address[country];
                    ret.Add(dict);
                }
            }

            return ret;
        }

        /// <summary>
        /// A null filter returns every record in the store.
        /// </summary>
        private List<Dictionary<string, object>> GetContentList<T>(ContentFilter<T> contentFilter = null) where T: EMobileRecord, new()
        {
            List<Dictionary<string, object>> ret = new List<Dictionary<string, object>>();

            // Each call fetches the store again from MemTableStore. Records come back in the
            // store's enumeration order, and an empty store gives an empty list.
            RecordStore<T> store = MemTableStore.getRecordStore<T>();
            foreach (T rec in store)
            {
                if (contentFilter == null || contentFilter(rec))
                {
                    // Each record turns itself into a dictionary for the JSON. This method only
                    // decides which records take part.
                    Dictionary<string, object> dict = rec.GetJsonDictionaryForReceipt();
                    ret.Add(dict);
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns at most one record: the first that passes the filter. The filter is called
        /// directly, so it must not be null.
        /// </summary>
        private List<Dictionary<string, object>> GetOneListEntry<T>(ContentFilter<T> contentFilter) where T : EMobileRecord, new()
        {
            List<Dictionary<string, object>> ret = new List<Dictionary<string, object>>();

            RecordStore<T> store = MemTableStore.getRecordStore<T>();
            foreach (T rec in store)
            {
                // Records after the first match are not examined, because the loop breaks as soon
                // as a dictionary is added.
                if (contentFilter(rec))
                {
                    Dictionary<string, object> dict = rec.GetJsonDictionaryForReceipt();
                    ret.Add(dict);
                    break;
                }
            }

            // The list is empty when nothing matches. Callers still add their key, so schedules or
            // vehicles then appear in the JSON as an empty array.
            return ret;
        }
        //=====  End fields from BasicReceiptService.java

        private void SaveSignature(ServiceRecord serviceRec)
        {
            // The signature is stored under the service LUID as a string, the same kind of key
            // FormatReceipt uses for the raw HTML.
            FormatReceiptService.SaveSignature(serviceRec.luid.ToString(), serviceRec.contactSignature);
        }

        /// <summary>
        /// Called once per instance by FieldNameMapping. Each call below writes one line that
        /// assigns a property of propName, named by the first argument, to the code string of the
        /// matching constant. These lines become the body of assignIndexesToIdentifiers in the
        /// page.
        /// </summary>
        private void InitNameMapping()
        {
            // Trace: this first call writes the line   propName.acceptAllFl = "1"; ending in CRLF.
            GetNameMapping("acceptAllFl", acceptAllFl);
            GetNameMapping("acceptedQuantity", acceptedQuantity);
            GetNameMapping("actionId", actionId);
            GetNameMapping("actualCatchWeight", actualCatchWeight);
            GetNameMapping("actualEndTime", actualEndTime);
            GetNameMapping("actualItemQuantity", actualItemQuantity);
            GetNameMapping("actualMeasure", actualMeasure);
            GetNameMapping("actualSequence", actualSequence);
            GetNameMapping("actualStartTime", actualStartTime);
            GetNameMapping("addedReasonId", addedReasonId);
            GetNameMapping("address", address);
            GetNameMapping("addressLine1", addressLine1);
            GetNameMapping("addressLine2", addressLine2);
            GetNameMapping("addressLine3", addressLine3);
            GetNameMapping("adjustedFl", adjustedFl);
            GetNameMapping("adjustedQuantity", adjustedQuantity);
            GetNameMapping("adjustmentCode", adjustmentCode);
            GetNameMapping("adjustmentId", adjustmentId);
            GetNameMapping("adjustQuantity", adjustQuantity);
            GetNameMapping("adjustReasonId", adjustReasonId);
            GetNameMapping("afterServiceFlag", afterServiceFlag);
            GetNameMapping("alertText", alertText);
            GetNameMapping("allowances", allowances);
            GetNameMapping("allowOverfulfillFl", allowOverfulfillFl);
            GetNameMapping("allowServiceAllFl", allowServiceAllFl);
            GetNameMapping("allowTurnOffRadioFl", allowTurnOffRadioFl);
            GetNameMapping("alternateCustomers", alternateCustomers);
            GetNameMapping("amount", amount);
            GetNameMapping("amountCode", amountCode);
            GetNameMapping("amountDue", amountDue);
            GetNameMapping("arrivalReconcileFl", arrivalReconcileFl);
            GetNameMapping("authNumber", authNumber);
            GetNameMapping("authorizedPayments", authorizedPayments);
            GetNameMapping("backOrderFl", backOrderFl);
            GetNameMapping("barCodeNumber", barCodeNumber);
            // barCodeNumber and barcodeNumber differ only in case and map to separate codes, 34
            // and 35. JavaScript property names are case-sensitive, so the two lines set different
            // properties.
            GetNameMapping("barcodeNumber", barcodeNumber);
            GetNameMapping("barcodeValues", barcodeValues);
            GetNameMapping("brokenDateTime", brokenDateTime);
            GetNameMapping("calcFulfilledFl", calcFulfilledFl);
            GetNameMapping("calcOverFulfilledFl", calcOverFulfilledFl);
            GetNameMapping("calcUnderFulfilledFl", calcUnderFulfilledFl);
            GetNameMapping("cancelledFl", cancelledFl);
            GetNameMapping("catchWeight", catchWeight);
            GetNameMapping("categoryDescription", categoryDescription);
            GetNameMapping("categoryId", categoryId);
            GetNameMapping("categoryName", categoryName);
            GetNameMapping("centerId", centerId);
            GetNameMapping("centerNumber", centerNumber);
            GetNameMapping("centerReasonId", centerReasonId);
            GetNameMapping("charges", charges);
            GetNameMapping("checkNumber", checkNumber);
            GetNameMapping("city", city);
            GetNameMapping("currentSequence", currentSequence);
            GetNameMapping("closedReasonId", closedReasonId);
            GetNameMapping("closedReconcileFlag", closedReconcileFlag);
            GetNameMapping("code", code);
            GetNameMapping("COMMPort", COMMPort);
            GetNameMapping("completedQuantity", completedQuantity);
            GetNameMapping("contactId\t", contactId);
            GetNameMapping("contactId_LUID", contactId_LUID);
            GetNameMapping("contactLUID", contactLUID);
            GetNameMapping("copies", copies);
            GetNameMapping("correlationID", correlationID);
            GetNameMapping("country", country);
            GetNameMapping("createDateTime", createDateTime);
            GetNameMapping("createdDateTime", createdDateTime);
            GetNameMapping("creditAuthNumber", creditAuthNumber);
            GetNameMapping("creditType", creditType);
            GetNameMapping("currentServerTime", currentServerTime);
            GetNameMapping("currentServiceFl", currentServiceFl);
            GetNameMapping("currentStatusTypeId", currentStatusTypeId);
            GetNameMapping("customerAddressId", customerAddressId);
            GetNameMapping("customerId", customerId);
            GetNameMapping("customerName", customerName);
            GetNameMapping("customerNumber", customerNumber);
            GetNameMapping("daylightSavingsFl", daylightSavingsFl);
            GetNameMapping("deliveryQuantity", deliveryQuantity);
            GetNameMapping("description", description);
            GetNameMapping("dialupFl", dialupFl);
            GetNameMapping("dialupPassword", dialupPassword);
            GetNameMapping("dialupUserName", dialupUserName);
            GetNameMapping("driverScheduleId", driverScheduleId);
            GetNameMapping("effectiveDateTime", effectiveDateTime);
            GetNameMapping("emailAddress1", emailAddress1);
            GetNameMapping("emailAddress2", emailAddress2);
            GetNameMapping("enableLoggingFl", enableLoggingFl);
            GetNameMapping("enableWWanSyncFl", enableWWanSyncFl);
            GetNameMapping("expectedEndTime", expectedEndTime);
            GetNameMapping("expectedItemQuantity", expectedItemQuantity);
            GetNameMapping("expectedMeasure", expectedMeasure);
            GetNameMapping("expectedPayment", expectedPayment);
            GetNameMapping("expectedPaymentCode", expectedPaymentCode);
            GetNameMapping("expectedSequence", expectedSequence);
            GetNameMapping("expectedServiceQuantity", expectedServiceQuantity);
            GetNameMapping("expectedServiceSequence", expectedServiceSequence);
            GetNameMapping("expectedStartTime", expectedStartTime);
            GetNameMapping("extAltEntryPts", extAltEntryPts);
            GetNameMapping("extFirstForm", extFirstForm);
            GetNameMapping("firstName", firstName);
            GetNameMapping("fulfilledQuantity", fulfilledQuantity);
            GetNameMapping("GMTOffsetMinutes", GMTOffsetMinutes);
            GetNameMapping("groupNumber", groupNumber);
            GetNameMapping("info", info);
            GetNameMapping("itemAdjustedFl", itemAdjustedFl);
            GetNameMapping("itemDescription", itemDescription);
            GetNameMapping("itemId", itemId);
            GetNameMapping("itemName", itemName);
            GetNameMapping("itemServiceReceipt_LUID", itemServiceReceipt_LUID);
            GetNameMapping("itemServiceReceiptId", itemServiceReceiptId);
            GetNameMapping("lastName", lastName);
            GetNameMapping("lastServiceId_LUID", lastServiceId_LUID);
            GetNameMapping("lastSignedDateTime", lastSignedDateTime);
            GetNameMapping("lastUpdateTime", lastUpdateTime);
            GetNameMapping("latitude", latitude);
            GetNameMapping("lineItemTypeId", lineItemTypeId);
            GetNameMapping("lineNumber", lineNumber);
            GetNameMapping("loadedOnCartFl", loadedOnCartFl);
            GetNameMapping("location", location);
            GetNameMapping("longitude", longitude);
            GetNameMapping("maxCatchWeight", maxCatchWeight);
            GetNameMapping("maxMeasure", maxMeasure);
            GetNameMapping("memoNumber\t", memoNumber);
            GetNameMapping("menmonic", menmonic);
            GetNameMapping("methodId", methodId);
            GetNameMapping("middleInitial", middleInitial);
            GetNameMapping("minCatchWeight", minCatchWeight);
            GetNameMapping("minMeasure", minMeasure);
            GetNameMapping("miscFlags", miscFlags);
            GetNameMapping("multiOrderFl", multiOrderFl);
            GetNameMapping("name", name);
            GetNameMapping("note", note);
            GetNameMapping("numOfDeliveries\t", numOfDeliveries);
            GetNameMapping("numOfPickups", numOfPickups);
            GetNameMapping("object_LUID", object_LUID);
            GetNameMapping("objectId", objectId);
            GetNameMapping("objectTypeId", objectTypeId);
            GetNameMapping("order_LUID", order_LUID);
            GetNameMapping("orderAdjustedFl", orderAdjustedFl);
            GetNameMapping("orderAmounts", orderAmounts);
            GetNameMapping("orderDate", orderDate);
            GetNameMapping("orderedQuantity", orderedQuantity);
            GetNameMapping("orderId", orderId);
            GetNameMapping("orderId_LUID", orderId_LUID);
            GetNameMapping("orderItemId", orderItemId);
            GetNameMapping("orderItemId_LUID", orderItemId_LUID);
            GetNameMapping("orderItemProperties", orderItemProperties);
            GetNameMapping("orderNumber", orderNumber);
            GetNameMapping("orderNumbers", orderNumbers);
            GetNameMapping("orderProperties", orderProperties);
            GetNameMapping("orderServiceReceipt_LUID", orderServiceReceipt_LUID);
            GetNameMapping("orderServiceReceiptId", orderServiceReceiptId);
            GetNameMapping("originalName", originalName);
            GetNameMapping("ownerLUID", ownerLUID);
            GetNameMapping("packageItemDescription", packageItemDescription);
            GetNameMapping("packageQuantity", packageQuantity);
            GetNameMapping("pageWidth\t", pageWidth);
            GetNameMapping("palletId", palletId);
            GetNameMapping("palletNumber", palletNumber);
            GetNameMapping("palletOrderItemId", palletOrderItemId);
            GetNameMapping("parentCode", parentCode);
            GetNameMapping("palletId", palletId);
            GetNameMapping("partialCredit", partialCredit);
            GetNameMapping("partialCreditCount", partialCreditCount);
            GetNameMapping("partialCreditReasonId", partialCreditReasonId);
            GetNameMapping("partialCreditReasonNote", partialCreditReasonNote);
            GetNameMapping("password", password);
            GetNameMapping("payemntNumber", payemntNumber);
            GetNameMapping("paymentAdjustmentId", paymentAdjustmentId);
            GetNameMapping("paymentAdjustmentTypeId", paymentAdjustmentTypeId);
            GetNameMapping("paymentDateTime", paymentDateTime);
            GetNameMapping("paymentId", paymentId);
            GetNameMapping("paymentItemAdjDetailId\t", paymentItemAdjDetailId);
            GetNameMapping("paymentLevelId", paymentLevelId);
            GetNameMapping("paymentOrderAdjDetailId", paymentOrderAdjDetailId);
            GetNameMapping("paymentReasonId", paymentReasonId);
            GetNameMapping("paymentTypeId", paymentTypeId);
            GetNameMapping("personCount", personCount);
            GetNameMapping("phoneNumber1", phoneNumber1);
            GetNameMapping("phoneNumber2", phoneNumber2);
            GetNameMapping("pickedFl", pickedFl);
            GetNameMapping("pONum", pONum);
            GetNameMapping("printReceiptFlag", printReceiptFlag);
            GetNameMapping("productName", productName);
            GetNameMapping("purpose", purpose);
            GetNameMapping("purposeCategoryId", purposeCategoryId);
            GetNameMapping("purposeCategoryIds", purposeCategoryIds);
            GetNameMapping("purposeCountList", purposeCountList);
            GetNameMapping("purposeId", purposeId);
            GetNameMapping("purposeIds", purposeIds);
            GetNameMapping("purposeNumber", purposeNumber);
            GetNameMapping("quantity", quantity);
            GetNameMapping("reasonDescription", reasonDescription);
            GetNameMapping("reasonId", reasonId);
            GetNameMapping("reasonName", reasonName);
            GetNameMapping("reconciledFl", reconciledFl);
            GetNameMapping("reconcileStatusTypeId", reconcileStatusTypeId);
            GetNameMapping("removedReasonId", removedReasonId);
            GetNameMapping("restrictedPurposeIds\t", restrictedPurposeIds);
            GetNameMapping("returnAuthNumber", returnAuthNumber);
            GetNameMapping("returnAuthRequiredFl", returnAuthRequiredFl);
            GetNameMapping("rollupEnabledFl", rollupEnabledFl);
            GetNameMapping("rollupId", rollupId);
            GetNameMapping("routeId", routeId);
            GetNameMapping("routeNumber", routeNumber);
            GetNameMapping("scanCompletesItemFl", scanCompletesItemFl);
            GetNameMapping("scanDateTime", scanDateTime);
            GetNameMapping("scanItemsFl", scanItemsFl);
            GetNameMapping("scanTypeId", scanTypeId);
            GetNameMapping("scheduledEmptyFl", scheduledEmptyFl);
            GetNameMapping("scheduleEntry_LUID", scheduleEntry_LUID);
            GetNameMapping("scheduleEntryId", scheduleEntryId);
            GetNameMapping("scheduleEntryId_LUID", scheduleEntryId_LUID);
            GetNameMapping("scheduleEntryNumber", scheduleEntryNumber);
            GetNameMapping("scheduleEntryTypeId", scheduleEntryTypeId);
            GetNameMapping("scheduleId", scheduleId);
            GetNameMapping("service_LUID", service_LUID);
            GetNameMapping("serviceAdjustedQty", serviceAdjustedQty);
            GetNameMapping("serviceDateTime", serviceDateTime);
            GetNameMapping("serviceId", serviceId);
            GetNameMapping("serviceId_LUID", serviceId_LUID);
            GetNameMapping("serviceInstructions", serviceInstructions);
            GetNameMapping("serviceLevelTypeId", serviceLevelTypeId);
            GetNameMapping("serviceQuantity", serviceQuantity);
            GetNameMapping("serviceReasonId", serviceReasonId);
            GetNameMapping("serviceReceipt_LUID", serviceReceipt_LUID);
            GetNameMapping("serviceReceiptId", serviceReceiptId);
            GetNameMapping("serviceReceiptId_LUID", serviceReceiptId_LUID);
            GetNameMapping("serviceSequence", serviceSequence);
            GetNameMapping("serviceStatusId", serviceStatusId);
            GetNameMapping("serviceWindowEnd", serviceWindowEnd);
            GetNameMapping("serviceWindowStart", serviceWindowStart);
            GetNameMapping("signatureOverrideReason", signatureOverrideReason);
            GetNameMapping("signatureRequiredFl", signatureRequiredFl);
            GetNameMapping("skipItemReconcileFl", skipItemReconcileFl);
            GetNameMapping("state", state);
            GetNameMapping("taskExtData", taskExtData);
            GetNameMapping("taxCode", taxCode);
            GetNameMapping("taxDue", taxDue);
            GetNameMapping("taxRate", taxRate);
            GetNameMapping("timeZoneId", timeZoneId);
            GetNameMapping("timeZoneName", timeZoneName);
            GetNameMapping("totalDue", totalDue);
            GetNameMapping("totalTaxableAmount", totalTaxableAmount);
            GetNameMapping("transferDateTime", transferDateTime);
            GetNameMapping("transferStatus", transferStatus);
            GetNameMapping("truncatedName", truncatedName);
            GetNameMapping("unitOfMeasure", unitOfMeasure);
            GetNameMapping("unitOfMeasureQtys", unitOfMeasureQtys);
            GetNameMapping("userId", userId);
            GetNameMapping("userName", userName);
            GetNameMapping("userNumber", userNumber);
            GetNameMapping("vehicleId", vehicleId);
            GetNameMapping("vehicleNumber", vehicleNumber);
            GetNameMapping("vehicleRestrictionProfileName\t", vehicleRestrictionProfileName);
            GetNameMapping("vehicleTypeId", vehicleTypeId);
            GetNameMapping("vehicleTypeName\t", vehicleTypeName);
            GetNameMapping("voidFl", voidFl);
            GetNameMapping("voidReason", voidReason);
            GetNameMapping("workflowAcceptedQty\t", workflowAcceptedQty);
            GetNameMapping("workflowId", workflowId);
            GetNameMapping("workflowTypeId", workflowTypeId);
            GetNameMapping("zipCode", zipCode);
        }

        /// <summary>
        /// Appends one JS line to the mapping. For example, ("city", "51") gives `  propName.city =
        /// "51";` followed by CRLF. A name that ends in a tab carries the tab into the property
        /// name.
        /// </summary>
        private void GetNameMapping(string name, string value)
        {
            // Each line is built from the prefix, the name, MED_LINE, the code and END_LINE, so
            // the code always ends up inside double quotes as a string value.
            _fieldNameMapping.Append(PROP_NAME_PREFIX).Append(name).Append(MED_LINE).Append(value).Append(END_LINE);
        }

        private void GetHtmlReceipt1(StringBuilder sb)
        {
            // A null builder is ignored, as in the other two part writers.
            if (sb != null)
            {
                // FieldNameMapping goes between PART1d and PART1e so that it forms the body of
                // assignIndexesToIdentifiers().
                sb.Append(RECEIPT_PART1a)
                    .Append(RECEIPT_PART1b)
                    .Append(RECEIPT_PART1c)
                    .Append(RECEIPT_PART1d)
                    .Append(FieldNameMapping)
                    .Append(RECEIPT_PART1e);
            }
        }

        private void GetHtmlReceipt2(StringBuilder sb)
        {
            if (sb != null)
            {
                // RECEIPT_PART2 must follow the JSON directly, because it opens with the ); that
                // closes loadData(.
                sb.Append(RECEIPT_PART2);
            }
        }

        private void GetHtmlReceipt3(StringBuilder sb)
        {
            if (sb != null)
            {
                // RECEIPT_PART3 must come after the format script, because it starts with the
                // </script> that closes the block opened at the end of RECEIPT_PART2.
                sb.Append(RECEIPT_PART3);
            }
        }

        /// <summary>
        /// Returns the cut point for data so that a trailing unclosed "&lt;IMG" tag is not split.
        /// For example, with "ab&lt;IMG src=x" it returns 2, where the tag starts. It returns the
        /// full length when the last "&lt;IMG" is already closed by a '&gt;' or when it sits at
        /// index 0, so a string made only of an open tag is never cut down to empty.
        /// </summary>
        private int DoNotBreakTags(string data)
        {
            // The full length is the default, so data with no "<IMG" at all is returned whole.
            int ret = data.Length;
            // OrdinalIgnoreCase makes a lowercase "<img" count as well.
            int idx = data.LastIndexOf("<IMG", StringComparison.OrdinalIgnoreCase);
            // The idx > 0 test keeps the cut point from becoming 0. The IndexOf('>') check looks
            // only at the text after the last "<IMG", so an earlier closed tag does not matter.
            if (idx >= 0 && data.Substring(idx).IndexOf('>') < 0 && idx > 0)
            {
                ret = idx;
            }
            return ret;
        }

        /// <summary>
        /// This placeholder token replaces the device's receipt print path in stored HTML. It must
        /// match exactly in both FormatReceipt and SaveReceiptToDB.
        /// </summary>
        const string PROGRAM_FILES_RECEIPT_DIR = "Program Files/Zensarel/Perform/ReceiptPrint"; 

        /// <summary>
        /// The prefix indents each mapping line by two spaces inside assignIndexesToIdentifiers.
        /// </summary>
        const string PROP_NAME_PREFIX = "  propName.";
        /// <summary>
        /// MED_LINE opens the quoted value, and END_LINE closes it with a semicolon and CRLF.
        /// </summary>
        const string MED_LINE = " = \"";
        const string END_LINE = "\";\r\n";
        const string NEW_LINE = "\r\n";

        /// <summary>
        /// These short codes are the values written into the propName mapping, one per field name.
        /// Each must stay unique, and the numbering skips 157.
        /// </summary>
        const string acceptAllFl = "1";
        /// <summary>
        /// Every value here is a string, so the JSON keys and the propName values built from them
        /// are text such as "2", not numbers.
        /// </summary>
        const string acceptedQuantity = "2";
        const string actionId = "3";
        const string actualCatchWeight = "4";
        const string actualEndTime = "5";
        const string actualItemQuantity = "6";
        const string actualSequence = "7";
        const string actualStartTime = "8";
        const string addedReasonId = "9";
        const string address = "10";
        const string addressLine1 = "11";
        const string addressLine2 = "12";
        const string addressLine3 = "13";
        const string adjustedFl = "14";
        const string adjustedQuantity = "15";
        const string adjustmentCode = "16";
        const string adjustmentId = "17";
        const string adjustQuantity = "18";
        const string adjustReasonId = "19";
        const string afterServiceFlag = "20";
        const string alertText = "21";
        const string allowances = "22";
        const string allowOverfulfillFl = "23";
        const string allowServiceAllFl = "24";
        const string allowTurnOffRadioFl = "25";
        const string alternateCustomers = "26";
        const string amount = "27";
        const string amountCode = "28";
        const string amountDue = "29";
        const string arrivalReconcileFl = "30";
        const string authNumber = "31";
        const string authorizedPayments = "32";
        const string backOrderFl = "33";
        const string barCodeNumber = "34";
        const string barcodeNumber = "35";
        const string barcodeValues = "36";
        const string brokenDateTime = "37";
        const string calcFulfilledFl = "38";
        const string calcOverFulfilledFl = "39";
        const string calcUnderFulfilledFl = "40";
        const string cancelledFl = "41";
        const string catchWeight = "42";
        const string categoryDescription = "43";
        const string categoryId = "44";
        const string categoryName = "45";
        const string centerId = "46";
        const string centerNumber = "47";
        const string centerReasonId = "48";
        const string charges = "49";
        const string checkNumber = "50";
        const string city = "51";
        const string currentSequence = "52";
        const string closedReasonId = "53";
        const string closedReconcileFlag = "54";
        const string code = "55";
        /// <summary>
        /// COMMPort is also the key of the COM port entry in GetPrinterConfigs, so its code "56"
        /// appears in the printer config JSON.
        /// </summary>
        const string COMMPort = "56";
        const string completedQuantity = "57";
        const string contactId = "58";
        const string contactId_LUID = "59";
        const string contactLUID = "60";
        const string copies = "61";
        const string correlationID = "62";
        const string country = "63";
        const string createDateTime = "64";
        const string createdDateTime = "65";
        const string creditAuthNumber = "66";
        const string creditType = "67";
        const string currentServerTime = "68";
        const string currentServiceFl = "69";
        const string currentStatusTypeId = "70";
        const string customerAddressId = "71";
        const string customerId = "72";
        const string customerName = "73";
        const string customerNumber = "74";
        const string daylightSavingsFl = "75";
        const string deliveryQuantity = "76";
        const string description = "77";
        const string dialupFl = "78";
        const string dialupPassword = "79";
        const string dialupUserName = "80";
        const string driverScheduleId = "81";
        const string effectiveDateTime = "82";
        const string emailAddress1 = "83";
        const string emailAddress2 = "84";
        const string enableLoggingFl = "85";
        const string enableWWanSyncFl = "86";
        const string expectedEndTime = "87";
        const string expectedItemQuantity = "88";
        const string expectedPayment = "89";
        const string expectedPaymentCode = "90";
        const string expectedSequence = "91";
        const string expectedServiceQuantity = "92";
        const string expectedServiceSequence = "93";
        const string expectedStartTime = "94";
        const string extAltEntryPts = "95";
        const string extFirstForm = "96";
        const string firstName = "97";
        const string fulfilledQuantity = "98";
        const string GMTOffsetMinutes = "99";
        const string groupNumber = "100";
        const string info = "101";
        const string itemAdjustedFl = "102";
        const string itemDescription = "103";
        const string itemId = "104";
        const string itemName = "105";
        const string itemServiceReceipt_LUID = "106";
        const string itemServiceReceiptId = "107";
        const string lastName = "108";
        const string lastServiceId_LUID = "109";
        const string lastSignedDateTime = "110";
        const string lastUpdateTime = "111";
        const string latitude = "112";
        const string lineItemTypeId = "113";
        const string lineNumber = "114";
        const string loadedOnCartFl = "115";
        const string location = "116";
        const string longitude = "117";
        const string maxCatchWeight = "118";
        const string memoNumber = "119";
        const string menmonic = "120";
        const string methodId = "121";
        const string middleInitial = "122";
        const string minCatchWeight = "123";
        const string miscFlags = "124";
        const string multiOrderFl = "125";
        const string name = "126";
        const string note = "127";
        const string numOfDeliveries = "128";
        const string numOfPickups = "129";
        const string object_LUID = "130";
        const string objectId = "131";
        const string objectTypeId = "132";
        const string order_LUID = "133";
        const string orderAdjustedFl = "134";
        const string orderAmounts = "135";
        const string orderDate = "136";
        const string orderedQuantity = "137";
        const string orderId = "138";
        const string orderId_LUID = "139";
        const string orderItemId = "140";
        const string orderItemId_LUID = "141";
        const string orderItemProperties = "142";
        const string orderNumber = "143";
        const string orderNumbers = "144";
        const string orderProperties = "145";
        const string orderServiceReceipt_LUID = "146";
        const string orderServiceReceiptId = "147";
        const string originalName = "148";
        const string ownerLUID = "149";
        const string packageItemDescription = "150";
        const string packageQuantity = "151";
        const string pageWidth = "152";
        const string palletId = "153";
        const string palletNumber = "154";
        const string palletOrderItemId = "155";
        const string parentCode = "156";
        const string partialCredit = "158";
        const string partialCreditCount = "159";
        const string partialCreditReasonId = "160";
        const string partialCreditReasonNote = "161";
        const string password = "162";
        const string payemntNumber = "163";
        const string paymentAdjustmentId = "164";
        const string paymentAdjustmentTypeId = "165";
        const string paymentDateTime = "166";
        const string paymentId = "167";
        const string paymentItemAdjDetailId = "168";
        const string paymentLevelId = "169";
        const string paymentOrderAdjDetailId = "170";
        const string paymentReasonId = "171";
        const string paymentTypeId = "172";
        const string personCount = "173";
        const string phoneNumber1 = "174";
        const string phoneNumber2 = "175";
        const string pickedFl = "176";
        const string pONum = "177";
        const string printReceiptFlag = "178";
        const string productName = "179";
        const string purpose = "180";
        const string purposeCategoryId = "181";
        const string purposeCategoryIds = "182";
        const string purposeCountList = "183";
        const string purposeId = "184";
        const string purposeIds = "185";
        const string purposeNumber = "186";
        const string quantity = "187";
        const string reasonDescription = "188";
        const string reasonId = "189";
        const string reasonName = "190";
        const string reconciledFl = "191";
        const string reconcileStatusTypeId = "192";
        const string removedReasonId = "193";
        const string restrictedPurposeIds = "194";
        const string returnAuthNumber = "195";
        const string returnAuthRequiredFl = "196";
        const string rollupEnabledFl = "197";
        const string rollupId = "198";
        const string routeId = "199";
        const string routeNumber = "200";
        const string scanCompletesItemFl = "201";
        const string scanDateTime = "202";
        const string scanItemsFl = "203";
        const string scanTypeId = "204";
        const string scheduledEmptyFl = "205";
        const string scheduleEntry_LUID = "206";
        const string scheduleEntryId = "207";
        const string scheduleEntryId_LUID = "208";
        const string scheduleEntryNumber = "209";
        const string scheduleEntryTypeId = "210";
        const string scheduleId = "211";
        const string service_LUID = "212";
        const string serviceAdjustedQty = "213";
        const string serviceDateTime = "214";
        const string serviceId = "215";
        const string serviceId_LUID = "216";
        const string serviceInstructions = "217";
        const string serviceLevelTypeId = "218";
        const string serviceQuantity = "219";
        const string serviceReasonId = "220";
        const string serviceReceipt_LUID = "221";
        const string serviceReceiptId = "222";
        const string serviceReceiptId_LUID = "223";
        const string serviceSequence = "224";
        const string serviceStatusId = "225";
        const string serviceWindowEnd = "226";
        const string serviceWindowStart = "227";
        const string signatureOverrideReason = "228";
        const string signatureRequiredFl = "229";
        const string skipItemReconcileFl = "230";
        const string state = "231";
        const string taskExtData = "232";
        const string taxCode = "233";
        const string taxDue = "234";
        const string taxRate = "235";
        const string timeZoneId = "236";
        const string timeZoneName = "237";
        const string totalDue = "238";
        const string totalTaxableAmount = "239";
        const string transferDateTime = "240";
        const string transferStatus = "241";
        const string truncatedName = "242";
        const string unitOfMeasure = "243";
        const string unitOfMeasureQtys = "244";
        const string userId = "245";
        const string userName = "246";
        const string userNumber = "247";
        const string vehicleId = "248";
        const string vehicleNumber = "249";
        const string vehicleRestrictionProfileName = "250";
        const string vehicleTypeId = "251";
        const string vehicleTypeName = "252";
        const string voidFl = "253";
        const string voidReason = "254";
        const string workflowAcceptedQty = "255";
        const string workflowId = "256";
        const string workflowTypeId = "257";
        const string zipCode = "258";
        // 2012-06-01
        const string allowAddItemFl = "259";
        const string adjustmentReasonId = "260";
        /// <summary>
        /// expectedMeasure and the three measure codes after it are mapped in InitNameMapping where
        /// their names fall alphabetically, so the mapping lines are not in numeric order.
        /// </summary>
        const string expectedMeasure = "261";
        const string actualMeasure = "262";
        const string minMeasure = "263";
        const string maxMeasure = "264";


        #region Json key names
        /// <summary>
        /// These key names are used both as top-level keys in the receipt JSON and as the table
        /// names listed in a format's TablesUsed. They must match what the format scripts expect.
        /// </summary>
        const string TABLE_PRINTER_CONFIGS = "printerConfigs";
        /// <summary>
        /// TablesUsed is a Dictionary with the default comparer, so these names are matched exactly
        /// and case-sensitively against the trimmed entries. "Centers" would not match "centers".
        /// </summary>
        const string TABLE_CENTERS = "centers";
        const string TABLE_CENTER_REASONS = "centerReasons";
        const string TABLE_PAYMENT_TYPES = "paymentTypes";
        const string TABLE_PAYMENTS = "payments";
        const string TABLE_PURPOSES = "purposes";
        const string TABLE_PURPOSE_CATEGORIES = "purposeCategories";
        const string TABLE_SCHEDULES = "schedules";
        const string TABLE_WORKFLOWS = "workflows";
        const string TABLE_USERS = "users";
        const string TABLE_ADJUSTMENTS = "adjustments";
        /// <summary>
        /// contactInformations is the key for the contact list built by GetContacts.
        /// </summary>
        const string TABLE_CONTACT_INFOS = "contactInformations";
        const string TABLE_ORDERS = "orders";
        const string TABLE_ORDER_ITEMS = "orderItems";
        const string TABLE_ORDER_SERVICE_RECEIPTS = "orderServiceReceipts";
        const string TABLE_ITEM_SERVICE_RECEIPTS = "itemServiceReceipts";
        const string TABLE_PALLETS = "pallets";
        const string TABLE_PAYMENT_ADJUSTMENTS = "paymentAdjustments";
        const string TABLE_PALLET_ORDER_ITEMS = "palletOrderItems";
        const string TABLE_ROUTES = "routes";
        const string TABLE_SCAN_HISTORIES = "scanHistories";
        const string TABLE_SCHEDULE_ENTRIES = "scheduleEntries";
        const string TABLE_SERVICES = "services";
        const string TABLE_SERVICE_RECEIPTS = "serviceReceipts";
        /// <summary>
        /// The stop builder also accepts the plural "paymentOrderAdjDetails" as a request for this
        /// table and the item detail table.
        /// </summary>
        const string TABLE_PAYMENT_ORDER_DETAIL = "paymentOrderAdjDetail";
        const string TABLE_PAYMENT_ITEM_DETAIL = "paymentItemAdjDetail";
        const string TABLE_VEHICLES = "vehicles";
        #endregion  // Json key names

        const string WI_DELIMITER = "||";
        /// <summary>
        /// NoServiceDataHtml writes the same doctype as its own literal instead of using this
        /// constant.
        /// </summary>
        const string HTML_DOCTYPE = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 3.2 Final//EN\">";

        /// <summary>
        /// Shared helpers for format scripts. iterate calls body(current, previous, next) for each
        /// element, with previous null at the start and next undefined at the end, and it skips
        /// null arrays and strings. groupChangeTest reports a change when exactly one side is null
        /// or fun gives different keys. index maps elements by key, so with keys 1, 2, 1 the third
        /// element replaces the first. getResource reads resources1 to resources3, which none of
        /// these constants declare, and returns the key itself when none has it.
        /// </summary>
        const string RECEIPT_PART1a = HTML_DOCTYPE +
                "\r\n" + "<HTML>" +
                "\r\n" + "<HEAD>" +
                "\r\n" + "<TITLE>driver</TITLE>" +
                "\r\n" + "<script language=\"javascript\">" +
                "\r\n" + "" +
                "\r\n" + "var ReceiptFormat = new Object();" +
                "\r\n" + "" +
                "\r\n" + "ReceiptFormat.iterate = function( array, body )" +
                "\r\n" + "{" +
                "\r\n" + "   if( array != null && typeof(array) != \"string\")" +
                "\r\n" + "   {" +
                "\r\n" + "      for( var i = 0; i < array.length; i++ )" +
                "\r\n" + "      {" +
                "\r\n" + "         body( array[i], i > 0 ? array[i-1]: null, array[i+1] );" +
                "\r\n" + "      }" +
                "\r\n" + "   }" +
                "\r\n" + "}" +
                "\r\n" + "" +
                "\r\n" + "ReceiptFormat.filter = function( input, fun )" +
                "\r\n" + "{" +
                "\r\n" + "   var results = new Array(0);" +
                "\r\n" + "   if( input != null )" +
                "\r\n" + "   {" +
                "\r\n" + "      for( var i = 0; i < input.length; i++ )" +
                "\r\n" + "      {" +
                "\r\n" + "         if( fun( input[i] ) )" +
                "\r\n" + "         {" +
                "\r\n" + "            results.push( input[i] );" +
                "\r\n" + "         }" +
                "\r\n" + "      }" +
                "\r\n" + "   }" +
                "\r\n" + "   return results;" +
                "\r\n" + "}" +
                "\r\n" + "" +
                "\r\n" + "ReceiptFormat.groupChangeTest = function( a, b, fun )" +
                "\r\n" + "{" +
                "\r\n" + "   return (a == null || b == null )? a != b : fun(a) != fun(b);" +
                "\r\n" + "}" +
                "\r\n" + "" +
                "\r\n" + "ReceiptFormat.getResource = function( k )" +
                "\r\n" + "{" +
                "\r\n" + "\treturn resources1[k] ? resources1[k] : (resources2[k] ? resources2[k] : (resources3[k] ? resources3[k] : k ) );" +
                "\r\n" + "}" +
                "\r\n" + "" +
                "\r\n" + "ReceiptFormat.index = function( array, key )" +
                "\r\n" + "{" +
                "\r\n" + "   var idx = new Object();" +
                "\r\n" + "   if( array != null )" +
                "\r\n" + "   {" +
                "\r\n" + "      for( var i = 0; i < array.length; i++ )" +
                "\r\n" + "      {" +
                "\r\n" + "         idx[array[i][key]] = array[i];" +
                "\r\n" + "      }" +
                "\r\n" + "   }" +
                "\r\n" + "   return idx;" +
                "\r\n" + "}" +
                "\r\n";

        /// <summary>
        /// reference pushes each element onto an array called name on the index entry found through
        /// element[crossRef], creating that array on first use. handleProperties replaces
        /// rec[propName] with an array of {name, value} pairs plus an object keyed by name. A
        /// quoted value containing commas is rejoined, so 'a=1,b="x,y"' gives b the value x,y.
        /// processValue turns barcode lists into objects: "A;2;B;3" becomes two {barcode, count}
        /// entries with total 5, and any other text is returned unchanged.
        /// </summary>
        const string RECEIPT_PART1b = "" +
                "\r\n" + "ReceiptFormat.reference = function( array, crossRef, index, name )" +
                "\r\n" + "{" +
                "\r\n" + "   if( array != null )" +
                "\r\n" + "   {" +
                "\r\n" + "      for( var i = 0; i < array.length; i++ )" +
                "\r\n" + "      {" +
                "\r\n" + "         var element = array[i];" +
                "\r\n" + "         if( element[crossRef] != null && index[element[crossRef]] != null )" +
                "\r\n" + "         {" +
                "\r\n" + "            if( index[element[crossRef]][name] == null )" +
                "\r\n" + "            {" +
                "\r\n" + "               index[element[crossRef]][name] = new Array(0);" +
                "\r\n" + "            }" +
                "\r\n" + "            index[element[crossRef]][name].push( element );" +
                "\r\n" + "         }" +
                "\r\n" + "      }" +
                "\r\n" + "   }" +
                "\r\n" + "}" +
                "\r\n" + "" +
                "\r\n" + "ReceiptFormat.handleProperties = function( rec, propName, propIdxName )" +
                "\r\n" + "{" +
                "\r\n" + "   var props = rec[propName];" +
                "\r\n" + "   rec[propName] = new Array(0);" +
                "\r\n" + "   rec[propIdxName] = new Object();" +
                "\r\n" + "   if( props == null || props.length == 0 )" +
                "\r\n" + "   {" +
                "\r\n" + "      return;" +
                "\r\n" + "   }" +
                "\r\n" + "   var propsArray = props.split(\",\");" +
                "\r\n" + "   for( var i = 0; i < propsArray.length; i++ )" +
                "\r\n" + "   {" +
                "\r\n" + "      var pair = propsArray[i];" +
                "\r\n" + "      if( pair.search( /=\"/ ) != -1 && pair.substring( pair.length-1 ) != \"\\\"\")" +
                "\r\n" + "      {" +
                "\r\n" + "         for( i++; i < propsArray.length; i++ )" +
                "\r\n" + "         {" +
                "\r\n" + "            pair += \",\" + propsArray[i];" +
                "\r\n" + "            if( propsArray[i].search( /\"$/ ) != -1 )" +
                "\r\n" + "            {" +
                "\r\n" + "               break;" +
                "\r\n" + "            }" +
                "\r\n" + "         }" +
                "\r\n" + "      }" +
                "\r\n" + "\t  var duo = pair.split(\"=\");" +
                "\r\n" + "      if( duo[1].search(/^\".*\"$/) != -1 )" +
                "\r\n" + "      {" +
                "\r\n" + "         duo[1] = duo[1].substring( 1, duo[1].length-1 );" +
                "\r\n" + "      }" +
                "\r\n" + "\t  var v = ReceiptFormat.processValue(duo[1]);" +
                "\r\n" + "      rec[propName].push( {\"name\" : duo[0], \"value\" : v} );" +
                "\r\n" + "      rec[propIdxName][duo[0]] = v;" +
                "\r\n" + "   }" +
                "\r\n" + "}" +
                "\r\n" + "" +
                "\r\n" + "ReceiptFormat.processValue = function ( lcData )" +
                "\r\n" + "{" +
                "\r\n" + "\tvar results = lcData;" +
                "\r\n" + "\tif( (lcData + \";\").match( /^([^;]+;\\d+;)+$/ ) != null )" +
                "\r\n" + "\t{" +
                "\r\n" + "\t\tresults = new Array(0);" +
                "\r\n" + "\t\tvar total = 0;" +
                "\r\n" + "\t\tvar a = lcData.split(\";\");" +
                "\r\n" + "\t\tfor( var i = 1; i < a.length; i += 2 )" +
                "\r\n" + "\t\t{" +
                "\r\n" + "\t\t\tresults.push( {\"barcode\":a[i-1], \"count\":a[i] - 0} );" +
                "\r\n" + "            " +
                "\r\n" + "\t\t\ttotal += a[i] - 0;" +
                "\r\n" + "\t\t}" +
                "\r\n" + "\t\tresults.total = total;" +
                "\r\n" + "\t}" +
                "\r\n" + "\treturn results;" +
                "\r\n" + "}" +
                "\r\n";

        /// <summary>
        /// sum and count compile exp into a function of one parameter called name. For example,
        /// sum(items, "x", "x.qty") adds up the qty of each non-null item, and count(items, "x",
        /// "x.qty &gt; 0") counts the items where the expression is truthy. nullTest swaps null or
        /// undefined for an empty object so property reads do not throw. handleRuntimeError returns
        /// the text !ERROR! whatever it is passed.
        /// </summary>
        const string RECEIPT_PART1c = "" +
                "\r\n" + "function sum( arr, name, exp )" +
                "\r\n" + "{" +
                "\r\n" + "    var fun = new Function( name, \"return \" + exp );" +
                "\r\n" + "    var results = 0;" +
                "\r\n" + "    if( arr != null )" +
                "\r\n" + "\t{" +
                "\r\n" + "       for( var i = 0; i < arr.length; i++ )" +
                "\r\n" + "       {" +
                "\r\n" + "\t      if( arr[i] != null )" +
                "\r\n" + "          {" +
                "\r\n" + "             results += fun( arr[i] );" +
                "\r\n" + "          }" +
                "\r\n" + "       }" +
                "\r\n" + "    }" +
                "\r\n" + "    return results;" +
                "\r\n" + "}" +
                "\r\n" + "" +
                "\r\n" + "function count( arr, name, exp )" +
                "\r\n" + "{" +
                "\r\n" + "    var fun = new Function( name, \"return \" + exp );" +
                "\r\n" + "    var results = 0;" +
                "\r\n" + "    if( arr != null )" +
                "\r\n" + "\t{" +
                "\r\n" + "       for( var i = 0; i < arr.length; i++ )" +
                "\r\n" + "       {" +
                "\r\n" + "          if( arr[i] != null && fun( arr[i] ) )" +
                "\r\n" + "          {" +
                "\r\n" + "             results++;" +
                "\r\n" + "          }" +
                "\r\n" + "       }" +
                "\r\n" + "    }" +
                "\r\n" + "    return results;" +
                "\r\n" + "}" +
                "\r\n" + "" +
                "\r\n" + "function nullTest( obj )" +
                "\r\n" + "{" +
                "\r\n" + "\treturn ( obj == null ) ? new Object() : obj;" +
                "\r\n" + "}" +
                "\r\n" + "" +
                "\r\n" + "function handleRuntimeError( message, token )" +
                "\r\n" + "{" +
                "\r\n" + "\treturn \"!ERROR!\";" +
                "\r\n" + "}" +
                "\r\n";

        /// <summary>
        /// Opens assignIndexesToIdentifiers. The mapping lines fill its body, and RECEIPT_PART1e
        /// closes it. None of these constants call the function or declare propName, so whatever
        /// calls it needs a propName object in scope.
        /// </summary>
        const string RECEIPT_PART1d = "" +
                "\r\n" + "function assignIndexesToIdentifiers( )" +
                "\r\n" + "{" +
                "\r\n";

        /// <summary>
        /// This ends with "loadData(" so that the JSON appended next becomes its argument.
        /// RECEIPT_PART2 supplies the closing ");" and the catch block.
        /// </summary>
        const string RECEIPT_PART1e = "" +
                "\r\n" + "}" +
                "\r\n" + "" +
                "\r\n" + "var receiptData;" +
                "\r\n" + "" +
                "\r\n" + "function loadData( rData )" +
                "\r\n" + "{" +
                "\r\n" + "    receiptData = rData;" +
                "\r\n" + "}" +
                "\r\n" + "" +
                "\r\n" + "function saveReceipt(receiptData) {" +
                "\r\n" + "    try {" +
                "\r\n" + "        Native(\"dataCallback\", receiptData);" +
                "\r\n" + "    } catch (e) {" +
                "\r\n" + "        alert(e.message);" +
                "\r\n" + "    }" +
                "\r\n" + "}" +
                "\r\n" + "" +
                "\r\n" + "try" +
                "\r\n" + "{" +
                "\r\n" + "loadData(";

        /// <summary>
        /// The first line closes loadData( so that the JSON between the two parts becomes its
        /// argument, and an error while evaluating it is shown with alert. load builds htmlText
        /// from createReceipt, which the format script appended after this part defines, and puts
        /// it into the element with id contents through the browser's named-element global. When
        /// the format supplies no createReceipt, the call throws and the catch shows the error.
        /// </summary>
        const string RECEIPT_PART2 = "" +
                "\r\n" + ");" +
                "\r\n" + "}" +
                "\r\n" + "catch( e )" +
                "\r\n" + "{" +
                "\r\n" + "    alert(e.message);" +
                "\r\n" + "}" +
                "\r\n" + "" +
                // We need to store the results of createReceipt in a global data field
                // so that sendData can get it, this would be a lot easier in Android if the
                // arrays of receiptData were declared with "var" and then you could use
                // the standard Android JSONObj.get.
                "\r\n" + "var htmlText;" +
                "\r\n" + "function load()" +
                "\r\n" + "{" +
                "\r\n" + " \ttry" +
                "\r\n" + "   {" +
                "\r\n" + "        var head = '<html><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"><head></head><body>';" +
                "\r\n" + "        var tail = '</body></html>';" +
                "\r\n" + "        htmlText = head + createReceipt( receiptData ) + tail;" +
                "\r\n" + "        // This doesn't work because the function Native() is not defined by the time we get here." +
                "\r\n" + "        // The workaround for now is embedding a button at the top of the receipt" +
                "\r\n" + "        // sendData(htmlText); " +
                "\r\n" + "        " +
                "\r\n" + "        contents.innerHTML = htmlText;" +
                "\r\n" + "   }" +
                "\r\n" + " \tcatch( e )" +
                "\r\n" + "   {" +
                "\r\n" + "        alert(e.message);" +
                "\r\n" + "   }" +
                "\r\n" + "}" +
                "\r\n" + "" +
                "\r\n" + "</script>" +
                "\r\n" + "<script language=\"javascript\">" +
                "\r\n";

        /// <summary>
        /// Closes the format's script block, ends the head and adds the body. onload runs load()
        /// once the page has loaded, after every script block has run. The button calls
        /// saveReceipt(htmlText), which passes the rendered HTML to Native("dataCallback", ...); if
        /// it is pressed before load finishes, it passes undefined. Native is not defined in these
        /// scripts, so when the host page does not provide it, saveReceipt shows the error with
        /// alert instead.
        /// </summary>
        const string RECEIPT_PART3 = "" +
                "\r\n" + "</script>" +
                "\r\n" + "" +
                "\r\n" + "</HEAD>" +
                "\r\n" + "" +
                "\r\n" + "<BODY onload=load()>" +
                "\r\n    <div>" +
                "\r\n        <button id=\"buttonAction\" style=\"width: 100%; height: 60px\" onclick=\"saveReceipt(htmlText)\">Tap to proceed</button>" +
                "\r\n    </div>" +
                "\r\n<div id=\"contents\">" +
                "\r\n\tLoading this page should print a receipt" +
                "\r\n</div>" +
                "\r\n</OBJECT>" +
                "\r\n</BODY>" +
                "\r\n</HTML>";
    }
}
