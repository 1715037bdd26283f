using Ralbebex.Mobile.Communication.Entities;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Messages;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Unity;

namespace Ralbebex.Mobile.Communication.Services
{
    //
    // Image/Media is being implemented differently from the other standard GTN commands. For Image/Media,
    // the data (contents of the image file) must not be hex encoded, as is normally the case for Base64 POST
    // content. The image must be in its native binary format. Also, the target end point is specific only 
    // to the type of content being sent.
    // 
    public class ImageMediaConnectedCommunicator<T> : WGlnCommunicator<T>, IImageMediaCommunicator
        where T : class, IMessageQueueEntity, new()
    {
        /// <summary>
        /// Used as the QueueId on every entity this communicator builds, so queued image items can
        /// be told apart from other channels.
        /// </summary>
        protected override string Channel => "ImageMedia";

        public ImageMediaConnectedCommunicator(IUnityContainer container, IDatabaseService dbService) : base(container, dbService) { }

        /// <summary>
        /// Assumes the request is an UploadImageRequest; any other type makes req null and the
        /// property reads below throw NullReferenceException.
        /// </summary>
        protected override T BuildQueueItem(IRequest request)
        {
            var req = request as UploadImageRequest;

            // An unrecognised Cmd string falls back to default(Commands) rather than failing.
            Commands cmd = EnumUtil.Parse(req.Cmd, default(Commands));

            var entity = new T()
            {
                Command = cmd,
                Id = req.ImageId,
                MessageRawBody = req.Content,
                RetryCount = req.RetryCount,
                Timestamp = DateTime.Now,
                QueueId = Channel            
            };

            return entity;
        }

        protected override HttpRequestMessage BuildRequestMessage(IMessageQueueEntity message)
        {
            // For UploadImageMedia this can be null when no image storage service is configured,
            // leaving a URL that starts with the query string.
            string url = LoadBalancer.GetServerUrlForCommand(message.Command);
            Logger.Debug($"ImageId {message.Id} will be posted to URL: {url}");

            // Building the upload request: the image storage URL and its associated parameters

            url = url + $"?tid={message.Id}";
            // The ticket is URL-encoded because it travels in the query string rather than in a
            // header.
            url = url + $"&authTicket={HttpUtility.UrlEncode(Resolver.Resolve<IAuthTicketService>().AuthTicket.Ticket.Value)}";
            url = url + "&detailresponse=true";
            
            var request = new HttpRequestMessage(HttpMethod.Post, url)
            {
                Content = new ByteArrayContent(message.MessageRawBody)
            };
            // The body is sent as binary JPEG, so the content type must be image/jpeg rather than
            // a form or text type.
            request.Content.Headers.ContentType = new MediaTypeHeaderValue("image/jpeg");
            PrintCurrentHeaderToLog(request);

            return request;
        }

        public async Task<bool> SendMessageImmediately<TReq>(TReq request)
            where TReq : IRequest
        {
            return await SendMessageImmediately(request, CancellationToken.None);
        }

        /// <summary>
        /// Sends the item straight away without queueing; any failure, including a bad request
        /// type, is logged and reported as false instead of thrown.
        /// </summary>
        public async Task<bool> SendMessageImmediately<TReq>(TReq request, CancellationToken token)
            where TReq : IRequest
        {
            bool sent = false;

            try
            {
                var q = BuildQueueItem(request);
                sent = await SendImmediately(q, token);
            }
            catch (Exception e)
            {
                // Keeps only the exception message for later reporting; the stack trace is not
                // kept.
                Container.Resolve<IAdditionalInfoService>().ExceptionAbbreviated = e.Message;
                Logger.Error($"Error sending image server message : {e.Message}");
            }

            return sent;
        }
    }
}
