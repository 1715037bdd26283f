using Ralbebex.Mobile.Communication.Demo.Services;
using Ralbebex.Mobile.Communication.Interfaces;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ralbebex.Mobile.Communication.Rest.Services
{
    /// <summary>
    /// Gives the demo communicator the IRestCommunicator send method. Requests go to
    /// DemoBaseCommunicator's own SendMessage with false as the second argument.
    /// </summary>
    public abstract class RestDemoCommunicatorBase<T> : DemoBaseCommunicator, IRestCommunicator where T : class, Communication.Entities.IMessageQueueEntity, new()
    {
        /// <summary>
        /// 1000 milliseconds is one second.
        /// </summary>
        protected const int DEMO_RESP_DELAY_MSECS = 1000;

        /// <summary>
        /// Sends message..
        /// </summary>
        /// <typeparam name="TReq"></typeparam>
        /// <param name="request"></param>
        /// <returns></returns>
        public async Task SendMessage<TReq>(TReq request, CancellationToken cancellationToken) where TReq : IRequest
        {
            // A cancelled token throws OperationCanceledException before anything is sent. The
            // token is not passed on, so cancelling after the send starts does not stop it.
            cancellationToken.ThrowIfCancellationRequested();
            if (!cancellationToken.IsCancellationRequested)
            {
                await SendMessage(request);
            }
        }

        public async Task SendMessage<TReq>(TReq request) where TReq : IRequest
        {
            await base.SendMessage(request, false);
        }
    }
}
