namespace Ralbebex.Mobile.UiControls.Interfaces
{
    /// <summary>
    /// Get a camera photo.
    /// </summary>
    public interface IMediaFile
    {
        /// <summary>
        /// Gets the path.
        /// </summary>
        string Path { get; }
        /// <summary>
        /// Gets the stream.
        /// </summary>
        System.IO.Stream GetStream();
    }
}
