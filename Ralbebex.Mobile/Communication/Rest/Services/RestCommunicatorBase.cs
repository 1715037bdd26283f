using System;
using System.Threading;
using System.Threading.Tasks;
using Ralbebex.Mobile.Communication.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using Unity;

namespace Ralbebex.Mobile.Communication.Rest.Services
{
    /// <summary>
    /// Base rest communicator class for rest communication requests/responses in context of Mobile app and servers.
    /// Routes requests to the right communicator. Can be extended to route to other communicators.
    /// </summary>
    public abstract class RestCommunicatorBase : IRestCommunicator
    {
        #region Dependencies

        [Dependency]
        public IUnityContainer Container { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }

        [Dependency]
        public Core.Interfaces.IConfiguration Config { get; set; }

        #endregion

        #region protected variables

        protected IRestCommunicator RestChannelCommunicator { get; set; }

        protected IRestCommunicator RestDemoCommunicator { get; set; }

        /// <summary>
        /// Chooses the demo or live communicator from the current configuration on every access.
        /// Each communicator is resolved by name only once and then reused, so switching demo mode
        /// switches channels without resolving again.
        /// </summary>
        public virtual IRestCommunicator Communicator
        {
            get
            {
                IRestCommunicator comm = null;
                if (Config.IsDemoMode)
                {
                    if (RestDemoCommunicator == null)
                    {
                        RestDemoCommunicator = ResolveComm(RestDemoCommunicatorName);
                    }
                    comm = RestDemoCommunicator;
                }
                else
                {
                    if (RestChannelCommunicator == null)
                    {
                        RestChannelCommunicator = ResolveComm(RestCommunicatorName);
                    }
                    comm = RestChannelCommunicator;
                }
                return comm;
            }
        }

        //Abstract properties

        /// <summary>
        /// The name used for registration in implementing project
        /// </summary>
        protected abstract string RestCommunicatorName { get; }

        protected abstract string RestDemoCommunicatorName { get; }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Overridable so that subclasses can change how the named communicator is created.
        /// </summary>
        protected virtual IRestCommunicator ResolveComm(string name)
        {
            Logger.Information("Resolve " + name);
            return Container.Resolve<IRestCommunicator>(name);
        }

        #endregion

        #region public methods

        /// <summary>
        /// Sends the message async
        /// </summary>
        /// <typeparam name="TReq">Type of message</typeparam>
        /// <param name="request">Message to send</param>
        public async Task SendMessage<TReq>(TReq request) where TReq : IRequest
        {
            // Uses Communicator at the time the message is sent, so demo mode is checked for each
            // message.
            await Communicator.SendMessage(request);
        }

        /// <summary>
        /// Sends the message async with cancellationToken support
        /// </summary>
        /// <typeparam name="TReq">Type of message</typeparam>
        /// <param name="request">Message to send</param>
        /// <param name="cancellationToken">CancellationToken for this task</param>
        public async Task SendMessage<TReq> (TReq request, CancellationToken cancellationToken) where TReq : IRequest
        {
            await Communicator.SendMessage (request, cancellationToken);
        }

        #endregion
    }
}
