using GARVEVEX.Foundation.Core.Extensions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Entities;
using Ralbebex.Mobile.Communication.Helpers;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Communication.Sso;
using Ralbebex.Mobile.Communication.Util;
using Ralbebex.MobileLink.Encryption;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.Core.Messages;
using Unity;
using Unity.Resolution;

namespace Ralbebex.Mobile.Communication.Services
{
    /// <summary>
    /// Sends protocol messages for one channel over HTTP, either at once or through a persisted
    /// MessageQueue that a periodic task drains while the network is up. T is the queue entity
    /// type, which is created with new() for each outgoing request.
    /// </summary>
    public class WGlnCommunicator<T> : ICommunicator
        where T : class, IMessageQueueEntity, new()
    {
        [Publishes("CommMessageReceived")]
        public event EventHandler<MessageEventArgs> MessageReceivedEvent;

        /// <summary>
        /// Post event to be able to trigger pollong immediately-
        /// </summary>
        [Publishes("ImmediatePolling")]
        public event EventHandler ImmediatePollingEvent;

        [Dependency] public IUnityContainer Container { get; set; }

        [Dependency] public ILoadBalancer LoadBalancer { get; set; }

        [Dependency] public IEventUtil EventUtil { get; set; } // handles publishing of events from different threads

        [Dependency] public IConfiguration Config { get; set; } // eliminate cyclical dependency

        private ISsoService _ssoService;
        /// <summary>
        /// Resolved lazily on first use rather than injected, so it is looked up only when SSO
        /// headers or a 401 need it.
        /// </summary>
        private ISsoService SsoService => _ssoService ?? (_ssoService = Resolver.Resolve<ISsoService>());

        public bool ForceCommException { get; set; }

        protected IPlatformSpecificService PlatformSpecificService
        {
            get
            {
                if (_platformSpecificService == null)
                {
                    _platformSpecificService = Container.Resolve<IPlatformSpecificService>();
                }

                return _platformSpecificService;
            }
        }

        private MessageQueue<T> MessageQueue { get; set; }

        private ReusableCancellationTokenSource _queueTaskTokenSource = new ReusableCancellationTokenSource();

        #region properties

        protected virtual string Channel => "WGln";

        public PrefixLoggerProxy Logger { get; } = new PrefixLoggerProxy();

        protected INetworkService NetworkService { get; set; }

        /// <summary>
        /// Gap between queued sends, 500 ms, so a backlog goes out at no more than about two
        /// messages per second.
        /// </summary>
        private readonly TimeSpan wGlnQueuedMsgDelay = TimeSpan.FromMilliseconds(WGLN_QUEUED_MSG_DELAY_SEND);

        public Commands LastCommand { get; private set; } = Commands.Unknown;

        public long? Latency { get; protected set; }

        public DateTime LastSendTime { get; private set; }

        public int? MessageQueueCount => MessageQueue?.Count;

        public virtual SyncResponseServerMetaDataBase MetaData => Config.ServerData;

        #endregion

        #region private fields and constants

        /// <summary>
        /// Time to wait for response from currently selected communication node; 
        /// </summary>
        private const int WGLN_TIMEOUT_MSECS = 30000;
        private IPlatformSpecificService _platformSpecificService;
        /// <summary>
        /// HTTP status codes that cause a failed queued message to be retried instead of discarded.
        /// </summary>
        protected HashSet<int> requeueHttpStatusCodes;
        
        // Allow messages to be sent in a fairly rapid sequence, but still permit Garmin
        // to keep up; slow it down some.
        const int WGLN_QUEUED_MSG_DELAY_SEND = 500;
        #endregion

        #region private helper properties

        /// <summary>
        /// The MIME type for periodic and event-initiated XML messages
        /// </summary>
        private readonly string contentTypeXml = Helpers.Extensions.GetMimeType(SupportedMIME.ApplicationXml);

        #endregion

        private HttpClientHandler httpClientHandler;
        protected HttpClient httpClient;
        private bool httpTimeoutSet = false;

        /// <summary>
        /// Initializes an instance of the <see cref="WGlnCommunicator{T}"/> class.
        /// </summary>
        /// <param name="container">Mandatory <see cref="IUnityContainer"/>.</param>
        /// <param name="dbService">Mandatory <see cref="IDatabaseService"/>.</param>
        public WGlnCommunicator(IUnityContainer container, IDatabaseService dbService)
        {
            // Parameter guards
            if (container == null)
            {
                throw new ArgumentNullException(nameof(container));
            }

            if (dbService == null)
            {
                throw new ArgumentNullException(nameof(dbService));
            }

            Logger.Prefix = Channel + "Comm";
            MessageQueue = container.Resolve<MessageQueue<T>>();
            MessageQueue.Logger.Prefix = Channel + "CommQueue";
            // Messages saved for this channel are reloaded before the network subscription below,
            // so a reconnect event can start sending them.
            MessageQueue.LoadSavedMessages(dbService,Channel);

            NetworkService = container.Resolve<INetworkService>();
            NetworkService.StatusChanged += OnNetworkStatusChanged;

            // The handler must be registered in the container. Construction fails without it,
            // since all sending goes through this HttpClient.
            httpClientHandler = container.ResolveOrNull<HttpClientHandler>();
            if (httpClientHandler == null)
            {
                throw new InvalidDataException("HttpClientHandler not defined");
            }

            httpClient = new HttpClient(httpClientHandler);
            Logger.Information("Disable HTTP keep-alive");
            // Every request closes its connection, so a node switch by the load balancer takes
            // effect on the next request instead of reusing a socket.
            httpClient.DefaultRequestHeaders.ConnectionClose = true;
            
            InitRequeueHttpStatusCodes();
        }

        private void InitRequeueHttpStatusCodes()
        {
            requeueHttpStatusCodes = new HashSet<int>();
            // Every 5xx code from 500 through 599 is retried, together with 404, 408 and 401 added
            // below. For example, 503 is re-queued and 400 is discarded. Codes outside this set
            // make the failed queued message get dropped.
            for (int i = (int) HttpStatusCode.InternalServerError; i <= 599; i++)
            {
                // occurred during deployment cutover, maybe
                requeueHttpStatusCodes.Add(i);
            }

            requeueHttpStatusCodes.Add((int) HttpStatusCode.NotFound);
            requeueHttpStatusCodes.Add((int) HttpStatusCode.RequestTimeout);
            requeueHttpStatusCodes.Add((int) HttpStatusCode.Unauthorized);
        }

        /// <summary>
        /// Handles status change events from the NetworkMonitor whenever the network availability changes.
        /// </summary>
        private void OnNetworkStatusChanged(object sender, EventArgs e)
        {
            var appInfo = Container.ResolveOrNull<IApplicationInfo>();
            // In demo mode, or before application info is registered, network changes neither
            // start nor stop the queue task.
            if (appInfo == null || appInfo.IsDemoMode)
            {
                return;
            }

            bool networkConnected = NetworkIsConnected();
            Logger.Debug("OnNetworkStatusChanged networkConnected: " + networkConnected);

            if (networkConnected)
            {
                StartQueueTask();
            }
            else
            {
                StopQueueTask();
            }
        }

        #region enqueue messages for dispatch based on network availability

        /// <summary>
        /// Enqueues a message for later dispatch. AsyncHiPri messages will be enqueued at the front of the message queue,
        /// ahead of all other messages. All other messages are appended to the end of the message queue.
        /// </summary>
        /// <param name="request"></param>
        public virtual async Task SendMessage<TReq>(TReq request)
            where TReq : IRequest
        {
            await SendMessage(request, false);
        }

        /// <summary>
        /// Enqueues a message for later dispatch. AsyncHiPri messages will be enqueued at the front of the message queue,
        /// ahead of all other messages. All other messages are appended to the end of the message queue.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="forceQueue"></param>
        public virtual async Task SendMessage<TReq>(TReq request, bool forceQueue)
            where TReq : IRequest
        {
            try
            {
                T queueItem = BuildQueueItem(request);

                // Requests flagged SendImmediately bypass the queue and load-balancer rules
                // entirely.
                if (request is IImmediateRequest immediateRequest && immediateRequest.SendImmediately)
                {
                    // this message needs to be sent on the wire ASAP
                    await SendImmediately(queueItem, CancellationToken.None);
                }
                else
                {
                    if (MessageQueue.OkToEnqueue(queueItem))
                    {
                        // Enqueue message to be sent later AND start QueueTask

                        var queued = LoadBalancer.QueueMessage(queueItem.Command);

                        // forceQueue queues even commands that the load balancer would send
                        // directly.
                        if (queued || forceQueue)
                        {
                            EnqueueMessage(queueItem);
                        }
                        else
                        {
                            await SendImmediately(queueItem, CancellationToken.None);
                        }
                    }
                    else
                    {
                        Logger.Debug($"{queueItem.Command} request skipped");
                        // The item was rejected by the queue, but the task is still kicked so that
                        // messages already pending keep draining.
                        StartQueueTask();   // message not queued; start QueueTask (if not started already and so queue messages)
                    }
                }
            }
            catch (Exception ex)
            {
                (Container.Resolve<IAdditionalInfoService>()).ExceptionAbbreviated = ex.Message;

                // Errors are logged and recorded for the next request header. They never propagate
                // to the caller of this overload.
                Logger?.Error("An error occurred while sending message to wGLN: ",ex,ex.Message);
            }
        }

        protected virtual string SerializeMessage(IRequest request)
        {
            var messageBody = WGlnCommHelper.SerializeBody(request.GetType(), request);

            return messageBody;
        }

        protected virtual T BuildQueueItem(IRequest request)
        {
            // Cmd must be an exact Commands member name. Otherwise Enum.Parse throws, which the
            // queued overload catches but the cancellation-token overload passes to its caller.
            var commandEnum = (Commands)Enum.Parse(typeof(Commands), request.Cmd);
            var messageBody = SerializeMessage(request);

            var queueItem = new T
            {
                Command = commandEnum,
                Id = Guid.NewGuid().ToString(),
                MessageBody = messageBody,
                RetryCount = 0,
                Timestamp = DateTime.Now,
                Priority = this.LoadBalancer.GetPriorityForCommand(commandEnum),
                QueueId = this.Channel
            };

            return queueItem;
        }

        /// <summary>
        /// Send message to wGLN server immediately
        /// </summary>
        public async Task SendMessage<TReq>(TReq request, CancellationToken msgCancellationToken)
            where TReq : IRequest
        {
            msgCancellationToken.ThrowIfCancellationRequested();

            if (msgCancellationToken.IsCancellationRequested)
            {
                return;
            }

            // The queue task is paused so that queued sends do not run alongside this direct send.
            // SendImmediately restarts it if messages are pending.
            StopQueueTask();
            T queueItem = BuildQueueItem(request);
            await SendImmediately(queueItem, msgCancellationToken);
        }

        protected async Task<bool> SendImmediately(T queueItem, CancellationToken msgCancellationToken)
        {
            Logger.Information($"Immediately send {queueItem.Command} request ");
            var response = await SendQueueItem(queueItem, msgCancellationToken);

            // An immediate send also resumes the queue, so pending items drain after any direct
            // send, successful or not.
            if (MessageQueue.Count > 0)
            {
                StartQueueTask();
            }

            return response.Sent;
        }

        private void EnqueueMessage(T queueItem)
        {
            MessageQueue.Enqueue(queueItem);

            Logger.Information($"Enqueued {queueItem.Command} message; {MessageQueue.Count} pending");

            // Ensure the task that dispatches asynchronous requests is running. Stop
            // will happen automatically after all asynchronous messages have been sent.
            // De-queue next message
            StartQueueTask();
        }

        public void StartQueueTask()
        {
            if (NetworkIsConnected())
            {
                // IsActive stops a second periodic loop from starting while one is running. The
                // loop runs only while the network is connected.
                if (!_queueTaskTokenSource.IsActive())
                {
                    Logger.Information("Message queue task starting");
                    PeriodicTask.Run(SendQueuedMessages, wGlnQueuedMsgDelay, _queueTaskTokenSource.GetToken());
                }
            }
        }

        protected void StopQueueTask()
        {
            Logger.Information("Message queue task stopped");
            _queueTaskTokenSource.Cancel();
        }

        private void SendQueuedMessages()
        {
            T msg = MessageQueue.GetNextMessage();

            if (msg != null)
            {
                Task<SendQueueItemStatus> sendTask = SendQueueItem(msg, CancellationToken.None);

                Task continuation = sendTask
                    .ContinueWith(t =>
                    {
                        // Runs after the send finishes. A failed message is either put back with
                        // its retry count raised, or dropped. In both cases the queue task stops,
                        // and it restarts only on the next enqueue, network reconnect, or
                        // immediate send that finds pending messages.
                        if (!t.Result.Sent)
                        {
                            if (t.Result.Requeue)
                            {
                                msg.RetryCount++;
                                Logger.Warning($"Send queued message failed; RetryCount = {msg.RetryCount}");
                                MessageQueue.Enqueue(msg);
                            }
                            else
                            {
                                Logger.Warning("Send queued message failed -- msg discarded");
                            }

                            StopQueueTask();
                        }
                    });

                try
                {
                    // Blocks the periodic callback until both the send and its requeue decision
                    // have finished, so a failed message is back in the queue before this tick
                    // returns.
                    Task.WaitAll(sendTask, continuation);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "SendQueuedMessages error");
                }
            }
        }

