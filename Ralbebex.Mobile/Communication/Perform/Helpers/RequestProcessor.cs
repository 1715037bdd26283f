/*
 * Queues requests from the app and runs them one at a time on a single background task, where each
 * is serialized, logged and sent by command to a sync run, a ScheduleManager update or an event.
 * SubmitRequest feeds two blocking queues: polls go to a poll queue that holds at most one waiting
 * item, and all other requests go to a primary queue. The first submission starts the consumer
 * loop. Sync handlers take a token from one shared ReusableCancellationTokenSource, which
 * end-of-trip and route-abandon notifications cancel and which ProcessRequest releases after each
 * request. Responses reach listeners on the CommMessageReceived topic as MessageEventArgs carrying
 * the command, the request body and the response body.
 */
using System;
using Unity;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using GARVEVEX.Foundation.Core.UnityExt;

using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Perform.Services;
using GARVEVEX.Foundation.Core.Interfaces;
using System.Threading;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Communication.Perform.Sync;
using GARVEVEX.Foundation.Core.Extensions;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Helpers;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using System.Linq;
using Ralbebex.Mobile.Core.Interfaces.Models;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    public class RequestProcessor
    {
        /// <summary>
        /// Pairs a request with the Type that ProcessRequest passes to WGlnCommHelper.SerializeBody
        /// when it builds the request body that is logged and published.
        /// </summary>
        internal class RequestInfo
        {
            internal Type Type { get; set; }
            internal IRequest Request { get; set; }

            internal RequestInfo(Type type, IRequest request)
            {
                Type = type;
                Request = request;
            }
        }

        /// <summary>
        /// The parameterless BlockingCollection uses a ConcurrentQueue, so items leave in the order
        /// they were added. Clear drains items with TryTake until Count is zero; if the consumer
        /// takes an item at the same moment, TryTake returns false and the loop checks Count again.
        /// </summary>
        internal class RequestQueue : BlockingCollection<RequestInfo>
        {
            internal void Clear()
            {
                while (this.Count > 0)
                {
                    RequestInfo info;
                    this.TryTake(out info);
                }
            }
        }

        /// <summary>
        /// Set by Unity property injection. Container must be assigned before ScheduleManager,
        /// DriverLocationManager or any handler is used, since they resolve and build up objects
        /// through it.
        /// </summary>
        [Dependency]
        public IUnityContainer Container { get; set; }

        /// <summary>
        /// PublishEvent and ProcessCompleteReq overwrite this with a fresh Container.Resolve result
        /// before each use.
        /// </summary>
        [Dependency]
        public IEventUtil EventUtil { get; set; }

        [Dependency]
        public IConfiguration Config { get; set; }

        [Dependency]
        public IDatabaseService DbService { get; set; }

        [Dependency]
        public IRoutingService RoutingService { get; set; }

        [Dependency]
        public IPollService PollService { get; set; }

        /// <summary>
        /// Both queues in the order they are passed to TakeFromAny, with primaryQ first.
        /// </summary>
        private RequestQueue[] queueArr;
        private RequestQueue primaryQ = new RequestQueue();
        /// <summary>
        /// Holds at most one waiting poll: SubmitRequest drops a new poll while one is queued, and
        /// CancelPendingSync empties it.
        /// </summary>
        private RequestQueue pollQ = new RequestQueue();
        /// <summary>
        /// Only ever set to true, and only under isStartedLock, so each instance starts exactly one
        /// consumer loop.
        /// </summary>
        private bool isStarted;
        private object isStartedLock = new object();

        /// <summary>
        /// Shared by every sync handler. GetToken supplies the token for a request, Cancel from
        /// CancelPendingSync or OnAbandonRoute signals it, and ProcessRequest calls Release once
        /// the dispatch switch returns.
        /// </summary>
        ReusableCancellationTokenSource _syncCancelTokenSource = new ReusableCancellationTokenSource();
        private ReusableCancellationTokenSource SyncCancelTokenSource { get { return _syncCancelTokenSource; } }

        ScheduleManager _scheduleManager;
        /// <summary>
        /// Built on first access through Container.BuildUp so that its own dependencies are
        /// injected. ProcessRequestRouteReq clears it but keeps the same instance.
        /// </summary>
        protected ScheduleManager ScheduleManager
        {
            get
            {
                if (_scheduleManager == null)
                {
                    _scheduleManager = Container.BuildUp<ScheduleManager>(new ScheduleManager());
                }

                return _scheduleManager;
            }
        }

        DriverLocationManager _driverLocationManager;
        protected DriverLocationManager DriverLocationManager
        {
            get
            {
                if (_driverLocationManager == null)
                {
                    _driverLocationManager = Container.BuildUp<DriverLocationManager>(new DriverLocationManager());
                }

                return _driverLocationManager;
            }
        }

        /// <summary>
        /// Each instance gets its own logger proxy. The property has no setter, so injection cannot
        /// replace it.
        /// </summary>
        public ILoggerService Logger { get; } = new T2020LoggerProxy();
        /// <summary>
        /// Set to DateTime.Now after a successful login, initial, OTA, finalize or update sync.
        /// Vehicle, route-verify and arrival OTA syncs leave it unchanged.
        /// </summary>
        public DateTime LastSyncTime { get; set; }

        /// <summary>
        /// Registers the IPerformLinkMessenger singleton in Resolver on every construction. Field
        /// initializers have already created both queues when the constructor body runs, so
        /// queueArr holds the live instances.
        /// </summary>
        public RequestProcessor()
        {
            Resolver.RegisterSingleton<IPerformLinkMessenger, PerformLinkMessenger>();
            this.queueArr = new RequestQueue[] { primaryQ, pollQ };
        }

        /// <summary>
        /// The poll command in the same integer-string form as request.Cmd, so SubmitRequest can
        /// pick out polls by plain string comparison.
        /// </summary>
        private string pollCommand = CommandsUtil.ToIntString(Commands.Poll);

        /// <summary>
        /// Can be called from any thread. It returns as soon as the request is queued, and the work
        /// itself runs later on the background loop.
        /// </summary>
        public void SubmitRequest(Type type, IRequest request)
        {
            var cmd = CommandsUtil.Parse(request.Cmd);
            // For end of trip, any queued poll is cleared and the shared token is cancelled before
            // the end-of-trip request is itself queued.
            if (Commands.EndofTrip == cmd)
                CancelPendingSync();

            Logger.Information($"enqueue {cmd} request");

            // Polls coalesce. If three polls are submitted while a long sync runs, only the first
            // is kept and the other two are logged as discarded. A poll that is already executing
            // does not count, because TakeFromAny has removed it from pollQ.
            if (pollCommand == request.Cmd)
            {
                if (pollQ.Count == 0)
                    pollQ.Add(new RequestInfo(type, request));
                else
                    Logger.Information($"discard {cmd} request");
            }
            else
            {
                // Non-poll requests are never dropped; they queue in submission order.
                primaryQ.Add(new RequestInfo(type, request));
            }

            // Called on every submit, but only the first call starts the loop.
            StartProcessingTask();
        }

        /// <summary>
        /// Cancels the shared token when the route is abandoned. Unlike CancelPendingSync, it
        /// leaves any queued poll in place.
        /// </summary>
        [SimpleEventBroker.SubscribesTo("AbandonRoute")]
        public void OnAbandonRoute(object sender, EventArgs e)
        {
            this.SyncCancelTokenSource.Cancel();
        }

        /// <summary>
        /// Does nothing harmful when nothing is pending. The log line is written only when Cancel
        /// reports that it cancelled something.
        /// </summary>
        public void CancelPendingSync()
        {
            this.pollQ.Clear();

            bool wasCanceled = this.SyncCancelTokenSource.Cancel();
            if (wasCanceled)
            {
                Logger.Information($"cancel pending sync");
            }
        }

        /// <summary>
        /// Starts the consumer on the thread pool through Task.Factory.StartNew. The loop never
        /// exits: each pass blocks in ProcessNextRequest until a request arrives, and any exception
        /// from a request is logged, so the next request still runs.
        /// </summary>
        protected void StartProcessingTask()
        {
            lock(isStartedLock)
            {
                if (!isStarted)
                {
                    isStarted = true;

                    Task.Factory.StartNew(new Action(() =>
                    {
                        Logger.Information($"start processing task");
                        while (true)
                        {
                            try
                            {
                                Logger.Information($"awaiting next request");
                                ProcessNextRequest();
                            }
                            catch (TaskCanceledException)
                            {
                                // A cancelled request is logged as information, apart from other
                                // errors, which are logged as errors.
                                Logger.Information($"request canceled");
                            }
                            catch (Exception ex)
                            {
                                Logger.Error(ex, "error processing request");
                            }
                        }
                    }));
                }
            }
        }

        /// <summary>
        /// Blocks until either queue has an item and takes exactly one request per call; primaryQ
        /// is first in the array passed to TakeFromAny.
        /// </summary>
        protected void ProcessNextRequest()
        {
            RequestInfo reqInfo = null;
            BlockingCollection<RequestInfo>[] bcArr = this.queueArr;
            RequestQueue.TakeFromAny(bcArr, out reqInfo);

            // process the pending request
            if (reqInfo != null)
            {
                var cmd = Communication.Enums.CommandsUtil.Parse(reqInfo.Request.Cmd);
                Logger.Information($"process {cmd} request");

                ProcessRequest(reqInfo.Type, reqInfo.Request);
            }
        }

        /// <summary>
        /// Serializes and logs the request, then dispatches on the parsed command. Login,
        /// RequestRoute, Poll, EndofTrip, Complete, Reconcile, VehicleChange and RouteVerify get
        /// the shared token. Accept/Reject and text messages fetch their own token for the OTA sync
        /// they trigger.
        /// </summary>
        protected void ProcessRequest(Type type, IRequest request)
        {
            var cmd = CommandsUtil.Parse(request.Cmd);

            // reqBody is not sent from here; it is handed to the handlers and included in any
            // MessageEventArgs they publish.
            var reqBody = WGlnCommHelper.SerializeBody(type, request);
            LogOutboundMessage(reqBody);

            switch (cmd)
            {
                case Commands.DeviceConnectReq:
                    // Requests are cast with as, so a request whose runtime type does not match
                    // its command reaches the handler as null.
                    ProcessDeviceConnectReq(cmd, reqBody, request as DeviceConnectRequest);
                    break;

                case Commands.SyncReq:
                    ProcessSyncReq(cmd, reqBody, request as SyncRequest);
                    break;

                case Commands.Login:
                    ProcessLoginReq(cmd, reqBody, request as LoginRequest, SyncCancelTokenSource.GetToken());
                    break;

                case Commands.RequestRoute:
                    ProcessRequestRouteReq(cmd, reqBody, request as RequestRouteRequest, SyncCancelTokenSource.GetToken());
                    break;

                case Commands.Poll:
                    ProcessPollReq(cmd, reqBody, request as PollRequest, SyncCancelTokenSource.GetToken());
                    break;

                case Commands.EndofTrip:
                    ProcessEndofTripReq(cmd, reqBody, request as BaseRouteRequest, SyncCancelTokenSource.GetToken());
                    break;

                case Commands.Logout:
                    ProcessLogoutReq(cmd, reqBody, request as LogoutRequest);
                    break;

                // Reconcile-stop shares the miss handler, and both are cast to MissStopRequest.
                case Commands.MissStop:
                case Commands.ReconcileStop:
                    ProcessMissReq(cmd, reqBody, request as MissStopRequest);
                    break;

                case Commands.OnSkip:
                    ProcessSkipReq(cmd, reqBody, request as StatusMessageBaseRequest);
                    break;

                case Commands.Complete:
                    ProcessCompleteReq(cmd, reqBody, request as CompleteStopRequest, SyncCancelTokenSource.GetToken());
                    break;

                case Commands.En_Route:
                    ProcessEnrouteReq(cmd, reqBody, request as StatusMessageBaseRequest);
                    break;

                case Commands.Arrive:
                    ProcessArriveReq(cmd, reqBody, request as ArriveStopRequest);
                    break;

                case Commands.Reconcile:
                    ProcessReconcile(cmd, reqBody, request as ReconcileRequest, SyncCancelTokenSource.GetToken());
                    break;

                case Commands.DepartStop:
                    ProcessDepartStopReq(cmd, reqBody, request as DepartStopRequest);
                    break;

                case Commands.Void:
                    ProcessVoidReq(cmd, reqBody, request as StatusMessageBaseRequest);
                    break;

                case Commands.OffClock:
                    ProcessOffClockReq(cmd, reqBody, request as OffClockRequest);
                    break;

                case Commands.DriverActivity:
                    ProcessDriverActivityReq(cmd, reqBody, request as DriverActivityRequest);
                    break;

                case Commands.WGlnGPSReq:
                    ProcessGpsReq(cmd, reqBody, request as TrackingGpsRequest);
                    break;

                case Commands.GroupStops:
                    ProcessGroupStopsReq(cmd, reqBody, request as GroupStopsRequest);
                    break;

                case Commands.UngroupStop:
                    ProcessUngroupStopReq(cmd, reqBody, request as UngroupStopRequest);
                    break;

                case Commands.VehicleChange:
                    ProcessVehicleChangeReq(cmd, reqBody, request as VehicleChangeRequest, SyncCancelTokenSource.GetToken());
                    break;

                case Commands.ConfirmLoad:
                    ProcessConfirmLoadReq(cmd, reqBody, request as ConfirmLoadRequest);
                    break;

                case Commands.RouteVerify:
                    ProcessRouteVerifyReq(cmd, reqBody, request as RouteVerifyRequest, SyncCancelTokenSource.GetToken());
                    break;

                case Commands.AdHocPayment:
                    ProcessAdHocPaymentReq(cmd, reqBody, request as AdHocPaymentRequest);
                    break;

                // Accept and reject share one handler, which receives the command so it can tell
                // them apart.
                case Commands.AcceptStop:
                case Commands.RejectStop:
                    ProcessAcceptOrRejectStop(cmd, reqBody, request as StatusMessageBaseRequest);
                    break;

                case Commands.StartTrip:
                    ProcessStartTripReq(cmd, reqBody, request as StartTripRequest);
                    break;

                case Commands.ManageStop:
                    ProcessManageStopReq(cmd, reqBody, request as ManageStopRequest);
                    break;

                case Commands.StopResequence:
                    ProcessStopReseqReq(cmd, reqBody, request as IStopResequenceRequest);
                    break;

                case Commands.TransferStopsOut:
                    ProcessTransferredStopsOutReq(cmd, reqBody, request as MissStopRequest);
                    break;

                case Commands.TransferStopsIn:
                    ProcessTransferredStopsInReq(cmd, reqBody, request as TransferStopsInRequest);
                    break;

                case Commands.PaymentsReconcile:
                    ProcessPaymentsReconcileReq(cmd, reqBody, request as PaymentsReconcileRequest);
                    break;

                case Commands.WGlnImageRequest:
                    ProcessImageReq(cmd, reqBody, request as ImageRequest);
                    break;

                case Commands.WGlnAck:
                    ProcessAckRequest(cmd, reqBody, request as AckRequest);
                    break;

                case Commands.WGlnTextMessage:
                    ProcessTextMessageRequest(cmd, reqBody, request as TextMessageRequest);
                    break;

                case Commands.ReceiptDataReady:
                    ProcessReceiptDataReadyRequest();
                    break;

                // Unknown commands are logged and dropped, and the token is still released
                // afterwards.
                default:
                    Logger.Warning($"command '{cmd}' not handled by RequestProcessor");
                    break;
            }

            // release the token after processing the request
            SyncCancelTokenSource.Release();
        }

        /// <summary>
        /// Device connect and sync requests are passed as typed objects to the communicator
        /// registered as WGlnCommunicator, with false as the second SendMessage argument. Nothing
        /// is published here.
        /// </summary>
        private void ProcessDeviceConnectReq(Commands cmd, string reqBody, DeviceConnectRequest req)
        {
            ICommunicator comm = Container.Resolve<ICommunicator>("WGlnCommunicator");
            comm.SendMessage<DeviceConnectRequest>(req, false);
        }

        private void ProcessSyncReq(Commands cmd, string reqBody, SyncRequest req)
        {
            var comm = Container.Resolve<ICommunicator>("WGlnCommunicator");
            comm.SendMessage<SyncRequest>(req, false);
        }

        /// <summary>
        /// Saves the credentials, runs an admin sync if one is asked for, and on OK status updates
        /// schedule state and publishes a login response. loginTime is captured before the sync, so
        /// OnLogin gets both the login moment and the time after the sync ends. With SyncRequired
        /// false the status stays OK, so the response is still built and LastSyncTime is still set.
        /// </summary>
        private void ProcessLoginReq(Commands cmd, string reqBody, LoginRequest request, CancellationToken token)
        {
            var loginTime = DateTime.Now;

            var deviceInfo = Container.Resolve<IDeviceInfo>();
            SaveUserName(request.Id, deviceInfo.DriverPassword);

            AefStatusCode syncStatusCode = AefStatusCode.OK;
            bool doSync = request.SyncRequired;

            if (doSync)
            {
                AdminSync syncObj = Container.BuildUp<AdminSync>(new AdminSync());
                syncStatusCode = syncObj.PerformSync(token);
            }

            // A failed admin sync publishes nothing, so no login response is produced for this
            // request.
            if (AefStatusCode.OK == syncStatusCode)
            {
                LastSyncTime = DateTime.Now;
                ScheduleManager.OnLogin(loginTime, DateTime.Now);

                var builder = Container.BuildUp<LoginResponseBuilder>(new LoginResponseBuilder());
                var msgBodyStr = builder.BuildResponse(request, doSync);

                PublishEvent(cmd, reqBody, msgBodyStr);
            }
        }

        /// <summary>
        /// True when lastValue is null or empty, or differs by ordinal comparison. (null, "a") and
        /// ("a", "b") give true, ("a", "a") gives false, and (null, null) gives true.
        /// </summary>
        private bool LastValueNotEqual(string lastValue, string value)
        {
            return string.IsNullOrEmpty(lastValue) || !string.Equals(lastValue, value);
        }

        /// <summary>
        /// Overwrites the stored driver options with the new user name and a SHA1 hash of the
        /// password, and blanks UserId. The caller passes IDeviceInfo.DriverPassword as the
        /// password, not a value from the login request.
        /// </summary>
        void SaveUserName(string userName, string password)
        {
            var driverOptionsService = Container.Resolve<IDriverOptionsService>();
            var driverOptions = driverOptionsService.GetDriverOptions();
            driverOptions.UserName = userName;
            driverOptions.UserPassword = Crypto.CalculateSHA1(password);
            driverOptions.UserId = "";
            driverOptionsService.SaveDriverOptions(driverOptions);
        }

        private void ProcessRequestRouteReq(Commands cmd, string reqBody, RequestRouteRequest request, CancellationToken token)
        {
            // clear guid caches from previous sync
            FieldDataMap.Clear();
            ReconcileMobileFormDataMap.Clear();
            StopInfoManager.Clear();
            RouteInfoManager.Clear();
            GuidToLuidMap.Clear();
            ScheduleManager.Clear();

            // If InitSync fails, the caches stay empty and nothing is published. On OK,
            // ScheduleManager is told even if cancellation comes later. The response is built and
            // published only while the token is not cancelled, which is checked both before and
            // after building.
            var syncObj = Container.BuildUp<InitSync>(new InitSync());
            var statusCode = syncObj.PerformSync(token);
            if (AefStatusCode.OK == statusCode)
            {
                LastSyncTime = DateTime.Now;
                ScheduleManager.OnInitSyncSuccess();

                if (!token.IsCancellationRequested)
                {
                    var builder = Container.BuildUp<RouteResponseBuilder>(new RouteResponseBuilder());
                    var msgBody = builder.BuildResponse(request);
                    if (!token.IsCancellationRequested)
                    {
                        PublishEvent(cmd, reqBody, msgBody);
                    }
                }
            }
        }

        /// <summary>
        /// The AdHocDepotRouteUpdate context turns a poll into an update sync that does not restart
        /// polling and publishes even without a response body. Any other context runs the OTA sync.
        /// </summary>
        private void ProcessPollReq(Commands cmd, string reqBody, PollRequest req, CancellationToken token)
        {
            if (req.Context == "AdHocDepotRouteUpdate")
            {
                this.PerformUpdateSync(cmd, reqBody, token, isAdHocDepotUpdateSync: true);
            }
            else
            {
                this.ProcessOTAReq(cmd, reqBody, req, token);
            }
        }

        /// <summary>
        /// Runs an OTA sync and, on OK, publishes its response, falling back to a
        /// PollResponseBuilder response when the sync returned no body. Any exception thrown
        /// inside, including a cancellation exception, is logged here and never reaches the
        /// consumer loop. The accept/reject and text-message handlers also call it, with a null
        /// reqBody.
        /// </summary>
        private void ProcessOTAReq(Commands cmd, string reqBody, PollRequest req, CancellationToken token)
        {
            try
            {
                Logger.Information("Begin OTA Sync");
                var syncObj = Container.BuildUp<OTASync>(new OTASync(true));
                var statusCode = syncObj.PerformSync(token);
                if (AefStatusCode.OK == statusCode)
                {
                    LastSyncTime = DateTime.Now;

                    var msgBodyStr = syncObj.RespBody;
                    if (null == msgBodyStr)
                    {
                        var msgBuilder = new PollResponseBuilder(Container);
                        msgBodyStr = msgBuilder.BuildResponse(req, statusCode);
                    }

                    // update stop.Is2020ServerSynced
                    RecordStore<ScheduleEntryRecord> SchedEntryStore = MemTableStore.getRecordStore<ScheduleEntryRecord>();
                    // Marks finished non-depot stops as server-synced when their schedule entry
                    // record, looked up by StopId as guid or luid, has syncStatus 1. Stops with no
                    // record or another status keep their current flag, which is never cleared
                    // here.
                    Container.Resolve<IRoute>().ServicedTrip.Stops
                        .Where(s => s.HasFinalStatus && !s.IsDepot)
                        .ForEach(stop =>
                        {
                            if (SchedEntryStore.GetRecordByGuidOrLuid(stop.StopId)?.syncStatus == 1)
                            {
                                stop.Is2020ServerSynced = true;
                            }
                        });

                    PublishEvent(cmd, reqBody, msgBodyStr);

                    // Incoming text messages are handled only after the poll response has been
                    // published.
                    var textMessageHelper = Resolver.Resolve<TextMessageHelper>();
                    textMessageHelper.HandleIncommingMessages();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "error processing OTA sync");
            }
        }

        /// <summary>
        /// GPS requests publish no response; they only create a driver-location record through the
        /// lazily built DriverLocationManager.
        /// </summary>
        private void ProcessGpsReq(Commands cmd, string reqBody, TrackingGpsRequest req)
        {
            DriverLocationManager.CreateDriverLocation(req);
        }

        /// <summary>
        /// Logs the whole response body, then wraps the command, request body and response body in
        /// one MessageEventArgs.
        /// </summary>
        protected void PublishEvent(Commands cmd, string reqBody, string respBody)
        {
            Logger.Information("publish " + cmd.ToString() + ": " + respBody);

            var wGlnEvent = new MessageEventArgs(cmd, reqBody, respBody);
            PublishEvent(wGlnEvent);
        }

        /// <summary>
        /// Listeners subscribe through the event broker topic CommMessageReceived.
        /// </summary>
        [SimpleEventBroker.Publishes("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
        public event EventHandler<MessageEventArgs> MessageReceivedEvent;

        /// <summary>
        /// Virtual, so subclasses can change how events are published. Login responses pass through
        /// AutoAdminSync first, which returns true, so every event is published. EventUtil is
        /// resolved again from Container before each publish, replacing the injected value.
        /// </summary>
        protected virtual void PublishEvent(MessageEventArgs wGlnEvent)
        {
            bool doPubish = true;
            if (wGlnEvent.Command == Commands.Login)
            {
                doPubish = AutoAdminSync();
            }

            if (doPubish)
            {
                EventUtil = Container.Resolve<IEventUtil>();
                EventUtil.PublishEvent<MessageEventArgs>(this, MessageReceivedEvent, wGlnEvent);
            }
        }

        /// <summary>
        /// Updates schedule state, then runs FinalizeSync with the token this request was given.
        /// When the request was queued, SubmitRequest had already cleared pollQ and cancelled the
        /// shared source. Nothing is published, and errors are logged and not rethrown.
        /// </summary>
        private void ProcessEndofTripReq(Commands cmd, string reqBody, BaseRouteRequest req, CancellationToken token)
        {
            try
            {
                ScheduleManager.OnEndOfTrip();

                var syncObj = Container.BuildUp<FinalizeSync>(new FinalizeSync(true));
                var statusCode = syncObj.PerformSync(token);
                if (AefStatusCode.OK == statusCode)
                {
                    LastSyncTime = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "error processing end-of-trip");
            }
        }

        /// <summary>
        /// Raised by ProcessCompleteReq just before its reconcile update sync.
        /// </summary>
        [SimpleEventBroker.Publishes("DepartureReconcileSync")]
        public event EventHandler DepartureReconcileSyncEvent;

        /// <summary>
        /// Raised when a ReceiptDataReady request is processed; it carries no data.
        /// </summary>
        [SimpleEventBroker.Publishes("ReceiptDataReady")]
        public event EventHandler ReceiptDataReadyEvent;

        /// <summary>
        /// Builds the logout response and publishes it at once; no sync runs and no token is used.
        /// </summary>
        private void ProcessLogoutReq(Commands cmd, string reqBody, LogoutRequest req)
        {
            var builder = new LogoutResponseBuilder(this.Container);
            var msgBodyStr = builder.BuildResponse(req);

            PublishEvent(cmd, reqBody, msgBodyStr);
        }

        protected bool AutoAdminSync()
        {
            return true; // always true now!
        }

        /// <summary>
        /// This and the stop-status handlers below pass the request to ScheduleManager and publish
        /// nothing. An exception thrown there reaches the consumer loop's catch.
        /// </summary>
        private void ProcessSkipReq(Commands cmd, string reqBody, StatusMessageBaseRequest req)
        {
            ScheduleManager.OnSkip(req);
        }

        private void ProcessMissReq(Commands cmd, string reqBody, MissStopRequest req)
        {
            ScheduleManager.OnMiss(req);
        }

        private void ProcessDepartStopReq(Commands cmd, string reqBody, DepartStopRequest req)
        {
            ScheduleManager.OnDepartStop(req);
        }

        private void ProcessVoidReq(Commands cmd, string reqBody, StatusMessageBaseRequest req)
        {
            ScheduleManager.OnVoid(req);
        }

        /// <summary>
        /// Runs OnComplete, then, if the stop needs a reconcile sync, raises
        /// DepartureReconcileSyncEvent and runs an update sync on this thread before the next
        /// queued request is taken. Exceptions from either step are logged here.
        /// </summary>
        private void ProcessCompleteReq(Commands cmd, string reqBody, CompleteStopRequest req, CancellationToken token)
        {
            try
            {
                ScheduleManager.OnComplete(req);

                // kick off an immediate update sync if the stop requires a reconcile sync
                if (ScheduleManager.StopRequiresReconcileSync(req.StopId))
                {
                    EventUtil = Container.Resolve<IEventUtil>();
                    EventUtil.PublishEvent(this, DepartureReconcileSyncEvent);

                    PerformUpdateSync(cmd, reqBody, token);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "error processing stop complete");
            }
        }

        /// <summary>
        /// Runs UpdateSync flagged as a reconcile sync, with RestartPolling false only for the ad
        /// hoc depot update. On OK it publishes under the caller's command: always when there is a
        /// body, and with a null body only in the ad hoc case. So a completed stop whose sync
        /// returned no body publishes nothing.
        /// </summary>
        private void PerformUpdateSync(Commands cmd, string reqBody, CancellationToken token, bool isAdHocDepotUpdateSync = false)
        {
            try
            {
                var syncObj = Container.BuildUp<UpdateSync>(new UpdateSync());
                syncObj.IsReconcileSync = true;
                syncObj.RestartPolling = !isAdHocDepotUpdateSync;

                var statusCode = syncObj.PerformSync(token);
                if (AefStatusCode.OK == statusCode)
                {
                    LastSyncTime = DateTime.Now;
                    if (syncObj.RespBody != null || isAdHocDepotUpdateSync)
                    {
                        PublishEvent(cmd, reqBody, syncObj.RespBody);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "error during update sync");
            }
        }

        private void ProcessEnrouteReq(Commands cmd, string reqBody, StatusMessageBaseRequest req)
        {
            ScheduleManager.OnEnroute(req);
        }

        private void ProcessArriveReq(Commands cmd, string reqBody, ArriveStopRequest req)
        {
            ScheduleManager.OnArrive(req);
        }

        /// <summary>
        /// Does not go through the queue: it runs on the caller's thread and takes its token from
        /// the shared source, so CancelPendingSync and OnAbandonRoute can cancel it. It sets
        /// neither LastSyncTime nor any event.
        /// </summary>
        internal void PerformArrivalOTASync()
        {
            try
            {
                Logger.Information("Begin Arrival OTA Sync");
                var syncObj = Container.BuildUp<ArrivalOTASync>(new ArrivalOTASync());
                var statusCode = syncObj.PerformSync(SyncCancelTokenSource.GetToken());
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "error processing Arrival OTA Sync");
            }
        }

        /// <summary>
        /// Schedule-only reconcile; exceptions are logged here rather than passed on to the loop.
        /// </summary>
        private void ProcessReconcile(Commands cmd, string reqBody, ReconcileRequest req, CancellationToken token)
        {
            try
            {
                ScheduleManager.OnReconcile(req);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "error processing reconcile");
            }
        }

        private void ProcessOffClockReq(Commands cmd, string reqBody, OffClockRequest request)
        {
            ScheduleManager.OnOffClock(request);
        }

        private void ProcessDriverActivityReq(Commands cmd, string reqBody, DriverActivityRequest request)
        {
            this.ScheduleManager.OnDriverActivity(request);
        }

        private void ProcessGroupStopsReq(Commands cmd, string reqBody, GroupStopsRequest req)
        {
            ScheduleManager.OnGroupStopsReq(req);
        }

        private void ProcessUngroupStopReq(Commands cmd, string reqBody, UngroupStopRequest req)
        {
            ScheduleManager.OnUngroupStopReq(req);
        }

        /// <summary>
        /// The schedule update runs outside the try, so its exceptions go to the consumer loop and
        /// skip VehicleSync. A failure in the sync itself is only logged, and nothing is published.
        /// </summary>
        private void ProcessVehicleChangeReq(Commands cmd, string reqBody, VehicleChangeRequest req, CancellationToken token)
        {
            ScheduleManager.OnVehicleChangeReq(req);

            // perform an immediate sync to update database
            try
            {
                var syncObj = Container.BuildUp<Sync.VehicleSync>(new Sync.VehicleSync());
                var statusCode = syncObj.PerformSync(token);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "error processing vehicle sync");
            }
        }

        /// <summary>
        /// Publishes a response whatever the sync status, which is handed to
        /// RouteVerifyResponseBuilder. LastSyncTime is not changed.
        /// </summary>
        private void ProcessRouteVerifyReq(Commands cmd, string reqBody, RouteVerifyRequest req, CancellationToken token)
        {
            try
            {
                var syncObj = Container.BuildUp<RouteVerifySync>(new RouteVerifySync(req.RouteNames));
                var statusCode = syncObj.PerformSync(token);

                var builder = Container.BuildUp<RouteVerifyResponseBuilder>(new RouteVerifyResponseBuilder());
                var msgBody = builder.BuildResponse(req, statusCode);

                PublishEvent(cmd, reqBody, msgBody);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "error processing route verify sync");
            }
        }

        private void ProcessAdHocPaymentReq(Commands cmd, string reqBody, AdHocPaymentRequest adHocPaymentRequest)
        {
            ScheduleManager.OnAdHocPayment(adHocPaymentRequest);
        }

        private void ProcessConfirmLoadReq(Commands cmd, string reqBody, ConfirmLoadRequest confirmLoadRequest)
        {
            ScheduleManager.OnConfirmLoad(confirmLoadRequest);
        }

        private void ProcessStartTripReq(Commands cmd, string reqBody, StartTripRequest req)
        {
            ScheduleManager.OnStartTrip(req);
        }

        private void ProcessManageStopReq(Commands cmd, string reqBody, ManageStopRequest manageStopRequest)
        {
            ScheduleManager.OnManageStop(manageStopRequest);
        }

        /// <summary>
        /// Replies with a BaseResponse carrying RESP_OK or RESP_NOT_OK from OnStopResequenceReq. It
        /// is stamped with the current UTC time, the command as an integer string and the device
        /// org id.
        /// </summary>
        private void ProcessStopReseqReq(Commands cmd, string reqBody, IStopResequenceRequest stopResequenceReq)
        {
            var success = ScheduleManager.OnStopResequenceReq(stopResequenceReq);

            BaseResponse response = new BaseResponse()
            {
                TStamp  = DateTimeUtil.UtcNowString(),
                Res     = success ? WGlnCommHelper.RESP_OK : WGlnCommHelper.RESP_NOT_OK,
                Type    = CommandsUtil.ToIntString(cmd),
                OrgId   = this.Config.DeviceInfo.OrgId
            };

            PublishEvent(cmd, reqBody, WGlnCommHelper.SerializeBody(response));
        }

        /// <summary>
        /// After the schedule update, runs an OTA sync at once with an empty PollRequest and a null
        /// request body, so the published event carries the accept or reject command.
        /// </summary>
        private void ProcessAcceptOrRejectStop(Commands cmd, string reqBody, StatusMessageBaseRequest req)
        {
            this.ScheduleManager.OnOrderAcceptOrReject(cmd, req);
            this.ProcessOTAReq(cmd, null, new PollRequest(), this.SyncCancelTokenSource.GetToken());
        }

        private void ProcessTransferredStopsOutReq(Commands cmd, string reqBody, MissStopRequest transferredStopRequest)
        {
            this.ScheduleManager.OnTransferStopsOut(transferredStopRequest);
        }

        private void ProcessTransferredStopsInReq(Commands cmd, string reqBody, TransferStopsInRequest transferredStopsRequest)
        {
            ScheduleManager.OnTransferredStopsIn(transferredStopsRequest);
        }

        private void ProcessPaymentsReconcileReq(Commands cmd, string reqBody, PaymentsReconcileRequest paymentsReconcileRequest)
        {
            ScheduleManager.OnPaymentsReconcile(paymentsReconcileRequest);
        }

        private void ProcessImageReq(Commands cmd, string reqBody, ImageRequest req)
        {
            ScheduleManager.OnImageRequest(req);
        }

        /// <summary>
        /// Only an OnRead code marks a message as read, and an FCode that fails to parse falls back
        /// to value 0. Int32.Parse throws on a non-numeric wGlnGUID, and that exception reaches the
        /// consumer loop.
        /// </summary>
        private void ProcessAckRequest(Commands cmd, string reqBody, AckRequest ackRequest)
        {
            eAckFCodes fCode = EnumUtil.Parse(ackRequest.FCode, (eAckFCodes)0); //defaults to 0
            if ( fCode == eAckFCodes.OnRead )
            {
                var _TextMessageHelper = Resolver.Resolve<TextMessageHelper>();
                _TextMessageHelper.MarkMessageAsRead(Int32.Parse(ackRequest.wGlnGUID));
            }
        }

        /// <summary>
        /// Public, and also reached through the queue. Hands the message to TextMessageHelper, then
        /// runs an OTA sync whose result is published as a Poll with a null request body.
        /// </summary>
        public void ProcessTextMessageRequest(Commands cmd, string reqBody, TextMessageRequest textMessageRequest)
        {
            var textMessageHelper = Resolver.Resolve<TextMessageHelper>();

            textMessageHelper.HandleOutgoingMessage(textMessageRequest);

            // do the OTA right aftert sending the message
            this.ProcessOTAReq(Commands.Poll, null, new PollRequest(), this.SyncCancelTokenSource.GetToken());
        }

        /// <summary>
        /// Gets IEventUtil from Resolver rather than Container and raises the event without
        /// arguments.
        /// </summary>
        public void ProcessReceiptDataReadyRequest()
        {
            var eventUtil = Resolver.Resolve<IEventUtil>();
            eventUtil.PublishEvent(this, this.ReceiptDataReadyEvent);
        }

        /// <summary>
        /// Writes a header line and the body as two separate log entries.
        /// </summary>
        private void LogOutboundMessage(string reqBody)
        {
            Logger.Information("outbound msg:");
            Logger.Information(reqBody);
        }
    }
}
