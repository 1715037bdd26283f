/*
 * Binding converter that turns a field-data image id into an ImageSource built from the stored
 * thumbnail bytes. The injected field-data database service supplies those bytes. Conversion is
 * one-way only.
 */
using System;
using System.Globalization;
using System.IO;
using Ralbebex.Mobile.FieldData.Interfaces;
using Unity;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.SummaryForms.ValueConverters
{
    public partial class SFImageValueConverter : IValueConverter
    {
        [Unity.Dependency]
        public IFieldDataSqlService DatabaseService { get; set; }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gives the thumbnail of the field-data image whose id is the value.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var imageData = DatabaseService.GetFieldDataImageThumb((string)value);
            // The thumbnail is fetched once, when Convert runs. The stream factory then wraps
            // those same bytes in a new MemoryStream each time it is called.
            return ImageSource.FromStream(() => new MemoryStream(imageData.ImageThumb));
        }
    }
}
