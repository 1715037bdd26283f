using System.Threading;
using System.Threading.Tasks;

namespace Ralbebex.Mobile.Communication.Interfaces
{
    /// <summary>
    ///     This is the communicator to be used to send media(e.g. image) with and without base64 encoding.
    /// </summary>
    public interface IImageMediaCommunicator
    {
        /// <summary>
        ///     Sends media to the server with a request.
        /// </summary>
        /// <param name="request">Request(whose CMD should be IMAGE_REQ)</param>
        Task<bool> SendMessageImmediately<TReq>(TReq request) where TReq : IRequest;

        /// <summary>
        ///     Sends media to the server with a request. Cancellation token is a part of the HTTP request.
        /// </summary>
        /// <param name="request">Request(whose CMD should be IMAGE_REQ)</param>
        /// <param name="token">Cancellation token</param>
        Task<bool> SendMessageImmediately<TReq>(TReq request, CancellationToken token) where TReq : IRequest;
    }
}
