/*
 * Builds the signature display for a form field: a non-interactive image inside a padded Frame.
 * The image's source and enabled state are bound to the row's Value and to the parent's
 * AllowManual. For explicit-layout fields the image is also stored as ValueListView, and taps on
 * the frame call GetSignature, but only while AddSignatureButtonVisible is true at tap time.
 */
using Acr.UserDialogs;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.FieldData;
using Ralbebex.Mobile.Ui.Converters;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Ui.FieldData.ValueConverters;
using Ralbebex.Mobile.UiControls;
using GARVEVEX.Foundation.Core.Extensions;
using System;
using Ralbebex.Mobile.Ui.ViewModels;
using Unity;
using Xamarin.Forms;
using Media = Plugin.Media.Abstractions;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Ui.FieldData.Views;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;

namespace Ralbebex.Mobile.Ui.FieldData.Views
{
    public class FieldDataSignatureView : FieldDataViewBase
    {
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
                InputTransparent = true,
                IsOpaque = true,
                IsVisible = true
            };

            // The same container-resolved converter used by the image field turns the stored Value
            // into an image source.
            var imageSourceValueConverter = Container.Resolve<ImageSourceValueConverter>();
            image.SetBinding(Image.SourceProperty, "Value", BindingMode.Default, converter: imageSourceValueConverter);
            image.SetBinding(VisualElement.IsEnabledProperty, "Parent.AllowManual", BindingMode.Default);

            var frame = new Frame
            {
                Padding = field.FramePadding,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = image
            };

            if (field.Data.UseExplicitLayout)
            {
                ValueListView = image;
                var tgr = new TapGestureRecognizer();
                tgr.Tapped += delegate (object sender, EventArgs eventArgs)
                {
                    // Checked on each tap rather than at build time, so the tap follows the
                    // field's current state.
                    if (field.AddSignatureButtonVisible)
                    {
                        GetSignature(field);
                    }
                };

                frame.GestureRecognizers.Add(tgr);
            }

            return frame;
        }
    }
}
