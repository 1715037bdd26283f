namespace GARVEVEX.Foundation.Core.Interfaces
{
    /// <summary>
    /// Image work done by the platform (decoding, scaling, drawing); the platform registers it.
    /// </summary>
    public interface IPictureService
    {
        /// <summary>
        /// Reads the image file at the given resolution and makes its thumbnail; both stay as
        /// they were when the file cannot be read.
        /// </summary>
        void ImportImage(string filePath, ref byte[] image, ref byte[] thumb, int resolution, bool rotate, bool compress);
        void ImportImage(string filePath, out byte[] image, out byte[] thumb, int resolution);
        void RemoveImageFile(string filePath);
        byte[] GetThumbFromImage(byte[] image, bool rotate = false);
        byte[] ScaleImage(byte[] image, int maxSizeKb, int maxPixelSize, int stepSize);
        byte[] ScalePngImage(byte[] image, int maxPixelSize);
        bool SaveJpgImageToFile(byte[] image, string filePath);
        byte[] ConvertTextToImage(string text, int width, int height, string colorHex);
    }
}
