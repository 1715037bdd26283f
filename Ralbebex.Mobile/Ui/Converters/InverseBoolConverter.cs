/*
 * Negates a bool binding value for the view. ConvertBack returns the value as given, without
 * negating it.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Converters
{
    public class InverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
