using System;
using System.IO;
using Android.Graphics;
using Android.Media;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;

namespace GARVEVEX.Foundation.Core.Droid.Services
{
    /// <summary>
    /// Pictures as the app stores them: JPEG images no larger than the configured resolution
    /// (longer side, in pixels), with small thumbnails; PNG for signatures and text images.
    /// </summary>
    public class DroidPictureService : IPictureService
    {
        private const int ThumbSize = 120;
        private const int JpegQuality = 90;
        private const int CompressedJpegQuality = 75;

        private ILoggerService Logger => Resolver.Resolve<ILoggerService>();

        public void ImportImage(string filePath, ref byte[] image, ref byte[] thumb, int resolution, bool rotate, bool compress)
        {
            var bitmap = BitmapFactory.DecodeFile(filePath);
            if (bitmap == null)
                throw new IOException("Not an image: " + filePath);

            if (rotate)
                bitmap = Rotate(bitmap, new ExifInterface(filePath));
            bitmap = Fit(bitmap, resolution);
            image = Encode(bitmap, Bitmap.CompressFormat.Jpeg, compress ? CompressedJpegQuality : JpegQuality);
            thumb = Encode(Fit(bitmap, ThumbSize), Bitmap.CompressFormat.Jpeg, JpegQuality);
        }

        public void ImportImage(string filePath, out byte[] image, out byte[] thumb, int resolution)
        {
            image = null;
            thumb = null;
            ImportImage(filePath, ref image, ref thumb, resolution, true, true);
        }

        public void RemoveImageFile(string filePath)
        {
            if (File.Exists(filePath))
                File.Delete(filePath);
        }

        public byte[] GetThumbFromImage(byte[] image, bool rotate = false)
        {
            var bitmap = Decode(image);
            if (bitmap == null)
                return null;
            if (rotate)
                bitmap = Rotate(bitmap, new ExifInterface(new MemoryStream(image)));
            return Encode(Fit(bitmap, ThumbSize), Bitmap.CompressFormat.Jpeg, JpegQuality);
        }

        /// <summary>
        /// JPEG with the longer side at most maxPixelSize, made smaller by stepSize pixels at a
        /// time until it takes no more than maxSizeKb.
        /// </summary>
        public byte[] ScaleImage(byte[] image, int maxSizeKb, int maxPixelSize, int stepSize)
        {
            var bitmap = Decode(image);
            if (bitmap == null)
                return image;

            var size = Math.Min(maxPixelSize, Math.Max(bitmap.Width, bitmap.Height));
            var scaled = Encode(Fit(bitmap, size), Bitmap.CompressFormat.Jpeg, JpegQuality);
            while (scaled.Length > maxSizeKb * 1024 && stepSize > 0 && size > stepSize)
            {
                size -= stepSize;
                scaled = Encode(Fit(bitmap, size), Bitmap.CompressFormat.Jpeg, JpegQuality);
            }
            return scaled;
        }

        public byte[] ScalePngImage(byte[] image, int maxPixelSize)
        {
            var bitmap = Decode(image);
            return bitmap == null ? image : Encode(Fit(bitmap, maxPixelSize), Bitmap.CompressFormat.Png, 100);
        }

        public bool SaveJpgImageToFile(byte[] image, string filePath)
        {
            try
            {
                var bitmap = Decode(image);
                if (bitmap == null)
                    return false;
                using (var stream = File.Create(filePath))
                    return bitmap.Compress(Bitmap.CompressFormat.Jpeg, JpegQuality, stream);
            }
            catch (Exception e)
            {
                Logger?.Error(e, "Unable to save image " + filePath);
                return false;
            }
        }

        /// <summary>
        /// The text, line by line, in the colour given ("#RRGGBB"), on a transparent PNG of the
        /// given size.
        /// </summary>
        public byte[] ConvertTextToImage(string text, int width, int height, string colorHex)
        {
            if (width <= 0 || height <= 0)
                return null;
            var bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            var canvas = new Canvas(bitmap);
            var lines = (text ?? "").Split('\n');
            var paint = new Paint
            {
                AntiAlias = true,
                Color = Color.ParseColor(string.IsNullOrEmpty(colorHex) ? "#000000" : colorHex),
                TextSize = Math.Max(8, Math.Min(height / (lines.Length + 1f), 48))
            };
            for (var i = 0; i < lines.Length; i++)
                canvas.DrawText(lines[i].TrimEnd('\r'), paint.TextSize / 2, paint.TextSize * (i + 1.2f), paint);
            return Encode(bitmap, Bitmap.CompressFormat.Png, 100);
        }

        private static Bitmap Decode(byte[] image) => image == null || image.Length == 0 ? null : BitmapFactory.DecodeByteArray(image, 0, image.Length);

        private static byte[] Encode(Bitmap bitmap, Bitmap.CompressFormat format, int quality)
        {
            using (var stream = new MemoryStream())
            {
                bitmap.Compress(format, quality, stream);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Scales down so that the longer side is at most maxSide pixels (0: as it is).
        /// </summary>
        private static Bitmap Fit(Bitmap bitmap, int maxSide)
        {
            var longer = Math.Max(bitmap.Width, bitmap.Height);
            if (maxSide <= 0 || longer <= maxSide)
                return bitmap;
            var scale = (double)maxSide / longer;
            return Bitmap.CreateScaledBitmap(bitmap, Math.Max(1, (int)(bitmap.Width * scale)), Math.Max(1, (int)(bitmap.Height * scale)), true);
        }

        /// <summary>
        /// Turns the picture upright, as the camera's orientation tag says.
        /// </summary>
        private static Bitmap Rotate(Bitmap bitmap, ExifInterface exif)
        {
            int degrees;
            switch (exif.GetAttributeInt(ExifInterface.TagOrientation, 1))
            {
                case 3: degrees = 180; break;
                case 6: degrees = 90; break;
                case 8: degrees = 270; break;
                default: return bitmap;
            }
            var matrix = new Matrix();
            matrix.PostRotate(degrees);
            return Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
        }
    }
}
