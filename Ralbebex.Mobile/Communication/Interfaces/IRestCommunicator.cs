using System.Threading;
using System.Threading.Tasks;

namespace Ralbebex.Mobile.Communication.Interfaces
{
    /// <summary>
    /// This is the communicator which handles all communication between Evo and WTP. It will either
    /// save the request to the database, or send it to WTP immediately via https.
    /// </summary>
    public interface IRestCommunicator
    {

        /// <summary>
        /// This function will process all incomming requests. It will serialize the object to json and
        /// check if the request is immediate. If not, it will save the object to the database, to be sent
        /// in the next poll request. If it is immediate, the library will attempt to send it to WTP via
        /// https immediately.
        /// </summary>
        /// <param name="request">The request object (class name must be the same as the 'cmd' param sent to WTP)</param>
        Task SendMessage<TReq>(TReq request) where TReq : IRequest;

        /// <summary>
        /// This function will process all incomming requests. It will serialize the object to json and
        /// check if the request is immediate. If not, it will save the object to the database, to be sent
        /// in the next poll request. If it is immediate, the library will attempt to send it to WTP via
        /// https immediately with a cancallation token.
        /// </summary>
        /// <param name="request">The request object (class name must be the same as the 'cmd' param sent to WTP)</param>
        /// <param name="cancellationToken">The cancellation token</param>
        Task SendMessage<TReq>(TReq request, CancellationToken cancellationToken) where TReq : IRequest;
    }
}
