/*
 * Runs one kind of sync exchange with the server; each subclass chooses the sync type, the table
 * names and the request and response types. PerformSync pauses polling and calls the subclass's
 * SyncTables. Any failure becomes a status code, which is published as a SyncUnsuccessful event.
 * DoSync, under a lock shared by every instance, fills syncParams from configuration and driver
 * options, posts the request, settles sent records and saves the response tables. Tables are found
 * by reflection: each request or response property typed as a list of a record class names a
 * handheld table, whose name is mapped to and from the server's name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Perform.Helpers;
using Ralbebex.Mobile.Communication.Perform.Link;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Perform.Services;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Communication.Perform.Sync
{
    public abstract class SyncBase
    {
        /// <summary>
        /// Raised by PublishSyncError for every result other than OK or cancellation; for Finalize
        /// syncs the arguments also carry a retry action.
        /// </summary>
        [Publishes("SyncUnsuccessful", typeof(EventHandler<MessageFailEventArgs>))]
        public event EventHandler<MessageFailEventArgs> SyncUnsuccessfulEvent;

        public ILoggerService Logger { get; private set; }
        /// <summary>
        /// Set true by the constructor; when cleared, PerformSync leaves polling stopped after the
        /// sync even when it was the one that stopped it.
        /// </summary>
        public bool RestartPolling { get; set; }

        /// <summary>
        /// Both services are resolved once per instance, at construction.
        /// </summary>
        protected IConfiguration Config { get; } = Resolver.Resolve<IConfiguration>();
        public IEventUtil EventUtil { get; } = Resolver.Resolve<IEventUtil>();

        protected readonly string classNamespace = "Ralbebex.Mobile.Communication.Perform.Records.";
        /// <summary>
        /// Static, so DoSync runs one at a time across all SyncBase instances and subclasses, not
        /// just per object.
        /// </summary>
        protected readonly static object syncLock = new object();
        /// <summary>
        /// Per instance; each Set*SyncParams step overwrites only its own fields, and any field a
        /// step skips keeps its earlier value.
        /// </summary>
        protected SearchParams syncParams = new SearchParams();

        /// <summary>
        /// Stays default until PerformSync stores the caller's token; CheckForCancellation treats a
        /// default token as never cancelled.
        /// </summary>
        protected CancellationToken cancellationToken;
        /// <summary>
        /// Hold the Base64 user name and the driver's password value; SetDriverSyncParams fills
        /// them and DoSync passes them to PostRequest separately from syncParams.
        /// </summary>
        string syncData1;
        string syncData2;

        protected bool trailerMappingEnabled;

        // tables added to the request, used to update their records after the response
        protected List<string> pendingRequestTables;

        /// <summary>
        /// Built once in the static constructor; GetTableName uses it to pull the record class name
        /// out of a list property type.
        /// </summary>
        protected static Regex listTableNameRegex;

        protected const string RecordSuffix = "Record";

        /// <summary>
        /// The one table whose server name isn't simply the handheld name minus RecordSuffix.
        /// </summary>
        protected const string HHVehicleEntryRecordTable = "VehicleEntryRecord";
        protected const string ServerVehicleRecordTable = "VehicleRecord";
    #region cross-platform code
        /// <summary>
        /// SyncType is read here through the derived override, so that override must not depend on
        /// state set in a subclass constructor, which hasn't run yet.
        /// </summary>
        public SyncBase()
        {
            RestartPolling = true;
            Logger = new T2020LoggerProxy(SyncType.ToString() + " sync");
        }

        public abstract List<string> GetSyncTableNames();
        public abstract T2020SyncType SyncType { get; }
        protected abstract PLRequest BuildPLRequest();
        protected abstract PLResponse BuildPLResponse(string xmlResp);
        protected abstract AefStatusCode SyncTables();

        public AefStatusCode PerformSync(CancellationToken token)
        {
            // Stored before any work so that CheckForCancellation calls made during SyncTables see
            // this token.
            cancellationToken = token;

            var pollService = Resolver.Resolve<IPollService>();
            var stoppedPolling = pollService.StopPolling();
            // Polling is restarted below only when StopPolling returned true here and
            // RestartPolling is still true.
            if (stoppedPolling) Logger.Information("polling disabled before 2020 sync");

            AefStatusCode statusCode;
            try
            {
                // Exceptions escaping SyncTables, including the OperationCanceledException from
                // CheckForCancellation, become a status code, so the polling restart and error
                // publishing still run.
                statusCode = SyncTables();
            }
            catch (Exception ex)
            {
                statusCode = ProcessException(ex);
            }

            if (stoppedPolling && RestartPolling)
            {
                pollService.StartPolling();
                Logger.Information("polling restarted after 2020 sync");
            }

            // Runs after polling is restarted, so event handlers see polling in its post-sync
            // state.
            PublishSyncError(statusCode);

            return statusCode;
        }

        /// <summary>
        /// General params are set first; the returned value comes only from the driver step.
        /// </summary>
        protected bool SetSyncParams()
        {
            SetGeneralSyncParams();
            return SetDriverSyncParams();
        }

        protected void SetGeneralSyncParams()
        {
            syncParams.DeviceType = GetDeviceType();
            syncParams.CenterNumber = Config.DeviceInfo.CenterKey;
            syncParams.DeviceSerialNumber = Config.DeviceInfo.DeviceId;
            syncParams.WGlnDeviceId = Config.DeviceInfo.DeviceId;
            syncParams.ClientId = Config.DeviceInfo.DeviceId;
            syncParams.PerformVersion = "19.06";
            // Falls back to the configured app version when the platform gives a null or empty
            // revision string.
            string rev = Resolver.Resolve<IPlatformSpecificService>().MLVersionFull();
            if (string.IsNullOrEmpty(rev)) rev = Config.ApplicationInfo.AppVersion;
            // For example, a revision of "R1" gives "MLX-R1 [2020-19.06]".
            syncParams.BuildNumber = "MLX-" + rev + " [2020-" + syncParams.PerformVersion + "]";
            // Sends the numeric culture identifier of the current culture, e.g. 1033 for en-US.
            syncParams.LocaleId = CultureInfo.CurrentCulture.LCID;
        }

        /// <summary>
        /// Prefers the configured OS version string. Only if that is null or empty does it check
        /// the platform flags, and it returns "UNKNOWN" when neither flag is set or no platform
        /// service resolves.
        /// </summary>
        protected string GetDeviceType()
        {
            var type = Resolver.Resolve<IConfiguration>()?.SystemInfo?.OSVersion;
            if (!string.IsNullOrEmpty(type)) return type;
            var core = Resolver.Resolve<IPlatformService>();
            if (core != null)
            {
                if (core.IsAndroid) return "Android";
                else if (core.IsIOS) return "iOS";
            }
            return "UNKNOWN";
        }

        /// <summary>
        /// Set the fields in <see cref='syncParams'/> that are specific to the driver and current route.
        /// </summary>
        /// <returns>If true, the driver options are ready and valid.</returns>
        protected bool SetDriverSyncParams()
        {
            var driverOptions = Resolver.Resolve<IDriverOptionsService>().GetDriverOptions();
            var result = true;

            // The user name is encoded here, while the password value is stored as given.
            syncData1 = EncodeData1(driverOptions.UserName);
            syncData2 = driverOptions.UserPassword;

            // AdminSync always reports "Driver"; other syncs report "Receiver" only for
            // receiver-only users.
            syncParams.HandheldRole = driverOptions.UserIsReceiverOnly && !(this is AdminSync) ? "Receiver" : "Driver";
            SetRouteSyncParams(driverOptions);

            return result;
        }

        /// <summary>
        /// Returns the Base64 of the UTF-8 bytes, e.g. "ab" gives "YWI="; a null name makes
        /// GetBytes throw, which yields an empty string.
        /// </summary>
        string EncodeData1(string str)
        {
            try { return Convert.ToBase64String(Encoding.UTF8.GetBytes(str)); }
            catch { return ""; }
        }

        /// <summary>
        /// Virtual so subclasses can change how route fields are set; AdminSync skips route numbers
        /// and vehicle id, leaving whatever syncParams already held.
        /// </summary>
        protected virtual void SetRouteSyncParams(DriverOptions options)
        {
            if (!(this is AdminSync))
            {
                // Route keys are comma-joined, e.g. keys 12 and 34 give "12,34"; receiver-only
                // users and drivers without templates send an empty string.
                if (options.HasRouteTemplates && !options.UserIsReceiverOnly)
                    syncParams.RouteNumbers = string.Join(",", options.RouteTemplateKeys);
                else
                    syncParams.RouteNumbers = "";
                syncParams.VehicleId = options.VehicleId;
            }

            // Trip date is written on every call, as an empty string when the feature is off, so a
            // value from an earlier call never lingers.
            if (Config.TripDateEnabled)
                syncParams.TripDate = options.TripDateAsString;
            else
                syncParams.TripDate = "";
        }

        /// <summary>
        /// Not called by SetSyncParams; ScheduleId comes from the resolved route's id, or 0 when no
        /// route resolves.
        /// </summary>
        protected void SetPostInitSyncParams()
        {
            var route = Resolver.Resolve<IRoute>();
            if (route != null)
                syncParams.ScheduleId = route.RouteId.ToInt();
            else
                syncParams.ScheduleId = 0;
        }
    #endregion

    #region table update methods
        public void ClearSyncTables(List<string> tableNames)
        {
            foreach (var tableName in tableNames)
                MemTableStore.getMemRecordStore(tableName).Clear();
        }

        /// <summary>
        /// Check to see if the current syncing task has been cancelled.
        /// </summary>
        /// <param name="info">Information to add to logs if the task has been cancelled.</param>
        /// <remarks>
        /// This is intended to be called at various points in the sync process
        /// to allow a timely stop to the sync if the client has requested such.
        /// </remarks>
        public void CheckForCancellation(string info)
        {
            // A default token can never be cancelled, so the first test just skips the check until
            // a real token has been supplied.
            if (cancellationToken != default(CancellationToken) &&
                cancellationToken.IsCancellationRequested)
            {
                Logger.Information("sync canceled " + info);
                // Throws OperationCanceledException, which ProcessException maps to
                // ERROR_MLX_SYNC_CANCELED, a code PublishSyncError does not publish.
                cancellationToken.ThrowIfCancellationRequested();
            }
        }
    #endregion

    #region sync protocols
        /// <summary>
        /// Perform a synchronization request as defined by <see cref='T2020SyncType'/>.
        /// </summary>
        protected AefStatusCode DoSync()
        {
            lock (syncLock)
            {
                Logger.Information("DoSync begin");
                // The Finalize flag is raised before any work and cleared in finally, so it is
                // lowered again whether the sync succeeds, fails or throws.
                if (SyncType == T2020SyncType.Finalize)
                    Resolver.Resolve<ISyncService>().FinalizeSyncInProgress = true;
                var result = AefStatusCode.OK;
                try
                {
                    // A false result skips the network call entirely and reports invalid params.
                    if (SetSyncParams())
                    {
                        if (SyncType == T2020SyncType.Admin)
                            Logger.Information("version: " + syncParams.BuildNumber);
                        syncParams.SyncType = SyncType.ToString();
                        // The subclass builds the request first; the shared search params and the
                        // server-named table list are attached afterwards, overwriting anything
                        // the subclass put in those two properties.
                        var plReq = BuildPLRequest();
                        plReq.SearchParams = syncParams;
                        plReq.RequestTables = BuildRequestTablesList();

                        var response = Resolver.Resolve<IPerformLinkMessenger>().PostRequest(syncData1, syncData2, plReq);
                        // Runs before the status check, so sent records are settled even when the
                        // server reports an error; UpdateSentRecords uses the updated table list
                        // to limit which tables are settled.
                        UpdateSentRecords(response.UpdatedTables);
                        if (response.StatusCode == AefStatusCode.OK)
                        {
                            // A response that can't be parsed or saved counts as a save failure
                            // rather than as an exception.
                            if (ProcessResponse(response.XmlResp) == false)
                                result = AefStatusCode.ERROR_MLX_SYNC_DATA_SAVE_FAILED;
                        }
                        else
                        {
                            result = response.StatusCode;
                        }
                    }
                    else
                    {
                        result = AefStatusCode.ERROR_MLX_INVALID_SYNC_PARAMS;
                        Logger.Error("invalid sync params");
                    }
                }
                catch (Exception ex)
                {
                    result = ProcessException(ex);
                }
                finally
                {
                    if (SyncType == T2020SyncType.Finalize)
                        Resolver.Resolve<ISyncService>().FinalizeSyncInProgress = false;
                }
                Logger.Information("DoSync complete");
                return result;
            }
        }

        /// <summary>
        /// Any exception from the subclass's parser or from saving is logged, and the method
        /// returns false.
        /// </summary>
        protected bool ProcessResponse(string xmlResp)
        {
            try
            {
                var plResp = BuildPLResponse(xmlResp);
                return SaveSyncResponseData(plResp);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "error deserializing response");
            }

            return false;
        }

        /// <summary>
        /// Cancellation gets its own code so that PublishSyncError can leave it out; every other
        /// exception type maps to ERROR_MLX_SYNC_EXCEPTION.
        /// </summary>
        protected AefStatusCode ProcessException(Exception ex)
        {
            if (ex is OperationCanceledException)
            {
                Logger.Information("canceled");
                return AefStatusCode.ERROR_MLX_SYNC_CANCELED;
            }
            Logger.Error(ex, "exception");
            return AefStatusCode.ERROR_MLX_SYNC_EXCEPTION;
        }
        protected void PublishSyncError(AefStatusCode statusCode)
        {
            // don't mention cancelled syncs
            if (statusCode != AefStatusCode.ERROR_MLX_SYNC_CANCELED && statusCode != AefStatusCode.OK)
            {
                // Pads the numeric enum value to four digits, e.g. a value of 12 gives "TW-0012".
                var statusCodeStr = "TW-" + ((int)statusCode).ToString("D4");
                Logger.Error(statusCodeStr + ": " + statusCode.ToString());
                // The message is null for codes that GetErrorMessage doesn't list.
                var args = new MessageFailEventArgs(statusCodeStr, GetErrorMessage(statusCode));
                if (SyncType == T2020SyncType.Finalize)
                {
                    // The retry reruns the whole PerformSync with a fresh token that can't be
                    // cancelled; a failed retry publishes another event with its own retry action.
                    args.RetryAction = () =>
                    {
                        Logger.Information("retry");
                        PerformSync(new CancellationToken());
                    };
                    args.IsFinalizeSync = true;
                }
                EventUtil.PublishEvent(this, SyncUnsuccessfulEvent, args);
            }
        }
        /// <summary>
        /// Covers the six codes that SyncStatusConverter maps from server statuses; the three login
        /// failures share one message.
        /// </summary>
        string GetErrorMessage(AefStatusCode statusCode)
        {
            switch (statusCode)
            {
                case AefStatusCode.ERROR_INVALID_CENTER: return GetString("T2020Sync_InvalidCenter");
                case AefStatusCode.ERROR_REVISION_MISMATCH: return GetString("T2020Sync_InvalidVersion");
                case AefStatusCode.ERROR_INVALID_USERNAME: return GetString("Login_PasswordInvalid");
                case AefStatusCode.ERROR_INVALID_PASSWORD: return GetString("Login_PasswordInvalid");
                case AefStatusCode.ERROR_USER_LOCKED_OUT: return GetString("Login_PasswordInvalid");
                case AefStatusCode.ERROR_NO_VEHICLE: return GetString("T2020Sync_NoVehicle");
                default: return null;
            }
        }
        string GetString(string rscId)
        {
            return Resolver.Resolve<ILocalizationService>().GetString(rscId, false);
        }

        /// <summary>
        /// Each response property whose type is a list of a record class is saved to the store of
        /// the same name. The first failing table stops the loop, and GUID/LUID maps are stored
        /// only when every table succeeded. Tables saved before a failure stay saved.
        /// </summary>
        protected bool SaveSyncResponseData(PLResponse plResp)
        {
            bool result = true;
            try
            {
                var guidLuidMaps = new List<GuidLuidMap>();
                foreach (PropertyInfo pi in plResp.GetType().GetProperties())
                {
                    string tableName = GetTableName(pi);
                    if (tableName != null)
                    {
                        Logger.Debug("Save sync plResp table: " + tableName);
                        // A null list, i.e. a table the response left out, is skipped and doesn't
                        // count as a failure.
                        IList recList = pi.GetValue(plResp) as IList;
                        if (recList != null)
                        {
                            result = SaveSyncResponseTable(tableName, recList, guidLuidMaps);
                            if (!result)
                                break;
                        }
                    }
                }
                if (result)
                    GuidLuidMapStore.SaveMaps(guidLuidMaps);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error processing " + GetType().Name + " response");
                result = false;
            }
            return result;
        }

        /// <summary>
        /// An empty list succeeds without touching the store, as does a list with no EMobileRecord
        /// items; a missing store is the only failure. Records from the server are upserted with
        /// status IS_OK.
        /// </summary>
        protected bool SaveSyncResponseTable(string tableName, IList recList, List<GuidLuidMap> guidLuidMaps)
        {
            if (recList.Count == 0)
                return true;

            Logger.Debug("SaveSyncResponseTable: " + tableName);

            var recordStore = MemTableStore.getMemRecordStore(tableName);
            if (recordStore != null)
            {
                GuidLuidMap guidLuidMap = null;
                // Every table except RouteRecord gets a map, keyed by the server's table name,
                // e.g. MessageRecord becomes Message.
                if (TableRequiresGuidLuidMap(tableName))
                {
                    guidLuidMap = new GuidLuidMap
                    {
                        TableName = GetServerTableName(tableName),
                        GuidLuidPairs = new List<GuidLuidPair>()
                    };
                }

                var recordList = new EMobileRecordList();
                foreach (var rec in recList)
                {
                    if (rec is EMobileRecord emr)
                    {
                        recordList.Add(emr);
                        if (guidLuidMap != null)
                        {
                            guidLuidMap.GuidLuidPairs.Add(new GuidLuidPair
                            {
                                Guid = emr.GetGuid(),
                                Luid = emr.GetLuid(),
                            });
                        }
                    }
                }
                if (recordList.Count > 0)
                {
                    recordStore.UpsertRecords(recordList, RecordStatus.IS_OK);
                    // Maps are only collected here; SaveSyncResponseData stores them after all
                    // tables are saved.
                    if (guidLuidMap != null)
                        guidLuidMaps.Add(guidLuidMap);
                }
                return true;
            }
            else
            {
                Logger.Error("SaveSyncResponseTable unable to get record store for " + tableName);
                return false;
            }
        }

        private bool TableRequiresGuidLuidMap(string tableName)
        {
            return tableName != "RouteRecord";
        }

        /// <summary>
        /// Resets pendingRequestTables, then fills each request list property whose table is in
        /// GetSyncTableNames and has records. A property is set, and its table recorded as pending,
        /// only when at least one record qualifies. A missing store stops the loop with false, but
        /// lists already attached stay attached and their records are already IS_UPLOADED.
        /// </summary>
        protected bool AddSyncRequestData(PLRequest plReq)
        {
            bool result = true;
            pendingRequestTables = new List<string>();
            var syncTableNames = new HashSet<string>(GetSyncTableNames());
            foreach (PropertyInfo pi in plReq.GetType().GetProperties())
            {
                string tableName = GetTableName(pi);
                if (tableName != null && syncTableNames.Contains(tableName))
                {
                    var recordStore = MemTableStore.getMemRecordStore(tableName);
                    if (recordStore != null)
                    {
                        if (recordStore.GetCount() > 0)
                        {
                            Logger.Debug("AddSyncRequestData table " + tableName);
                            // A new list of the property's own declared type is created so that it
                            // can be assigned back through the property setter.
                            if (Activator.CreateInstance(pi.PropertyType) is IList reqList)
                            {
                                AddSyncRequestTable(tableName, recordStore, reqList);
                                if (reqList.Count > 0)
                                {
                                    pi.SetMethod.Invoke(plReq, new object[] { reqList });
                                    pendingRequestTables.Add(tableName);
                                }
                            }
                        }
                    }
                    else
                    {
                        Logger.Error("LoadSyncRequestTable unable to get record store for " + tableName);
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }

        // Add NEW, IS_PERFORMED and IS_UPLOADED records to request list, set their status to IS_UPLOADED
        protected void AddSyncRequestTable(string tableName, SyncStoreInterface recordStore, IList reqList)
        {
            Logger.Debug("LoadSyncRequestTable: " + tableName);
            // Records with any other sync status are skipped; IS_UPLOADED ones are included, so
            // records sent earlier but never settled are sent again.
            foreach (EMobileRecord rec in recordStore)
            {
                switch (rec.GetSyncStatus())
                {
                    case RecordStatus.IS_NEW:
                    case RecordStatus.IS_PERFORMED:
                    case RecordStatus.IS_UPLOADED: break;
                    default: continue;
                }
                reqList.Add(rec);
            }

            if (reqList.Count > 0)
            {
                var recs = new EMobileRecordList(reqList);
                recordStore.UpsertRecords(recs, RecordStatus.IS_UPLOADED);
            }
        }

        /// <summary>
        /// Moves IS_UPLOADED records of the tables sent in this request to IS_OK. A null
        /// updatedTables settles every pending table. A non-null list settles only the pending
        /// tables it names, e.g. "VehicleRecord" matches VehicleEntryRecord and "Message" matches
        /// MessageRecord. Unsettled records stay IS_UPLOADED for the next request, and the pending
        /// list is then cleared.
        /// </summary>
        protected void UpdateSentRecords(List<UpdatedTable> updatedTables)
        {
            if (pendingRequestTables != null && pendingRequestTables.Count > 0)
            {
                var updatedTableNames = default(HashSet<string>);
                if (updatedTables != null)
                {
                    updatedTableNames = new HashSet<string>();
                    // Server names are converted back to handheld names so they can be compared
                    // with pendingRequestTables.
                    updatedTables.ForEach(ut => updatedTableNames.Add(GetHHTableName(ut.Name)));
                    Logger.Error("Sync error updatedTable list: " + string.Join(", ", updatedTableNames));
                }
                // check each pending update record sync status and update if needed
                foreach (string tableName in pendingRequestTables)
                {
                    if (updatedTableNames == null || updatedTableNames.Contains(tableName))
                    {
                        var recordStore = MemTableStore.getMemRecordStore(tableName);
                        if (recordStore != null)
                        {
                            var recordsToUpdateList = new EMobileRecordList();
                            foreach (EMobileRecord rec in recordStore)
                            {
                                if (rec.GetSyncStatus() == RecordStatus.IS_UPLOADED)
                                    recordsToUpdateList.Add(rec);
                            }
                            if (recordsToUpdateList.Count > 0)
                                recordStore.UpsertRecords(recordsToUpdateList, RecordStatus.IS_OK);
                        }
                    }
                }
                pendingRequestTables.Clear();
            }
        }

        /// <summary>
        /// Returns null for properties that aren't a generic List of a class in ScheduleRecord's
        /// namespace; e.g. List&lt;MessageRecord&gt; yields "MessageRecord".
        /// </summary>
        protected string GetTableName(PropertyInfo pi)
        {
            var match = listTableNameRegex.Match(pi.PropertyType.FullName);
            if (!match.Success) return null;
            return match.Groups[1].Value;
        }
        /// <summary>
        /// Takes the full name of List&lt;ScheduleRecord&gt;, cuts it just before ScheduleRecord,
        /// escapes [ and ., then appends (\w+), to capture the element's simple class name up to
        /// the assembly part. Any List of a class in that same namespace then matches.
        /// </summary>
        static SyncBase()
        {
            string pattern = typeof(List<ScheduleRecord>).FullName;
            int patternIndex = pattern.IndexOf("ScheduleRecord");
            listTableNameRegex = new Regex(pattern.Substring(0, patternIndex).Replace("[", "\\[").Replace(".", "\\.") + "(\\w+),.*");
        }
    #endregion

        /// <summary>
        /// Lists every sync table by server name, e.g. ScheduleRecord becomes Schedule, whether or
        /// not any records are being sent for it.
        /// </summary>
        public List<RequestTable> BuildRequestTablesList()
        {
            var table = new List<RequestTable>();
            foreach (string syncTableName in GetSyncTableNames())
                table.Add(new RequestTable { Name = GetServerTableName(syncTableName) });
            return table;
        }

        /// <summary>
        /// Convert the handheld table name to its matching server table name (backup, rename).
        /// </summary>
        /// <param name="hhTableName">The handheld corresponding name to convert from.</param>
        /// <returns>A server table name extracted from <paramref name="hhTableName"/>.</returns>
        protected string GetServerTableName(string hhTableName)
        {
            // Exact match comes first, since the suffix rule would give "VehicleEntry" rather than
            // "VehicleRecord"; names without the suffix pass through unchanged.
            if (hhTableName.Equals(HHVehicleEntryRecordTable))
                return ServerVehicleRecordTable;
            else if (hhTableName.EndsWith(RecordSuffix))
                return hhTableName.Remove(hhTableName.Length - RecordSuffix.Length);
            else
                return hhTableName;
        }

        /// <summary>
        /// Convert the server table name to its matching handheld name (backup, rename).
        /// </summary>
        /// <param name="serverTableName">The server corresponding name to convert from.</param>
        /// <returns>A handheld table name extracted from <paramref name="serverTableName"/>.</returns>
        protected string GetHHTableName(string serverTableName)
        {
            // Inverse of GetServerTableName for the names it produces; a handheld name without the
            // suffix would not round-trip, since the suffix is added here to every other name.
            if (serverTableName.Equals(ServerVehicleRecordTable))
                return HHVehicleEntryRecordTable;
            else
                return serverTableName + RecordSuffix;
        }

        public void ShowSyncSummary(T2020SyncType syncType)
        {
            var outputStrings = new List<string>();
            // Pads the table name left-aligned to 25 characters and the count right-aligned to 7.
            string line = "{0,-25} {1,7}";
            outputStrings.Add("");
            outputStrings.Add(syncType.ToString() + " Summary =================================");
            outputStrings.Add(string.Format(line, "Table name", "Records"));
            outputStrings.Add(string.Format(line, "--------------------", "-------"));
            foreach (string tableName in GetSyncTableNames())
            {
                var recordStore = MemTableStore.getMemRecordStore(tableName);
                outputStrings.Add(string.Format(line, tableName, recordStore.GetCount()));
            }
            Logger.Information(string.Join("\n", outputStrings.ToArray()));
        }

        public bool IsReconcileSync
        {
            // Stored in syncParams as a byte; no Set*SyncParams method writes it, so the value
            // persists across syncs of this instance.
            get { return syncParams.IsReconcileSync.ToBool(); }
            set { syncParams.IsReconcileSync = value.ToByte(); }
        }
    }
}
