/*
 * Declares one asynchronous HTTP send of a GeotabVinRequest that returns the raw
 * HttpResponseMessage, leaving status checks to callers.
 */
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Rest.Services;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Ralbebex.Mobile.Communication.Rest.Interfaces
{
    public interface IRestGeotabCommunicator
    {
        Task<HttpResponseMessage> SendRestHttpRequest(GeotabVinRequest request, CancellationToken cancellationToken);
    }
}
