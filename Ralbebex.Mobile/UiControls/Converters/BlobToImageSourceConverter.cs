using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace Ralbebex.Mobile.UiControls.Converters
{
    public class BlobToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
           Stream stream=null;
            if (value is byte[])
            {
                // The stream is created once and returned by the factory on every call, so a
                // second read gets the same stream, possibly already at its end.
                stream = new MemoryStream((byte[])value);
            }
            else
            {
                stream = value as Stream;
            }

            // Null or any other type throws instead of returning an empty image.
            if (stream == null)
            {
                throw new ArgumentException("Blob not found");
            }
            return ImageSource.FromStream(() => stream);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
