/*
 * Builds the picture display for a form field: an Image stretched to fill its cell, wrapped in a
 * Frame padded by the field's FramePadding. Source and enabled state come from bindings, not from
 * the field passed in. They resolve against whatever binding context the returned view receives,
 * so the view holds no value of its own and follows that context when it changes.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using Ralbebex.Mobile.Ui.FieldData.ValueConverters;
using Ralbebex.Mobile.UiControls;
using GARVEVEX.Foundation.Scanning.Interfaces;
using Ralbebex.Mobile.Ui.Converters;
using Unity;
using Xamarin.Forms;
using Ralbebex.Mobile.FieldData;
using System.Windows.Input;
using Ralbebex.Mobile.Ui.ViewModels;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Dialogs;
using Media = Plugin.Media.Abstractions;
using GARVEVEX.Foundation.Core.Extensions;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Core.Constants;
using Ralbebex.Mobile.Core;
using System.ComponentModel;
using Acr.UserDialogs;
using Keyboard = Xamarin.Forms.Keyboard;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.Ui.Views;

namespace Ralbebex.Mobile.Ui.FieldData.Views
{
    public class FieldDataImageView : FieldDataViewBase
    {
        public const string ChooserTitle = "Select image source:";
        public const string FromCameraOption = "From Camera";
        public const string FromGalleryOption = "From Gallery";
        public const string CancelOption = "Cancel";

        /// <summary>
        /// Gets form field control.
        /// </summary>
        /// <param name="field">Instance of type <see cref="FormFieldViewModel"/>.</param>
        /// <returns>Instance of type <see cref="View"/>.</returns>
        protected override View GetControl(FormFieldViewModel field)
        {
            var image = new Image
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = true
            };

            // The converter comes from the Unity container, so its registration there decides how
            // the stored Value becomes an ImageSource.
            var imageSourceValueConverter = Container.Resolve<ImageSourceValueConverter>();
            image.SetBinding(Image.SourceProperty, "Value", BindingMode.Default, converter: imageSourceValueConverter);
            // The path starts at Parent, so the binding context is expected to be a value row
            // whose Parent carries AllowManual; the image is enabled only while the owning field
            // allows manual input.
            image.SetBinding(VisualElement.IsEnabledProperty, "Parent.AllowManual", BindingMode.Default);

            // The frame, not the image, is returned, so the caller places the padded frame in the
            // row.
            var frame = new Frame
            {
                Padding = field.FramePadding,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = image
            };

            return frame;
        }
    }
}
