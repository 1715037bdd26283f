/*
 * Converts a bound string key into an image source by loading the stored thumbnail through the
 * injected database service; converting back throws.
 */
using System;
using System.Globalization;
using System.IO;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.FieldData.Interfaces;
using Unity;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.FieldData.ValueConverters
{
    public class ImageSourceValueConverter : IValueConverter
    {
        [Unity.Dependency]
        public IFieldDataSqlService DatabaseService { get; set; }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The thumbnail is loaded once per Convert call, and each call of the stream factory
            // gets a new MemoryStream over the same bytes, so the source can be read repeatedly.
            IFieldDataImage imageData = DatabaseService.GetFieldDataImageThumb((string)value);

            return ImageSource.FromStream(() =>
            {
                return new MemoryStream(imageData.ImageThumb);
            });
        }
    }
}
