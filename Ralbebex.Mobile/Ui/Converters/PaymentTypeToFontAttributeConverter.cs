/*
 * Chooses font attributes from a payment-type value. The value's string form is parsed as a
 * PaymentType with Undefined as the fallback, and Undefined shows normal text while any other type
 * shows italic.
 */
using Ralbebex.Mobile.Routing.Model.Enums.Payments;
using Ralbebex.Mobile.UiControls.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Unity;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Converters
{
    public class PaymentTypeToFontAttributeConverter : IValueConverter
    {
        public IStyleService StyleService { get; set; }

        public PaymentTypeToFontAttributeConverter( IUnityContainer container  )
        {
            StyleService = container.Resolve<IStyleService>();
        }

        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            // ToString is called directly on the value, so it must be non-null.
            var paymentCode = EnumUtil.Parse< PaymentType >( value.ToString(), PaymentType.Undefined );
            return PaymentType.Undefined == paymentCode ? FontAttributes.None : FontAttributes.Italic;
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            throw new NotSupportedException();
        }
    }
}