        private async Task<SendQueueItemStatus> SendQueueItem(IMessageQueueEntity msg, CancellationToken msgCancellationToken)
        {
            var status = new SendQueueItemStatus();

            try
            {
                status.Sent = await SendHttpRequest(msg, msgCancellationToken);
            }
            catch (CommException cex)
            {
                Logger.Warning(cex.Message);
                status.Requeue = cex.Requeue;
            }
            catch (Exception e)
            {
                Logger.Warning(e, "SendQueueItem exception");
            }

            return status;
        }

        private class SendQueueItemStatus
        {
            public bool Sent { get; set; }

            /// <summary>
            /// The default is true, so any failure that is not a CommException is re-queued:
            /// timeouts, socket errors, or no connection. Only a CommException built with requeue
            /// false discards the message.
            /// </summary>
            public bool Requeue { get; set; } = true;
        }

        protected void SetHttpTimeout()
        {
            // Timeout is set once, before the first send. HttpClient rejects Timeout changes after
            // it has started a request, so a later change would throw.
            if (!httpTimeoutSet)
            {
                httpTimeoutSet = true;
                var prevTimeout = httpClient.Timeout;
                httpClient.Timeout = TimeSpan.FromMilliseconds(WGLN_TIMEOUT_MSECS);
                Logger.Information("httpClientHandler: " + httpClientHandler.GetType().FullName);
                Logger.Information($"set HttpClient timeout to {(int)httpClient.Timeout.TotalMilliseconds} ms (was {(int)prevTimeout.TotalMilliseconds} ms)");
            }
        }

