/*
 * Builds a signature pad configuration whose colors come from the application's theme resources
 * and whose texts come from the localization service. Background, stroke and text colors are each
 * read once and reused across several settings. The stroke width is converted to float from the
 * resolved configuration.
 */
using System.Text;
using Xamarin.Forms;
using Acr.XamForms.SignaturePad;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Interfaces;

namespace Ralbebex.Mobile.Ui.Core.Extensions
{
    public static class ApplicationSignaturePadExtensions
    {
        /// <summary>
        /// caption is a localization key rather than display text, and is looked up the same way as
        /// the button labels.
        /// </summary>
        public static SignaturePadConfiguration CreateDefaultSignaturePadConfiguration(this Application app, string caption = "SignaturePage_Promt")
        {
            var config = Resolver.Resolve<IConfiguration>();
            var ls = Resolver.Resolve<ILocalizationService>();

            // Each lookup falls back to purple when its key is missing, so a theme without these
            // entries still yields a complete configuration.
            var bgColor = app.GetResourceColor("SignatureBackgroundColor");
            var strokeColor = app.GetResourceColor("SignatureStrokeColor");
            var textColor = app.GetResourceColor("SignatureTextColor");

            return new SignaturePadConfiguration
            {
                ImageType = ImageFormatType.Png,

                StrokeWidth = (float)config.SignatureStrokeWidth,
                MainBackgroundColor = bgColor,
                SignatureBackgroundColor = bgColor,
                StrokeColor = strokeColor,
                SignatureLineColor = strokeColor,


                SignatureBackgroundTextColor = textColor,
                CaptionTextColor = textColor,
                PromptTextColor = textColor,
                ClearTextColor = textColor,

                CaptionText = ls.GetString(caption, false),
                ClearText = ls.GetString("SignaturePage_Clear", false),
                SaveText = ls.GetString("SignaturePage_Save", false),
                CancelText = ls.GetString("SignaturePage_Cancel", false)
            };
        }
    }
}
