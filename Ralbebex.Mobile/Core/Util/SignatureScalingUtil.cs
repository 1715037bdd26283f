using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.UnityExt;
using System;

namespace Ralbebex.Mobile.Core.Util
{
    public class SignatureScalingUtil
    {
        protected static ILoggerService Logger { get; } = new PrefixLoggerProxy("SignatureScalingUtil");

        /// <summary>
        /// Byte-size target handed to the picture service along with the pixel limit and step size.
        /// The scaled result is not checked against it here.
        /// </summary>
        private const int MAX_SIGNATURE_IMG_SIZE_KB = 50;
        private const int SCALING_STEP_SIZE_KB = 25;
        private const int SCALING_MAX_PIXEL_SIZE_KB = 800;
        /// <summary>
        /// Resolved on every access, so a service registered after startup is still picked up.
        /// </summary>
        private static IPictureService PictureService { get { return Resolver.Resolve<IPictureService>(); } }

        private static void LogSignature(string label, byte[] content)
        {
            if (Logger.IsDebugEnabled)
            {
                // The debug path logs the whole image as Base64, so log size grows with every
                // signature.
                Logger.Debug($"{label} size: {(content.Length / 1024)} KB \nBase64 string: \n{Convert.ToBase64String(content)}");
            }
        }

        /// <summary>
        /// Returns a signature as byte[] which has been scaled down to 50K or so.
        /// </summary>
        /// <param name="imageBytes"></param>
        /// <returns></returns>
        public static byte[] ScaleSignatureImage(byte[] imageBytes)
        {
            byte[] imageData = null;
            if (imageBytes != null)
            {
                imageData = PictureService.ScaleImage(imageBytes, MAX_SIGNATURE_IMG_SIZE_KB, SCALING_MAX_PIXEL_SIZE_KB, SCALING_STEP_SIZE_KB);
            }
            return imageData;
        }


        /// <summary>
        /// Method to reduce the size of the image generated on food mode docs.
        /// </summary>
        /// <param name="imageBytes">PNG format only - food mode uses PNG format and this would corrupt other formats</param>
        /// <param name="maxPixels">If zero use SCALING_MAX_PIXEL_SIZE_KB (800) else use whatever is passed.</param>
        /// <returns></returns>
        public static byte[] ScaledFoodModeSignature(byte[] imageBytes, int maxPixels)
        {
            byte[] imageData = null;
            if (imageBytes != null)
            {
                // A maxPixels of 0 means the 800 default. Any other value, negative included, is
                // passed through unchanged.
                imageData = PictureService.ScalePngImage(imageBytes, (0 == maxPixels ? SCALING_MAX_PIXEL_SIZE_KB : maxPixels));
            }
            return imageData;
        }
    }
}
