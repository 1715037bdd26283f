/*
 * Colors a target time for binding: only the Late instance of TargetTimeStatus selects the
 * LateTimeColor application resource, while Early, OnTime, null or any other value get TextColor.
 * The check is by reference, so only the shared static Late object matches.
 */
using System;
using System.Globalization;
using GARVEVEX.Foundation.Core.UnityExt;
using Xamarin.Forms;
using Unity;
using Ralbebex.Mobile.Ui.Core.Extensions;

namespace Ralbebex.Mobile.Ui.Converters
{
    public class TargetTimeStatusToColorConverter : IValueConverter
    {
        public object Convert (object value, Type targetType, object parameter, CultureInfo culture)
        {
            var resource = "TextColor";

            if (value is TargetTimeStatus status && status == TargetTimeStatus.Late)
                resource = "LateTimeColor";

            return  Application.Current.GetResourceColor (resource);
        }

        public object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException ();
        }
    }
}
