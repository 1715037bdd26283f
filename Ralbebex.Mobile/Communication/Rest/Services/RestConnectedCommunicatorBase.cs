using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Entities;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Communication.Helpers;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Communication.Services;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Unity;
using Ralbebex.Mobile.Communication.Rest.Helpers;

namespace Ralbebex.Mobile.Communication.Rest.Services
{
    /// <summary>
    /// Classe de base para um objeto que encaminha mensagens para serem enviadas a um servidor utilizando protocolo HTTP.
    /// </summary>
    public abstract class RestConnectedCommunicatorBase<T> : WGlnCommunicator<T>, IRestCommunicator where T : class, IMessageQueueEntity, new()
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RestConnectedCommunicatorBase(IUnityContainer container, IDatabaseService dbService) : base(container, dbService)
        {
        }

        /// <summary>
        /// Sends the request in a message to the server using HTTP.
        /// Serialized request.
        ///
        /// ///////////////////////////////////////////////////////
        /// WARNING: WGn v.3 messages are being encoded IN THIS ASSEMBLY as Rest messages.
        /// ///////////////////////////////////////////////////////
        /// </summary>
        /// <param name="msg"></param>
        protected override async Task<bool> SendHttpRequest(IMessageQueueEntity msg, CancellationToken msgCancellationToken)
        {
            // Any exception from logging or sending ends here and reports failure, so callers only
            // ever see true or false.
            try
            {
                Logger.Information("outbound msg:");
                Logger.Information(msg.MessageBody);
                HttpStatusCode httpStatusCode = await SendRestHttpRequest(msg, msgCancellationToken);
                // Only 200 counts as success; other 2xx codes such as 204 are logged and treated
                // as failures.
                if (httpStatusCode != HttpStatusCode.OK)
                {
                    Logger.Error($"Request for {msg.Command} returned HTTP status code {httpStatusCode}.");
                }
                return httpStatusCode == HttpStatusCode.OK;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "SendHttpRequest exception");
            }
            return false;
        }

        /// <summary>
        /// Rest specific serialization.  Required in the case that JSON is used instead of XML.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        protected override string SerializeMessage(IRequest request)
        {
            // Unknown command names parse to NONE and still pass through the JSON check.
            var cmd = EnumUtil.Parse<Commands>(request.Cmd, Commands.NONE);
            // IsJsonRequest returns true here, so every request is sent as JSON unless a subclass
            // overrides it.
            if (IsJsonRequest(cmd))
            {
                return JsonConvert.SerializeObject(request);
            }
            return base.SerializeMessage(request);
        }

        /// <summary>
        /// Method to send HTTP Request
        /// </summary>
        /// <param name="msg"></param>
        private async Task<HttpStatusCode> SendRestHttpRequest(IMessageQueueEntity msg, CancellationToken cancellationToken)
        {
            HttpResponseMessage response = null;

            try
            {
                // Cancellation before any work throws, as does cancellation after URL lookup below,
                // so a request that was never sent is not reported as success.
                cancellationToken.ThrowIfCancellationRequested();

                SetHttpTimeout();

                Logger.Information("SendHttpRequest");
                var urlToUse = LoadBalancer.GetServerUrlForCommand(msg.Command);
                Logger.Debug($"Request URL: {urlToUse}");
                var requestMethod = LoadBalancer.GetHttpRequestMethod(msg.Command);

                // Throwing here keeps the caller from treating a cancelled send as delivered.
                cancellationToken.ThrowIfCancellationRequested();

                var time = new Stopwatch();
                time.Start();

                if (requestMethod == HttpMethod.Get)
                {
                    string contentMimeType = GetMimeForResponse(msg.Command);
                    // DefaultRequestHeaders belongs to the shared client, so clearing it affects
                    // every later request on that client, not just this GET.
                    httpClient.DefaultRequestHeaders.Clear();
                    httpClient.DefaultRequestHeaders.Accept.Add(
                        new MediaTypeWithQualityHeaderValue(contentMimeType));
                    // GET sends the message as a query string built from the XML attributes of the
                    // body's top-level element.
                    string queryToUse = BuildRequestQuery(msg);
                    Logger.Debug($"GET request: {queryToUse}");
                    var fullUriToUse = urlToUse + queryToUse;
                    response = await httpClient.GetAsync(fullUriToUse, cancellationToken);
                }
                else if (requestMethod == HttpMethod.Post)
                {
                    string contentMimeType = GetMimeForRequest(msg.Command);
                    var content = new StringContent(msg.MessageBody);
                    content.Headers.ContentType = new MediaTypeHeaderValue(contentMimeType);
                    Logger.Debug("POST request");
                    response = await httpClient.PostAsync(new Uri(urlToUse), content, cancellationToken);
                }
                time.Stop();

                // Latency is cleared on every send; the stopwatch reading is not stored.
                Latency = null;

                // If the method is neither GET nor POST, response stays null, and dereferencing it
                // in the callees throws and ends in the general catch below.
                await PublishEventResponse(msg, response);

                return response.StatusCode;
            }
            catch (OperationCanceledException ocex)
            {
                // A cancellation without the caller's token being cancelled is treated as an HTTP
                // timeout, so it returns 408 instead of propagating.
                if (cancellationToken.IsCancellationRequested)
                {
                    throw ocex;
                }

                await PublishEventResponse(msg, null);
                return HttpStatusCode.RequestTimeout;
            }
            catch (HttpRequestException httpEx)
            {
                Logger.Error(httpEx, "SendHttpRequest HTTP exception");
                ChangeServer(httpEx, msg);
                await PublishEventResponse(msg, null);
                // Rethrowing with throw ex resets the stack trace; the outer SendHttpRequest then
                // turns this into false.
                throw httpEx;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "SendHttpRequest exception");
                ChangeServer(ex, msg);
                await PublishEventResponse(msg, null);
                return HttpStatusCode.BadRequest;
            }
            finally
            {
                // Disposal happens after PublishEventResponse has already read the body.
                response?.Dispose();
            }
        }

        /// <summary>
        /// Change the server URL if in the current one is unavailable.
        /// </summary>
        /// <param name="sendEx"></param>
        /// <param name="msg"></param>
        protected void ChangeServer(Exception sendEx, IMessageQueueEntity msg)
        {
            // Failures while switching servers are swallowed so they never hide the original send
            // error.
            try
            {
                //check if transport didn't work
                if (sendEx.InnerException is WebException err && err.Status == WebExceptionStatus.ConnectFailure)
                {
                    //changes the url
                    var newUrl = LoadBalancer.ChangeUrlForCommand(msg.Command);
                    if (!string.IsNullOrEmpty(newUrl))
                    {
                        Logger.Information($"Connection out of service; switching to URL '{newUrl}'");
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Method that identifies if is JSON request.
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        protected virtual bool IsJsonRequest(Commands cmd)
        {
            //Lets start defauilt all as Json to fix issue
            return true;
        }

        /// <summary>
        /// Method used to return the mime for request.
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        protected string GetMimeForRequest(Commands cmd)
        {
            if (IsJsonRequest(cmd))
            {
                return SupportedMIME.json.GetMimeType();
            }
            return SupportedMIME.Xml.GetMimeType();
        }

        /// <summary>
        /// Method to return the mime for the response.
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        protected string GetMimeForResponse(Commands cmd)
        {
            // Only ConnectedLogon asks for a JSON reply on GET; every other command accepts XML.
            if (cmd == Commands.ConnectedLogon)
            {
                return SupportedMIME.json.GetMimeType();
            }
            return SupportedMIME.Xml.GetMimeType();
        }

        /// <summary>
        /// Always publishes one event per attempt; a null response yields IsValid false and a null
        /// ResponseBody.
        /// </summary>
        private async Task PublishEventResponse(IMessageQueueEntity msg, HttpResponseMessage response)
        {
            var msgReceivedParams = new MessageEventArgs()
            {
                Command = msg.Command,
                MessageId = msg.Id,
                IsValid = response != null && response.StatusCode == HttpStatusCode.OK,
                RequestBody = msg.MessageBody
            };

            if (response != null)
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    msgReceivedParams.ResponseBody = await response.Content.ReadAsStringAsync();
                }
                else
                {
                    Logger.Warning("HttpStatusCode: " + response.StatusCode.ToString());
                }
            }

            Logger.Information("inbound msg:");
            Logger.Information(msgReceivedParams.ResponseBody);
            PublishEvent(msgReceivedParams);
        }

        /// <summary>
        /// Throws a null reference if the body is not valid XML, because XmlToDictionary then
        /// returns null.
        /// </summary>
        protected string BuildRequestQuery(IMessageQueueEntity msg)
        {
            return msg.MessageBody.XmlToDictionary().DictionaryToQueryString();
        }

        #region Implements  Interface
        /// <summary>
        /// Explicit implementation exposes the base SendMessage through IRestCommunicator without
        /// adding a public overload.
        /// </summary>
        Task IRestCommunicator.SendMessage<TReq>(TReq request, CancellationToken cancellationToken)
        {
            return base.SendMessage<TReq>(request, cancellationToken);
        }
        #endregion
    }
}
