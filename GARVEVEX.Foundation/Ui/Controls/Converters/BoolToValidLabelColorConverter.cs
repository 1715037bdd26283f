/*
 * Binding converter that maps a bool to one of two colors, valid or invalid. Each instance copies
 * the static defaults when it is created, so changing DefaultValidColor or DefaultInvalidColor
 * affects only converters made afterwards.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GARVEVEX.Foundation.Ui.Controls.Converters
{
    #region Bool To Valid\Invalid Color Converter

    public class BoolToValidLabelColorConverter : IValueConverter
    {
        public static Color DefaultValidColor { get; set; } = Color.Black;
        public static Color DefaultInvalidColor { get; set; } = Color.Red;

        public bool IsValid { get; set; }
        public Color ValidColor { get; set; } = DefaultValidColor;
        public Color InvalidColor { get; set; } = DefaultInvalidColor;

        public BoolToValidLabelColorConverter() : base()
        {
        }
        public BoolToValidLabelColorConverter(bool isValid) : base()
        {
            IsValid = isValid;
        }

        public Color GetColor(bool isValid)
        {
            return isValid ? ValidColor : InvalidColor;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is cast directly, so the bound value must be a bool.
            return (bool)value ? ValidColor : InvalidColor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way use is supported; converting a color back to a bool throws.
            throw new NotSupportedException();
        }
    }
    #endregion
}
