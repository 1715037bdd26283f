using System.Threading.Tasks;
using Ralbebex.Mobile.UiControls.Interfaces;

namespace Ralbebex.Mobile.UiControls.Interfaces
{
    /// <summary>
    /// Media provider.
    /// </summary>
    public interface IMediaPicker
    {
        /// <summary>
        /// Gets a value indicating whether camera the is available.
        /// </summary>
        bool IsCameraAvailable { get; }

        /// <summary>
        /// Gets a value indicating whether the photo gallery is available.
        /// </summary>
        bool IsPhotoGalleryAvailable { get; }

        /// <summary>
        /// Gets a value indicating whether the video gallery is available.
        /// </summary>
        bool IsVideoGalleryAvailable { get; }

        /// <summary>
        /// Takes a photo.
        /// </summary>
        /// <returns>IMediaFile.</returns>
        Task<IMediaFile> TakePhoto();

        /// <summary>
        ///Picks the photo.
        /// </summary>
        /// <returns>IMediaFile.</returns>
        Task<IMediaFile> PickPhoto();

        /// <summary>
        /// Takes the video.
        /// </summary>
        /// <returns>IMediaFile.</returns>
        Task<IMediaFile> TakeVideo();

        /// <summary>
        /// Picks the video.
        /// </summary>
        /// <returns>IMediaFile.</returns>
        Task<IMediaFile> PickVideo();
    }
}
