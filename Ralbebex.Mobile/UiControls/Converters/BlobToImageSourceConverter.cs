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
                // A new stream is created on every call of the factory, so each read
                // starts at the beginning of the data.
                var bytes = (byte[])value;
                return ImageSource.FromStream(() => new MemoryStream(bytes));
            }
            else
            {
                stream = value as Stream;
            }

            // Null gives no image; any other type throws instead of returning an empty image.
            if (stream == null)
            {
                if (value == null)
                {
                    return null;
                }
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
