/*
 * Sends a GeotabVinRequest as one HTTP GET whose URL is the request body, with the ISsoService
 * auth ticket attached as a glnAuthCookie cookie for that URL. Each call builds a new cookie
 * handler and HttpClient and stores the client in the httpClient field. A caller may get the
 * server's response, null, or an empty response with status ExpectationFailed. Only
 * HttpRequestException and caller cancellation before the send reach the caller as exceptions.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Rest.Interfaces;
using Ralbebex.Mobile.Communication.Rest.Services;
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Ralbebex.Mobile.Communication.Rest.Services
{
    public class RestGeotabCommunicator : IRestGeotabCommunicator
    {
        protected HttpClient httpClient;

        /// <summary>
        /// Logger
        /// </summary>
        protected ILoggerService Logger { get; } = new PrefixLoggerProxy(nameof(RestGeotabCommunicator));

        public async Task<HttpResponseMessage> SendRestHttpRequest(GeotabVinRequest request, CancellationToken cancellationToken)
        {
            HttpResponseMessage response = null;

            try
            {
                cancellationToken.ThrowIfCancellationRequested();

                // The handler with the cookie is given to the HttpClient, so the cookie is sent.
                var cookieContainerHandler = new HttpClientHandler { CookieContainer = new CookieContainer() };
                // new Uri throws UriFormatException when the body is not an absolute URI. That
                // exception reaches the general catch below and returns ExpectationFailed.
                cookieContainerHandler.CookieContainer.Add(new Uri(request.RequestBody), new Cookie("glnAuthCookie", Resolver.Resolve<ISsoService>().AuthTicket));

                httpClient = new HttpClient(cookieContainerHandler);

                Logger.Information("SendHttpRequest");

                if (cancellationToken.IsCancellationRequested)
                {
                    return null;
                }

                // Every exception from the GET, including HttpRequestException, is caught here and
                // the method returns null. The token is not passed to GetAsync, so cancellation
                // does not interrupt the request.
                try
                {
                    Logger.Information($"Request: {request.RequestBody}");
                    var uri = new Uri(request.RequestBody);
                    Logger.Information($"Request URI: {uri.ToString()}");
                    response = await httpClient.GetAsync(uri);
                }
                catch (Exception)
                {
                    return response;
                }

                return response;
            }
            catch (OperationCanceledException ocex)
            {
                // Cancellation requested by the caller is rethrown. Any other cancellation returns
                // ExpectationFailed.
                if (cancellationToken.IsCancellationRequested)
                {
                    throw ocex;
                }

                response = response ?? new HttpResponseMessage();
                response.StatusCode = HttpStatusCode.ExpectationFailed;
                return response;
            }
            catch (HttpRequestException httpEx)
            {
                Logger.Error(httpEx, "SendHttpRequest HTTP exception");
                throw httpEx;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "SendHttpRequest exception");
                // On every path that reaches this point, response is still null, so a new empty
                // HttpResponseMessage carries the status.
                response = response ?? new HttpResponseMessage();
                response.StatusCode = HttpStatusCode.ExpectationFailed;
                return response;
            }
        }
    }
}
