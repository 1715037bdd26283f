/*
 * Declares uploading either one ImageServerMedia item or a sequence of them in a single call.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Core.Models;

namespace Ralbebex.Mobile.Core.Interfaces
{
    public interface IUploadMediaService
    {
        void UploadMedia(ImageServerMedia media);
        void UploadMedias(IEnumerable<ImageServerMedia> media);
    }
}
