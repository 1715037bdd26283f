using Ralbebex.Mobile.Core.Models;
using GARVEVEX.Foundation.Core.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralbebex.Mobile.Persistence.Interfaces
{
    public interface IImageServerMediaDBService
    {
        /// <summary>
        /// This updates or inserts a new media in the database
        /// </summary>
        /// <param name="media">the media to be upserted</param>
        bool UpdateMedia(ImageServerMedia media);

        bool SaveMedia(IEnumerable<ImageServerMedia> photos);

        List<ImageServerMedia> GetImageServerMediaById(string ownerId);

        List<ImageServerMedia> GetFailedImageServerMediaToBeSent();

        /// <summary>
        /// Counts only rows eligible for upload, not every queued row.
        /// </summary>
        int GetUploadMediaCount();

        ImageServerMedia GetNextUploadMedia();

        /// <summary>
        /// Returns the value from ExecuteScalar, not necessarily the number of updated rows.
        /// </summary>
        int ResetUploadingMedia();

        int IncrementRetryCount(string imageId);

        int DeleteMediaByImageId(string imageId);

        /// <summary>
        /// Delete the media from database.
        /// </summary>
        /// <param name="image">image.</param>
        Task DeleteMedia(ImageServerMedia image);

        void RemoveAllMedia();

        /// <summary>
        /// Wipes and recreates the media table.
        /// </summary>
        void ResetAllTables();
    }
}
