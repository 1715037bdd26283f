/*
 * Implements ICommunicator for PerformLink by passing each outgoing request to a RequestProcessor
 * that is built lazily through the Unity container. Response parsing and validation are delegated
 * to WGlnCommHelper. A RouteRequestTimeOut event cancels any pending sync on that processor.
 * Latency and queue count are not tracked here and always report null.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Communication.Helpers;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Perform.Helpers;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Persistence.Routing;
using System;
using System.Threading.Tasks;
using Unity;

namespace Ralbebex.Mobile.Communication.Perform.Services
{
    public class PerformLinkCommunicator : ICommunicator
    {
        /// <summary>
        /// Backing field for RequestProcessor; it stays null until the property is first read.
        /// </summary>
        private RequestProcessor _requestProcessor;

        /// <summary>
        /// Unity injects the container. It must be set before RequestProcessor is first read,
        /// because that getter builds up through it.
        /// </summary>
        [Dependency]
        public IUnityContainer Container { get; set; }

        public ILoggerService Logger { get; } = new T2020LoggerProxy();

        [Publishes("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
        public event EventHandler<MessageEventArgs> MessageReceivedEvent;

        /// <summary>
        /// Reaching RequestProcessor here creates the processor if no request has been sent yet,
        /// and then cancels its pending sync.
        /// </summary>
        [SubscribesTo("RouteRequestTimeOut", typeof(EventHandler<RouteRequestTimeOutArgs>))]
        public void OnRequestRouteTimeOut(object sender, RouteRequestTimeOutArgs e)
        {
            Logger.Information("route timeout");
            RequestProcessor.CancelPendingSync();
        }

        protected RequestProcessor RequestProcessor
        {
            get
            {
                // Created once on first access and then reused. BuildUp injects the container's
                // dependencies into the new instance.
                if (_requestProcessor == null)
                {
                    _requestProcessor = Container.BuildUp(new RequestProcessor());
                }

                return _requestProcessor;
            }
        }

        public virtual async Task SendMessage<TReq>(TReq request, bool forceQueue = false) where TReq : IRequest
        {
            // The request is submitted under its runtime type rather than TReq. The returned task
            // completes as soon as SubmitRequest returns.
            RequestProcessor.SubmitRequest(request.GetType(), request);
        }

        public virtual bool ProcessResponse<W>(string responseBody, Commands command) where W : IResponse
        {
            return WGlnCommHelper.ProcessResponseBody<W>(responseBody, command);
        }

        public virtual bool ValidateResponse(IResponse response, Commands command)
        {
            return WGlnCommHelper.IsValidResponse(response, command);
        }

        public long? Latency => null;

        public int? MessageQueueCount => null;

        /// <summary>
        /// Taken from the processor's LastSyncTime; the null-coalescing falls back to a default
        /// DateTime.
        /// </summary>
        public DateTime LastSendTime => RequestProcessor?.LastSyncTime ?? default;

        public Commands LastCommand => (Commands)9999;
    }
}