        protected virtual async Task<bool> SendHttpRequest(IMessageQueueEntity msg, CancellationToken msgCancellationToken)
        {
            SetHttpTimeout();

            Logger.Information("SendHttpRequest");

            bool sent = false;
            int httpErrorStatusCode = 0;
            Exception sendException = null;
            HttpResponseMessage response = null;
            string serverName = string.Empty;

            if (OkToSendRequest())
            {
                if (LoadBalancer.QueueMessage(msg.Command))
                {
                    serverName = MetaData.CurrentServer.Name;
                    Logger.Information("Current server node: " + serverName);
                }
            
                Logger.Information("outbound msg:");
                Logger.Information(msg.MessageBody);

                // Attempt the communication
                var sw = new System.Diagnostics.Stopwatch();
                sw.Start();

                try
                {
                    // Send the http request and receive the response
                    using (var request = BuildRequestMessage(msg))
                    {
                        // The request is disposed right after sending. The response stays open
                        // until its body is read below.
                        response = await httpClient.SendAsync(request);
                    }
                    
                    sent = true;
                    // Latency covers the time until response headers arrive. It is cleared on any
                    // failure path.
                    Latency = sw.ElapsedMilliseconds;
                    LastSendTime = DateTime.Now;
                    LastCommand = msg.Command;

                    // Any status other than 200, including other 2xx codes, is treated as a
                    // failure. Whether it is retried depends on requeueHttpStatusCodes.
                    if (response == null)
                    {
                        sendException = CreateCommException("received empty HTTP response", requeue:true);
                    }
                    else if (response.StatusCode != HttpStatusCode.OK)
                    {
                        httpErrorStatusCode = (int)response.StatusCode;
                        sendException = ProcessCommException(response.StatusCode);
                    }
                }
                catch (Exception ex)
                {
                    sendException = ex;
                    Logger.Error($"SendHttpRequest: Message not sent. URL[{LoadBalancer.GetServerUrlForCommand(msg.Command)}]\nError:\n{ex}");
                }

                sw.Stop();
            }
            else
            {
                // No connection means no attempt. sent stays false, no exception is raised, and a
                // queued message is re-queued by the default status.
                Logger.Warning("SendHttpRequest: No connection");
            }

            //passing info to event subscribers so that class can be used by Java VRI wGLN and Xamarin wGLN
            var msgReceivedParams = new MessageEventArgs
            {
                Command = msg.Command,
                MessageId = msg.Id,
                RequestBody = msg.MessageBody,
                IsValid = sendException == null,
                HttpErrorStatusCode = httpErrorStatusCode
            };

            // Process the http response
            if (!sent || sendException != null)
            {
                Latency = null;
                if (sendException != null && !(sendException is CommException))
                {
                    // exceptions besides CommException indicate error trying to get response

                    // We are in Earth and WAN is out, or maybe the session went away (incomplete download)
                    if (sendException.InnerException is WebException webEx)
                    {
                        if (webEx.Status == WebExceptionStatus.TrustFailure)
                        {
                            // Expose the trust exception to the UI control so that it can
                            // return this info with its results. There's no event published
                            // at the time we're preparing to display the results.
                            msgReceivedParams.TrustException = true;
                        }
                        else if (webEx.Status == WebExceptionStatus.ConnectFailure)
                        {
                            // serverName is captured only for queued commands and is empty
                            // otherwise. The node is switched only if the current server is still
                            // the one this request used, so concurrent failures do not rotate past
                            // a node that another send already switched away from.
                            if (serverName == MetaData.CurrentServer.Name)
                            {
                                Logger.Information("SendHttpRequest: Communication node out of service; switching nodes");
                                MetaData.ChangeServer();
                            }
                        }
                    }
                }

                // We can't reliably send asynchronous wGLN commands (Seen3, etc) using the messages
                // queue because neither Domino nor wGLN have any good way to determine which of these
                // async messages we have received Acks for. So we, at best, only queue them
                // when they are sent automatically.
                // Note that Async messages should be synced
                if (!LoadBalancer.QueueMessage(msg.Command) || ForceCommException)
                {
                    // Publish this event so that the signal strength indicator can be turned off.
                    msgReceivedParams.ForceCommException = ForceCommException;
                    // ForceCommException is one-shot: it marks only the next failed send and is
                    // then cleared.
                    ForceCommException = false;
                    msgReceivedParams.IsValid = false;
                    PublishEvent(msgReceivedParams);
                }

                if (sendException != null)
                {
                    // Rethrown so SendQueueItem can read CommException.Requeue. When there was no
                    // connection, sendException stays null, so nothing is thrown and false is
                    // returned.
                    throw sendException;
                }
            }
            else
            {
                // Receive the response

                try
                {
                    using (var responseSr = new StreamReader(await response.Content.ReadAsStreamAsync()))
                    {
                        msgReceivedParams.ResponseBody = responseSr.ReadToEnd();

                        // check to see if this is a "Poll Me Now" message
                        CheckForSendPoll(msgReceivedParams);
                    }
                    response.Dispose();

                    Logger.Information("inbound msg:");
                    Logger.Information(ScrubMessage(msgReceivedParams.ResponseBody));
                    
                    PublishEvent(msgReceivedParams);
                }
                catch (Exception ex)
                {
                    Latency = null;
                    Logger.Error(ex, "GetResponseAsync exception");
                    // The exception is logged here, and SendQueueItem then maps it to a re-queue
                    // by default.
                    throw ex;
                }
            }
            return sent;
        }

