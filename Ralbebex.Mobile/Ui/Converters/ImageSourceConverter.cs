using System;
using System.Globalization;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Converters
{
    /// <summary>
    /// When using NuGets in separate projects (PCL or other CORE projects),
    /// it there can be issues when converting string to ImageSource.  GARVEVEX
    /// added this converter to address the issue.
    /// </summary>
    public class ImageSourceConverter : TypeConverter
    {
        public override bool CanConvertFrom(Type sourceType)
        {
            return sourceType == typeof(string);
        }

        [Obsolete]
        public override object ConvertFrom(CultureInfo culture, object value)
        {
            if (value == null)
            {
                return null;
            }

            var source = value as string;

            if (source != null)
            {
                Uri uri;
                // Absolute non-file URIs load remotely; file URIs and relative paths load as
                // files.
                return Uri.TryCreate(source, UriKind.Absolute, out uri) && uri.Scheme != "file"
                    ? (ImageSource)ImageSource.FromUri(uri)
                    : ImageSource.FromFile(source);
            }

            // Reached only for non-string values, since CanConvertFrom accepts strings only.
            throw new InvalidOperationException(
                string.Format("Cannot convert \"{0}\" into {1}", value, typeof(ImageSource)));
        }
    }
}
