/*
 * Converts an encrypted string from the bound source into its decrypted text for display, and
 * passes values back unchanged.
 */
using System;
using System.Globalization;

using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Xamarin.Forms;


namespace Ralbebex.Mobile.Ui.FieldData.Views
{
    internal class DecryptionValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The service is resolved on every conversion, and a value that is not a string
            // reaches Decrypt as null.
            var fieldEncryptionService = Resolver.Resolve<IFieldEncryptionService>();
            return fieldEncryptionService.Decrypt(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