        protected CommException CreateCommException(string msg, bool requeue)
        {
            return new CommException($"SendHttpRequest failed: {msg}") { Requeue = requeue };
        }

        protected CommException ProcessCommException(HttpStatusCode code)
        {
            // A 401 notifies the SSO service and is still re-queued, so the message is retried
            // after re-authentication.
            if (code == HttpStatusCode.Unauthorized)
            {
                SsoService.Unauthorized();
            }
            
            // Handle either an "expected" server error response or an unexpected (empty) response
            var httpErrorStatusCode = (int) code;
            
            var requeue = requeueHttpStatusCodes.Contains(httpErrorStatusCode);
            
            var serverMsg = $"HTTP response code {httpErrorStatusCode} ({code}) -- re-queue if async msg: {requeue}";

            return CreateCommException(serverMsg, requeue);
        }

        protected void PublishEvent(MessageEventArgs msgReceivedParams)
        {
            // NOTE: The network response xml is handled by the ICommunicator Subscriber classes
            EventUtil.PublishEvent<MessageEventArgs>(this, MessageReceivedEvent, msgReceivedParams);
        }

        /// <summary>
        /// Prepare message for Logging; scrub payload of sensitive information
        /// </summary>
        /// <returns></returns>
        private string ScrubMessage(string message)
        {
            try
            {
                // Only replies carrying the password attribute are parsed. Any other body is
                // logged unchanged.
                if (message?.Contains("fieldEncryptPassword") == true)
                {
                    var doc = XElement.Parse(message);
                    var cfgName = XName.Get("Cfg");
                    if (cfgName != null)
                    {
                        var cfg = doc.Element(cfgName);
                        var pwdName = XName.Get("fieldEncryptPassword");
                        cfg.SetAttributeValue(pwdName, "***");
                        // XElement.ToString drops the XML declaration, so it is put back so the
                        // logged text keeps the same shape as the received document.
                        var scrubbedMessage = @"<?xml version=""1.0"" encoding=""utf-8""?>" + doc.ToString(SaveOptions.DisableFormatting);
                        return scrubbedMessage;
                    }
                }
            }
            catch (Exception)
            {
                // choke
            }

            return message;
        }

