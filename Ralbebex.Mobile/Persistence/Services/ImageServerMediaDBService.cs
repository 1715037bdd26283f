/*
 * Keeps image-server media in its own SQLite database, which holds only the ImageServerMedia
 * table. Media is saved or upserted, then read back by owner or picked one at a time for upload. A
 * row is eligible when it is ready to send, not uploading and has at most five retries; the lowest
 * Priority value goes first. A failed attempt raises the retry count and clears the uploading
 * flag, and the reset step does the same for every row still marked uploading. Uploaded or
 * orphaned media is deleted by row or by image id.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Services;
using Ralbebex.Mobile.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Persistence.Interfaces;

namespace Ralbebex.Mobile.Persistence.Services
{
    public class ImageServerMediaDBService : SQLiteDatabaseService, IImageServerMediaDBService
    {
        #region Properties
		protected ILoggerService Logger { get; } = new PrefixLoggerProxy(nameof(ImageServerMedia));

        /// <summary>
        /// A row at exactly 5 retries still qualifies, and at 6 it is left out of both the count
        /// and the next-upload query.
        /// </summary>
        private const int MAX_UPLOAD_RETRY_COUNT = 5;

        /// <summary>
        /// Counts rows that are ready to send, not uploading and within the retry limit.
        /// </summary>
        private readonly string CountUploadImageServerMedia = $"SELECT COUNT (*) FROM {nameof(ImageServerMedia)} WHERE {nameof(ImageServerMedia.ReadyToSend)} == 1 AND {nameof(ImageServerMedia.IsUploading)} == 0 AND {nameof(ImageServerMedia.RetryCount)} <= {MAX_UPLOAD_RETRY_COUNT}";
        /// <summary>
        /// From the same eligible rows, picks the one with the lowest Priority value.
        /// </summary>
        private readonly string SelectNextUploadImageServerMedia = $"SELECT * FROM {nameof(ImageServerMedia)} WHERE {nameof(ImageServerMedia.ReadyToSend)} == 1 AND {nameof(ImageServerMedia.IsUploading)} == 0 AND {nameof(ImageServerMedia.RetryCount)} <= {MAX_UPLOAD_RETRY_COUNT} ORDER BY {nameof(ImageServerMedia.Priority)} LIMIT 1";
        private const string SelectImageServerMediasByOwnerId = "SELECT * FROM ImageServerMedia WHERE OwnerId = ?";
        /// <summary>
        /// Finds media whose owner id matches no row in either inspection table, whatever its
        /// upload state.
        /// </summary>
        private const string SelectFailedToSentImageServerMedia = "SELECT * FROM ImageServerMedia WHERE OwnerId NOT IN (SELECT Id FROM DVSC_InspectionPoint) AND OwnerId NOT IN (SELECT Id FROM DVSC_InspectionRecord)";
        /// <summary>
        /// Releases every row still marked uploading and charges it one retry, so an interrupted
        /// upload counts as a failed attempt.
        /// </summary>
        private const string ResetUploadingImageServerMedia = "UPDATE ImageServerMedia SET RetryCount = RetryCount + 1, IsUploading = 0 WHERE IsUploading == 1";
        /// <summary>
        /// The image id is formatted straight into the SQL text, which is why callers double any
        /// single quote first, so ab'c becomes ab''c.
        /// </summary>
        private const string IncrementRetryCountByImageId = "UPDATE ImageServerMedia SET RetryCount = RetryCount + 1, IsUploading = 0 WHERE ImageId = '{0}'";
        private const string DeleteImageServerMediaByImageId = "DELETE FROM ImageServerMedia WHERE ImageId = '{0}'";
        #endregion Properties

        public ImageServerMediaDBService() : base(null)
        {
        }

        public bool SaveMedia(IEnumerable<ImageServerMedia> photos)
        {
            try
            {
                Logger.Information($"Saving {photos.Count()} number of media");
                return InsertItems(photos);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Error in saving ImageServer media");
                // The error is logged and then rethrown, so callers still see the exception.
                throw;
            }
        }

        /// <summary>
        /// This updates or inserts a new media in the database
        /// </summary>
        /// <param name="media">the media to be upserted</param>
        public bool UpdateMedia(ImageServerMedia media)
        {
            try
            {
                // Returns true only when exactly one row was affected.
                return InsertOrReplace(media) == 1;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Error in updating ImageServer media");
                throw;
            }
        }

        public List<ImageServerMedia> GetImageServerMediaById(string ownerId)
        {
            var request = Query<ImageServerMedia>(SelectImageServerMediasByOwnerId, ownerId);
            return request;
        }

        public List<ImageServerMedia> GetFailedImageServerMediaToBeSent()
        {
            var failedMedia = Query<ImageServerMedia>(SelectFailedToSentImageServerMedia);
            return failedMedia;
        }

        public int GetUploadMediaCount()
        {
            return this.ExecuteScalar<int>(CountUploadImageServerMedia);
        }

        public ImageServerMedia GetNextUploadMedia()
        {
            var mediaList = Query<ImageServerMedia>(SelectNextUploadImageServerMedia);
            // A null list and an empty list both yield null.
            return mediaList?.FirstOrDefault();
        }

        public int ResetUploadingMedia()
        {
            return this.ExecuteScalar<int>(ResetUploadingImageServerMedia);
        }

        public int IncrementRetryCount(string imageId)
        {
            return this.ExecuteScalar<int>(string.Format(IncrementRetryCountByImageId, imageId?.Replace("'", "''")));
        }

        public int DeleteMediaByImageId(string imageId)
        {
            return this.ExecuteScalar<int>(string.Format(DeleteImageServerMediaByImageId, imageId?.Replace("'", "''")));
        }

        /// <summary>
        /// Delete the media from database.
        /// </summary>
        /// <param name="image">image.</param>
        public async Task DeleteMedia(ImageServerMedia image)
        {
            try
            {
                // Runs the delete on a thread-pool task; ConfigureAwait(false) resumes without the
                // caller's context.
                await Task.Run(() => Delete(image)).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Error in deleting ImageServer media");
                throw;
            }
        }

        public void RemoveAllMedia()
        {
            DeleteAll<ImageServerMedia>();
            Logger.Information($"Table data are deleted");
        }

        public override List<Type> GetTables()
        {
            return new List<Type>
            {
                typeof(ImageServerMedia),
            };
        }

        /// <summary>
        /// The new modifier hides the base ResetAllTables instead of overriding it, so a call
        /// through a base-typed reference runs the base version.
        /// </summary>
        new public void ResetAllTables()
        {
            DropDatabase(true);
            Logger.Information($"Table is recreated");
        }
    }
}
