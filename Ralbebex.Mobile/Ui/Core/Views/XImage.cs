/*
 * Shows a single Image whose file comes from ImageName. Changing the name clears the old image
 * and, when the new name is not blank, builds a new Image whose Aspect is bound to this view's
 * Aspect. Subclasses can override how the image source is built and how the image is installed.
 */
using System;

using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Core.Views
{
    public class XImage : ContentView
    {
        private static readonly Type DeclaringType = typeof(XImage);

        public static readonly BindableProperty ImageNameProperty =
            BindablePropertyUtil.Create<string>(
                "ImageName", 
                DeclaringType,
                BindingMode.OneWay,
                propertyChanged: OnImageNameChanged);

        public static readonly BindableProperty AspectProperty =
            BindablePropertyUtil.Create<Aspect>(
                "Aspect", 
                DeclaringType, 
                BindingMode.OneWay);

        /// <summary>
        /// This hides the base Content with an Image-typed view of it, returning null when the
        /// current content is not an Image.
        /// </summary>
        public new Image Content
        {
            get
            {
                return base.Content as Image;
            }
            protected set
            {
                base.Content = value;
            }
        }

        public string ImageName
        {
            get
            {
                return (string)GetValue(ImageNameProperty);
            }
            set
            {
                SetValue(ImageNameProperty, value);
            }
        }

        public Aspect Aspect
        {
            get
            {
                return (Aspect)GetValue(AspectProperty);
            }
            set
            {
                SetValue(AspectProperty, value);
            }
        }

        /// <summary>
        /// Returns true only for strings with at least one non-whitespace character, so null, empty
        /// and blank names all count as absent.
        /// </summary>
        private static bool IsNotNull(string value)
        {
            return !String.IsNullOrWhiteSpace(value);
        }

        private static void OnImageNameChanged(
            BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as XImage;

            if (control != null)
            {
                string oldImageName = oldValue as string;
                string newImageName = newValue as string;

                // For example, changing from "a.png" to "" clears the content and shows nothing.
                // Changing from null to "b.png" skips the clear, since SetImage replaces the
                // content anyway.
                if (IsNotNull(oldImageName))
                {
                    control.SetContent(null);
                }

                if (IsNotNull(newImageName))
                {
                    control.SetImage(newImageName);
                }
            }
        }

        private Image CreateImage(string file)
        {
            var image = new Image
            {
                Source = CreateImageSource(file)
            };

            image.AutomationId = file;
            // With this view as the binding context, the "Aspect" path resolves to XImage.Aspect,
            // so later Aspect changes reach the image.
            image.BindingContext = this;
            image.SetBinding(Image.AspectProperty, 
                new Binding("Aspect", BindingMode.Default));

            return image;
        }

        private void SetImage(string file)
        {
            SetContent(CreateImage(file));
        }

        /// <summary>
        /// The default loads a platform file resource by name.
        /// </summary>
        protected virtual ImageSource CreateImageSource(string image)
        {
            return ImageSource.FromFile(image);
        }

        protected virtual void SetContent(Image image)
        {
            Content = image;
        }
    }
}