        /// <summary>
        /// Pattern match for SendPoll="true" (or "1") in MessageTo response; https://regex101.com/r/VVNViI/2
        /// </summary>
        [SuppressMessage("ReSharper", "StaticMemberInGenericType")] // matching pattern does not depend on Type
        private static readonly Regex sendPollRegEx = new Regex("\\sSendPoll=\"(true|1)\"");

        /// <summary>
        /// Is response an immediate poll request?
        /// </summary>
        private void CheckForSendPoll(MessageEventArgs args)
        {
            // Only valid, successfully received replies can trigger immediate polling. A parse
            // error is logged and does not stop the reply from being published.
            if (args != null && args.IsValid)
            {
                try
                {
                    string body = args.ResponseBody;
                    // for this purpose, response messages always small; check for large messages that may be file downloads
                    if (!string.IsNullOrEmpty(body) && body.Length < 1000)
                    {
                        Match m = sendPollRegEx.Match(body);
                        if (m != null && m.Success)
                        {
                            Logger.Information($"Send ImmediatePollingEvent");
                            EventUtil.PublishEvent(this, ImmediatePollingEvent);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Warning("error parsing response: " + ex.Message);
                }
            }
        }

        protected virtual HttpRequestMessage BuildRequestMessage(IMessageQueueEntity message)
        {
            string requestUrl = LoadBalancer.GetServerUrlForCommand(message.Command);
            Logger.Debug("Request URL: " + requestUrl);

            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, requestUrl)
            {
                Content = new StringContent(message.MessageBody, Encoding.UTF8, contentTypeXml)
            };

            SetRequestHeaders(request, message.MessageBody);
            PrintCurrentHeaderToLog(request);

            return request;
        }

        /// <summary>
        /// Print http request headers to log
        /// </summary>
        /// <param name="request">Http request</param>
        protected void PrintCurrentHeaderToLog(HttpRequestMessage request)
        {
            // The header dump is built only when debug logging is on, to avoid string work on
            // every request.
            if (!Logger.IsDebugEnabled)
            {
                return;
            }

            Logger.Debug("BEGIN HTTP Header:");
            var sb = new StringBuilder();
            request.Headers.ForEach(h =>
            {
                sb.Append(h.Key).Append("=");
                // The Authorization value is replaced so credentials never reach the log. Other
                // headers are written with all their values.
                if (h.Key.EqualsInvariantIgnoreCase("Authorization"))
                {
                    // hide sensitive info
                    sb.Append("[hidden]");
                }
                else
                {
                    h.Value.ForEach(v => sb.Append(v).Append(" "));
                }
                Logger.Debug(sb.ToString());
                sb.Clear();
            });
            Logger.Debug("END HTTP Header:");
        }

        private void SetRequestHeaders( HttpRequestMessage request, string messageBody)
        {
            AddSsoAuthHeader(request);

            if (Config.PasswordRequired)
            {
                var deviceInfo = Container.Resolve<IDeviceInfo>();
                AddEncryptedHeader(request, "xxx-ml-Header1", deviceInfo.DriverPassword);
                AddEncryptedHeader(request, "xxx-ml-Header2", deviceInfo.DriverPasswordSet);

                // integrity check to ensure that the message wasn't altered en route
                request.Headers.Add("xxx-ml-wGln", Crypt.ContentGuid(messageBody));
            }

            // send request time
            request.Headers.Add("xxx-ml-time", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));

            // this information has been moved to HTTP header, where it can be logged without exposing it in payload
            var additionalInfo = Container.Resolve<IAdditionalInfoService>();
            AddHeader(request, "xxx-ml-rr", additionalInfo.ExceptionAbbreviated);
            AddHeader(request, "xxx-ml-qsize", additionalInfo.QueueSize.ToString());
            AddHeader(request, "xxx-ml-ntype", additionalInfo.LastDetectedType);
            AddHeader(request, "xxx-ml-nout", additionalInfo.LastTimeDisconnected);
            AddHeader(request, "xxx-ml-nin", additionalInfo.LastTimeConnected);

            // The abbreviated exception from a failed SendMessage goes out once, in the next
            // request's header, and is then cleared.
            additionalInfo.ExceptionAbbreviated = null;
        }

