/*
 * Queues image media for upload and sends it to an image server one item per timer tick.
 * UploadMedia marks items ready in the database and raises a pending count. While that count is
 * positive and the auth ticket is valid, a periodic loop started by Resume sends the next stored
 * item. Server answers come back through the CommMessageReceived event: success deletes the row
 * and lowers the count, and most failures raise the item's stored retry count. An invalid ticket
 * stops the loop. A later AuthTicketSuccessful event restarts it, and an AuthTicketUnsuccessful
 * event schedules a new ticket request.
 */
namespace Ralbebex.Mobile.Ui.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using GARVEVEX.Foundation.Core.Extensions;
    using GARVEVEX.Foundation.Core.Interfaces;
    using GARVEVEX.Foundation.Core.UnityExt;
    using GARVEVEX.Foundation.Core.Utils;
    using Xamarin.Forms;
    using Ralbebex.Mobile.Core.Interfaces;
    using Ralbebex.Mobile.Communication.Enums;
    using Ralbebex.Mobile.Communication.Events;
    using Ralbebex.Mobile.Communication.Interfaces;
    using Ralbebex.Mobile.Communication.Messages;
    using Ralbebex.Mobile.Core.Models;
    using Ralbebex.Mobile.Persistence.Interfaces;
    using Ralbebex.Mobile.Communication;
    using Ralbebex.Mobile.Core;
    using GARVEVEX.Foundation.Core;

    public class UploadMediaService : IUploadMediaService
    {
        /// <summary>
        /// Seconds to wait after an AuthTicketUnsuccessful event before asking for a new ticket.
        /// </summary>
        private const int AUTH_TICKET_GET_DELAY_SEC = 30;

        private ILoggerService Logger = new PrefixLoggerProxy(typeof(UploadMediaService));
        /// <summary>
        /// Resume starts the periodic upload loop only while this source is not active, and Suspend
        /// cancels it, so these two calls switch the loop on and off.
        /// </summary>
        private ReusableCancellationTokenSource TokenSource { get; } = new ReusableCancellationTokenSource();

        /// <summary>
        /// Period between ticks of the upload loop; each tick sends at most one item. It reads the
        /// constant declared below, which is allowed because constants are compile-time values.
        /// </summary>
        private TimeSpan UploadMessageDelay = TimeSpan.FromMilliseconds(IMAGE_SERVER_UPLOAD_DELAY_MSEC);

        // The Delay before sending Next upload image message to Server.
        // This is done so that the components have a time to complete themselves, so that the async message does not block the UI
        private const int IMAGE_SERVER_UPLOAD_DELAY_MSEC = 500;

        public IEventUtil EventUtil => Resolver.Resolve<IEventUtil>();

        private INetworkService NetworkService => Resolver.Resolve<INetworkService>();

        private IImageMediaCommunicator Communicator => Resolver.Resolve<IImageMediaCommunicator>();

        [SimpleEventBroker.Publishes(nameof(ImageMediaUploadSuccessful))]
        public event EventHandler ImageMediaUploadSuccessful;

        [SimpleEventBroker.Publishes(nameof(ImageMediaUploadUnsuccessful))]
        public event EventHandler ImageMediaUploadUnsuccessful;

        /// <summary>
        /// Incremented by UploadMedia, decremented on a successful upload response, and overwritten
        /// with the database count whenever Resume starts a loop. Failed sends and failed responses
        /// leave it unchanged, so the loop keeps ticking for those items.
        /// </summary>
        private int _pendingImages;

        public int PendingImages
        {
            get => _pendingImages;
            set => _pendingImages = value;
        }

        private IImageServerMediaDBService DatabaseService => Resolver.Resolve<IImageServerMediaDBService>();

        public UploadMediaService()
        {
        }

        private IAuthTicketService AuthTicketService => Resolver.Resolve<IAuthTicketService>();

        private ILocalizationService Localization => Resolver.Resolve<ILocalizationService>();

        private void MarkReadyToUpload(ImageServerMedia media)
        {
            media.ReadyToSend = true;
            DatabaseService.UpdateMedia(media);
        }

        /// <summary>
        /// Saved before the send so the row is recorded as in flight; Resume calls
        /// ResetUploadingMedia on these rows before starting a new loop.
        /// </summary>
        private void MarkUploading(ImageServerMedia media)
        {
            media.IsUploading = true;
            DatabaseService.UpdateMedia(media);
        }

        /// <summary>
        /// Null media is ignored; the item is saved as ready before the pending count is raised.
        /// </summary>
        public void UploadMedia(ImageServerMedia media)
        {
            if (media != null)
            {
                Logger.Information($"Add media ID {media?.Id} to queue");
                MarkReadyToUpload(media);
                Interlocked.Increment(ref _pendingImages);
            }
        }

        public void UploadMedias(IEnumerable<ImageServerMedia> medias)
        {
            medias?.ForEach(m => UploadMedia(m));
        }

        /// <summary>
        /// Does nothing while a loop is active. Otherwise it resets in-flight rows, reloads
        /// PendingImages from the database count, and runs ResumeUploadImageServerMedia every 500
        /// ms with the current token.
        /// </summary>
        public void Resume()
        {
            Logger.Information($"Resuming");

            if (!TokenSource.IsActive())
            {
                DatabaseService.ResetUploadingMedia();

                PendingImages = DatabaseService.GetUploadMediaCount();

                PeriodicTask.Run(ResumeUploadImageServerMedia, UploadMessageDelay, TokenSource.GetToken());
            }
        }

        public void Suspend()
        {
            Logger.Information($"Suspending");
            TokenSource.Cancel();
        }

        /// <summary>
        /// Each tick does nothing while no images are pending. With a valid ticket it sends the
        /// next item. Without one, it asks for a new ticket only if some ticket is held, then stops
        /// the loop, which OnAuthTicketSuccessFul restarts through Resume.
        /// </summary>
        private void ResumeUploadImageServerMedia()
        {
            if (PendingImages > 0)
            {
                if (AuthTicketService.IsValidAuthTicket)
                {
                    SendNextUploadImageServerMedia();
                }
                else
                {
                    if (AuthTicketService.HasAuthTicket)
                    {
                        AuthTicketService.RequestAuthTicket();
                    }
                    Suspend();
                }
            }
        }

        private void IncrementRetryCount(string imageId)
        {
            var affectedRows = DatabaseService.IncrementRetryCount(imageId);
            Logger.Error($"Unable to upload an Image. TId[{imageId}] AffectedRows[{affectedRows}]");
        }

        /// <summary>
        /// Being async void, the periodic tick does not wait for the send. When offline, or when
        /// the database returns no media, the tick does nothing. A false result from
        /// SendMessageImmediately raises the stored retry count; the server's answer arrives
        /// separately through OnMessageReceived.
        /// </summary>
        private async void SendNextUploadImageServerMedia()
        {
            if (NetworkService.IsConnected)
            {
                //Receives the next upload media item
                var media = DatabaseService.GetNextUploadMedia();
                if (media != null)
                {
                    MarkUploading(media);
                    //Send the upload media message async
                    if (!await Communicator.SendMessageImmediately(new UploadImageRequest
                    {
                        ImageId = media.ImageId,
                        Content = media.Content,
                        RetryCount = media.RetryCount,
                    }))
                    {
                        IncrementRetryCount(media.ImageId);
                    }
                }
            }
        }

        /// <summary>
        /// The response's MessageId is used as the image ID, both in the log and to delete the
        /// uploaded row.
        /// </summary>
        private void OnUploadImageSuccessful(MessageEventArgs e)
        {
            Interlocked.Decrement(ref _pendingImages);

            Logger.Information($"Image upload successful. TId[{e.MessageId}]");
            
            LogResponseBody(e, nameof(OnUploadImageSuccessful));

            var affectedRows = DatabaseService.DeleteMediaByImageId(e.MessageId);
            Logger.Debug($"Uploaded image deleted. TId[{e.MessageId}] AffectedRows[{affectedRows}]");
        }

        private void OnUploadImageUnsuccessful(MessageEventArgs e)
        {
            Logger.Information($"Image upload unsuccessful. TId[{e.MessageId}]");

            LogResponseBody(e, nameof(OnUploadImageUnsuccessful));

            string error = CheckForResponseError(e.ResponseBody);
            // The retry count rises only for a non-blank error other than duplicate content,
            // compared in lower case, so "Duplicate Content" also skips it. An empty body or an
            // unparsable response gives null and leaves the count unchanged.
            if (!string.IsNullOrWhiteSpace(error) && error.ToLower() != "duplicate content")
            {
                IncrementRetryCount(e.MessageId);
            }
        }

        private void LogResponseBody(MessageEventArgs e, string label)
        {
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug(label + " response: " + e.ResponseBody + " ");
            }
        }

        /// <summary>
        /// Returns null when the body is empty or deserialization throws; parse errors are logged,
        /// not rethrown.
        /// </summary>
        private string CheckForResponseError(string body)
        {
            string error = null;
            try
            {
                if (!string.IsNullOrEmpty(body))
                {
                    var response = GARVEVEX.Foundation.Core.Xml.Serializer.Deserialize<ImageServerResponse>(body);
                    error = response.ImageError();
                }
                else
                {
                    Logger.Information("No payload in response from ImageServer");
                }
            }
            catch (Exception ex)
            {
                Logger.Information(ex, $"Error parsing response from ImageServer");
            }
            return error;
        }

        #region Event Handlers

        #region Subscribed Events

        /// <summary>
        /// Restarts the loop that ResumeUploadImageServerMedia stopped for lack of a valid ticket.
        /// </summary>
        [SimpleEventBroker.SubscribesTo("AuthTicketSuccessful")]
        public void OnAuthTicketSuccessFul(object sender, EventArgs e)
        {
            Logger.Debug(nameof(OnAuthTicketSuccessFul));
            Resume();
        }

        /// <summary>
        /// Every communicator message passes through here; for upload responses, IsValid picks the
        /// success or failure path.
        /// </summary>
        [SimpleEventBroker.SubscribesTo("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
        public void OnMessageReceived(object sender, MessageEventArgs e)
        {
            // Only image upload responses are handled here.
            if (e != null && e.Command == Commands.UploadImageMedia)
            {
                if (e.IsValid)
                {
                    OnUploadImageSuccessful(e);
                }
                else
                {
                    OnUploadImageUnsuccessful(e);
                }
            }
        }

        [SimpleEventBroker.SubscribesTo("AuthTicketUnsuccessful", typeof(EventHandler<AuthTicketUnsuccessfulEventArgs>))]
        public void OnAuthTicketUnsuccessful(object sender, AuthTicketUnsuccessfulEventArgs e)
        {
            Logger.Error($"AuthTicket fail: \n Error Code - {e.ResCode} Reason - {Localization.GetString(e.ErrMsg)}");
            Logger.Error($"Could not get auth ticket from the server. Retry in {AUTH_TICKET_GET_DELAY_SEC} secs.");

            // Fire-and-forget retry: after 30 seconds the ticket is checked again and requested
            // only if it is still invalid, since another request may have succeeded meanwhile.
            Task.Run(async () =>
            {
                // delay 30 sec before retrying
                await Task.Delay(TimeSpan.FromSeconds(AUTH_TICKET_GET_DELAY_SEC));

                // if there is still no valid ticket
                if (!AuthTicketService.IsValidAuthTicket)
                {
                    Logger.Information($"Retrying to get the auth ticket from the server...");
                    AuthTicketService.RequestAuthTicket();
                }
                else
                {
                    // already has a auth ticket
                    Logger.Warning($"Retried to get the auth ticket but ticket is already valid");
                }
            });
        }
        #endregion
        #endregion
    }
}
