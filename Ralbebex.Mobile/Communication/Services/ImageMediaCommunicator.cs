/*
 * Chooses the image-media communicator for demo or connected mode and forwards
 * SendMessageImmediately to it. Each implementation is resolved by name from the container once
 * and cached in its own property. The choice is made from Config.IsDemoMode on every access, so a
 * mode switch takes effect at the next send.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Communication.Interfaces;
using Unity;
using System.Threading.Tasks;
using Ralbebex.Mobile.Core.Interfaces;
using System.Threading;
using Unity.Resolution;
using Ralbebex.Mobile.Communication.Messages;

namespace Ralbebex.Mobile.Communication.Services
{
    public class ImageMediaCommunicator : IImageMediaCommunicator
    {
        [Dependency]
        public IUnityContainer Container { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }

        protected IImageMediaCommunicator ImageMediaChannelCommunicator { get; set; }
        protected IImageMediaCommunicator ImageMediaDemoCommunicator { get; set; }

        [Dependency]
        public IConfiguration Config { get; set; }

        /// <summary>
        /// Both cached instances are kept, so switching mode back and forth reuses them instead of
        /// resolving again.
        /// </summary>
        public virtual IImageMediaCommunicator Communicator
        {
            get
            {
                IImageMediaCommunicator comm = null;
                if (Config.IsDemoMode)
                {
                    if (ImageMediaDemoCommunicator == null)
                    {
                        ImageMediaDemoCommunicator = ResolveComm("ImageMediaDemoCommunicator");
                    }
                    comm = ImageMediaDemoCommunicator;
                }
                else
                {
                    if (ImageMediaChannelCommunicator == null)
                    {
                        ImageMediaChannelCommunicator = ResolveComm("ImageMediaConnectedCommunicator");
                    }
                    comm = ImageMediaChannelCommunicator;
                }

                return comm;
            }
        }

        /// <summary>
        /// Unlike the ResolveOrNull call in Communicator, Resolve throws when the name is not
        /// registered.
        /// </summary>
        protected virtual IImageMediaCommunicator ResolveComm(string name)
        {
            Logger.Information("Resolve " + name);
            return Container.Resolve<IImageMediaCommunicator>(name);
        }

        public Task<bool> SendMessageImmediately<TReq>(TReq request) where TReq : IRequest
        {
            // Passes CancellationToken.None, so a send made through this overload cannot be
            // cancelled.
            return SendMessageImmediately(request, CancellationToken.None);
        }

        public Task<bool> SendMessageImmediately<TReq>(TReq request, CancellationToken token) where TReq : IRequest
        {
            return Communicator.SendMessageImmediately<TReq>(request, token);
        }
    }
}