        private void AddEncryptedHeader( HttpRequestMessage request, string headerLabel, string value)
        {
            // Empty or null values add no header, so the server sees the header as absent rather
            // than empty.
            if (!string.IsNullOrEmpty(value))
            {
                request.Headers.Add(headerLabel, Crypt.passwordHash(value));
            }
        }

        private void AddHeader( HttpRequestMessage request, string headerLabel, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                request.Headers.Add(headerLabel, value);
            }
        }

        /// <summary>
        /// Add authentication header
        /// </summary>
        /// <param name="request">Http request</param>
        private bool AddSsoAuthHeader(HttpRequestMessage request)
        {
            var useBearerAuth = false;

            if (Config.SsoEnabled)
            {  
                if (SsoService.AuthType == SsoAuthType.Saml2)
                {
                    var authTicket = SsoService.AuthTicket;
                    if (!string.IsNullOrEmpty(authTicket))
                    {
                        Logger.Debug("Add bearer auth header");
                        request.AddBearerAuthHeader(authTicket);
                        useBearerAuth = true;
                    }
                    else
                    {
                        Logger.Warning("SSO auth type is SAML2 but auth ticket not defined");
                    }
                }
                else if (SsoService.AuthType == SsoAuthType.BasicAuth)
                {
                    Logger.Debug("Add basic auth header");
                    var d = Config.DeviceInfo;
                    request.AddBasicAuthHeader(d.DriverId, d.DriverPassword);
                    // The flag is also set for basic auth. The return value means that an
                    // authorization header was added, not specifically a bearer one.
                    useBearerAuth = true;
                }
            }

            return useBearerAuth;
        }

        private bool NetworkIsConnected()
        {
            return PlatformSpecificService.NetworkIsConnected();
        }

        private bool OkToSendRequest()
        {
            return NetworkIsConnected();
        }
        #endregion
        #region HTTP/XML support methods 
        /// <summary>
        /// Provides a hook for converting the response body into a response object and setting it to the response property
        /// </summary>
        /// <remarks>if no response, must return TRUE</remarks>
        /// <param name="responseBody">The response body that needs deserializing</param>
        public virtual bool ProcessResponse<W>(string responseBody, Commands command)
            where W : IResponse
        {
            return WGlnCommHelper.ProcessResponseBody<W>(responseBody, command);
        }

        public virtual bool ValidateResponse(IResponse response, Commands command)
        {
            return WGlnCommHelper.IsValidResponse(response, command);
        }

        #endregion
    }
}
