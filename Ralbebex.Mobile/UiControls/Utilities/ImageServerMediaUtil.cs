/*
 * Captures a photo through the resolved media picker, and turns an image file into full-size and
 * thumbnail byte arrays through the resolved picture service. Each service is looked up from the
 * resolver every time its property is read. A static semaphore shared by all instances lets only
 * one camera capture run at a time. A static flag makes file import skip its work while another
 * import is marked as running.
 */
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.UiControls.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ralbebex.Mobile.UiControls.Utilities
{
    public class ImageServerMediaUtil
    {
        /// <summary>
        /// Set while an import runs. A call that finds it set returns with both outputs null and
        /// does nothing else.
        /// </summary>
        private static bool isImageAdding = false;
        private static readonly SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);

        private IPictureService PictureService => Resolver.Resolve<IPictureService>();
        protected static ILocalizationService Localization => Resolver.Resolve<ILocalizationService>();
        public ILoggerService Logger => Resolver.Resolve<ILoggerService>();

        public IConfiguration Config => Resolver.Resolve<IConfiguration>();

        public async Task<IMediaFile> CaptureImageFileFromCamera()
        {
            var MediaPicker = Resolver.Resolve<IMediaPicker>();
            IMediaFile file = null;
            // Only one capture runs at a time across all instances, and the finally block releases
            // the permit even when the picker throws.
            await _semaphoreSlim.WaitAsync();
            try
            {
                if (MediaPicker.IsCameraAvailable && MediaPicker.IsPhotoGalleryAvailable)
                {
                    file = await MediaPicker.TakePhoto();
                    // A photo with no path is pushed into the catch block, so it is logged as a
                    // warning and the method returns null.
                    if (string.IsNullOrEmpty(file?.Path))
                    {
                        throw new NullReferenceException("Image file is null");
                    }
                }
                else
                {
                    // Both camera and gallery must be available. Otherwise the user gets an alert
                    // and the method returns null without calling the picker.
                    var alertDlg = new AlertDialog { Message = Localization.GetString("Camera_Unavailable", false) };
                    alertDlg.Show();
                }
            }
            catch (Exception ex)
            {
                file = null;
                Logger.Warning("Camera - Image was not taken: " + ex.Message);
            }
            finally
            {
                _semaphoreSlim.Release();
            }

            return file;
        }

        public void GetImageAndThumbFromFile(string filePath, out byte[] image, out byte[] thumb, bool removeFile = true)
        {
            image = null;
            thumb = null;
            try
            {
                if (!isImageAdding)
                {
                    isImageAdding = true;
                    PictureService.ImportImage(filePath, out image, out thumb, Config.ImageResolution);
                    // The source file is deleted only after a successful import, because an
                    // exception skips this step.
                    if (removeFile)
                    {
                        PictureService.RemoveImageFile(filePath);
                    }

                    isImageAdding = false;
                }
            }
            catch (Exception e)
            {
                // Cleared here so that a failed import does not block later calls.
                isImageAdding = false;
                Logger.Error(e, "Camera - Exception when getting image from file");
            }
        }

        public byte[] GetThumbFromImageBytes(byte[] image, bool rotate)
        {
            return PictureService.GetThumbFromImage(image, rotate);
        }
    }
}
