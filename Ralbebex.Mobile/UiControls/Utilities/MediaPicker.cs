/*
 * Implements photo and video picking and photo capture on top of the cross-platform media plugin
 * instance taken at construction. Each operation first checks the matching plugin capability and
 * throws ArgumentException when it is missing. It then awaits the plugin call and wraps any
 * returned file in MediaFile. A cancelled operation and a null plugin result both yield null, so
 * callers must handle null. Video capture always throws NotSupportedException.
 */
using System;
using System.Threading.Tasks;
using Ralbebex.Mobile.UiControls.Interfaces;
using Plugin.Media;
using Plugin.Media.Abstractions;

namespace Ralbebex.Mobile.UiControls.Utilities
{
    /// <summary>
    /// Implementation of <see cref="IMediaPicker"/> based on Plugin.Media.
    /// </summary>
    public class MediaPicker : IMediaPicker
    {
        private readonly IMedia media;

        /// <summary>Initializes a new instance of the <see cref="MediaPicker"/> class.</summary>
        public MediaPicker()
        {
            // The shared plugin instance is captured once, and the availability properties query
            // it on every read.
            this.media = CrossMedia.Current;
        }

        /// <inheritdoc/>
        public bool IsPhotoGalleryAvailable => media.IsPickPhotoSupported;

        /// <inheritdoc/>
        public bool IsCameraAvailable => media.IsCameraAvailable;

        /// <inheritdoc/>
        public bool IsVideoGalleryAvailable => media.IsPickVideoSupported;

        /// <inheritdoc/>
        public async Task<IMediaFile> PickPhoto()
        {
            if (!IsPhotoGalleryAvailable)
                throw new ArgumentException("Photo gallery is not available");

            try
            {
                var file = await media.PickPhotoAsync();
                // A null plugin result is passed on as null instead of being wrapped.
                return file == null ? null : new MediaFile(file);
            }
            catch(OperationCanceledException)
            {
                return null;
            }
        }

        /// <inheritdoc/>
        public async Task<IMediaFile> PickVideo()
        {
            if (!IsVideoGalleryAvailable)
                throw new ArgumentException("Video gallery is not available");

            try
            {
                var file = await media.PickVideoAsync();
                return file == null ? null : new MediaFile(file);
            }
            catch (OperationCanceledException)
            {
                return null;
            }
        }

        /// <inheritdoc/>
        public async Task<IMediaFile> TakePhoto()
        {
            if (!IsCameraAvailable)
            {
                throw new ArgumentException("Camera is not available");
            }

            var options = new StoreCameraMediaOptions();
            try
            {
                // Asks the plugin to open the rear camera by default.
                options.DefaultCamera = CameraDevice.Rear;
                var file = await media.TakePhotoAsync(options);
                return file == null ? null : new MediaFile(file);
            }
            catch (OperationCanceledException)
            {
                // Cancellation is reported as null, the same as when no file comes back.
                return null;
            }
        }

        /// <inheritdoc/>
        public Task<IMediaFile> TakeVideo()
        {
            throw new NotSupportedException("Taking a video is not supported");
        }
    }
}
