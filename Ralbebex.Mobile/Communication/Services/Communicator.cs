/*
 * Acts as a front for three communicators chosen per call: demo, "PerformLinkCommunicator" for
 * 2020 mode, and the live "WGlnCommunicator". Each one is resolved by name from the Unity
 * container the first time it is needed and then cached in a field. Every member forwards to the
 * chosen communicator. SendMessage picks it by parsing the command from the request's Cmd string,
 * while the status properties pass no command.
 */
using System;
using Unity;
using Ralbebex.Mobile.Communication.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.Xml;
using GARVEVEX.Foundation.Core.Utils;
using System.Threading.Tasks;
using Ralbebex.Mobile.Communication.Enums;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Communication.Events;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Communication.Services
{
    public class Communicator : ICommunicator
    {
        private ICommunicator _wGlnCommunicator;
        private ICommunicator _wGlnDemoCommunicator;
        private ICommunicator _t2020Communicator;

        [Dependency]
        public IUnityContainer Container { get; set; }

        [Dependency]
        public IConfiguration Config { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }

        public bool ProcessResponse<TRsp>(string responseBody, Commands command) where TRsp : IResponse
        {
            return getComm(command).ProcessResponse<TRsp>(responseBody, command);
        }

        [Publishes("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
        public event EventHandler<MessageEventArgs> MessageReceivedEvent;

        public async Task SendMessage<TReq>(TReq request, bool forceQueue=false) where TReq : IRequest
        {
            // A null request is dropped silently, and the returned task completes without error.
            if (request == null) return;
            await getComm(CommandsUtil.Parse(request.Cmd)).SendMessage<TReq>(request, forceQueue);
        }

        public bool ValidateResponse(IResponse response, Commands command)
        {
            return getComm(command).ValidateResponse(response, command);
        }

        /// <summary>
        /// These carry no command, so in 2020 mode they read from the live communicator, not the
        /// 2020 one.
        /// </summary>
        /// <summary>
        /// The messages waiting in the live communicator's queue are sent now: its queue task is
        /// started, and it stops by itself once the queue is empty. The demo and 2020
        /// communicators keep no queue.
        /// </summary>
        public Task SendMessagesToServer()
        {
            (getComm() as WGlnCommunicator<Persistence.Entities.MessageQueueEntity>)?.StartQueueTask();
            // The queue task is only started here, and the returned task is already complete. When
            // the chosen communicator is not a WGlnCommunicator of MessageQueueEntity, the cast
            // yields null and nothing starts.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Accumulated events stand in the same message queue, so they are sent the same way.
        /// </summary>
        public Task SendToServer() => SendMessagesToServer();

        public long? Latency => getComm().Latency;
        public int? MessageQueueCount => getComm().MessageQueueCount;
        public DateTime LastSendTime => getComm().LastSendTime;
        public Commands LastCommand => getComm().LastCommand;

        /// <summary>
        /// Demo mode takes priority over 2020 mode. In 2020 mode, DeviceConnect, AuthTicket, Sync
        /// and GetProfile go to the live communicator, and every other command goes to the 2020
        /// one. A null cmd passes all four inequality tests, so calls without a command also get
        /// the 2020 communicator. For example, Sync in 2020 mode goes to WGlnCommunicator, while a
        /// null cmd goes to PerformLinkCommunicator.
        /// </summary>
        private ICommunicator getComm(Commands? cmd = null)
        {
            if (Config.IsDemoMode)
            {
                return GetDemoComm();
            }
            if (Config.Is2020Mode)
            {
                if (cmd != Commands.DeviceConnect && cmd != Commands.AuthTicket && cmd != Commands.Sync && cmd != Commands.GetProfile)
                {
                    if (_t2020Communicator == null)
                    {
                        _t2020Communicator = ResolveComm("PerformLinkCommunicator");
                        // When the 2020 communicator cannot be resolved, the environment is
                        // switched to DESKTOP and the demo communicator is returned. The field
                        // stays null, so a later call that still sees 2020 mode tries to resolve
                        // it again.
                        if (_t2020Communicator == null)
                        {
                            Logger.Error("2020 mode is not supported on this device -- switching to demo mode");
                            Config.ApplicationInfo.Environment =
                                Ralbebex.Mobile.Core.Enums.Environment.DESKTOP;
                            return GetDemoComm();
                        }
                    }
                    return _t2020Communicator;
                }
            }
            if (_wGlnCommunicator == null)
            {
                _wGlnCommunicator = ResolveComm("WGlnCommunicator");
            }
            return _wGlnCommunicator;
        }

        private ICommunicator GetDemoComm()
        {
            if (_wGlnDemoCommunicator == null)
            {
                _wGlnDemoCommunicator = ResolveComm("WGlnDemoCommunicator");
            }
            return _wGlnDemoCommunicator;
        }

        private ICommunicator ResolveComm(string name)
        {
            Logger.Information("Resolve " + name);
            // ResolveOrNull returns null for a name that is not registered, which the 2020 branch
            // above relies on.
            return Container.ResolveOrNull<ICommunicator>(name);
        }
    }
}
