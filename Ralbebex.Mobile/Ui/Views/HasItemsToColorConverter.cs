/*
 * A one-way binding converter. True becomes black; false, null or any non-bool value becomes light
 * gray. Converting back throws, and ProvideValue returns this same instance.
 */
using System;
using System.Globalization;
using Ralbebex.Mobile.Ui.ViewModels;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views
{
	public class HasItemsToColorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			bool result = value is bool && (bool)value;

			return result ? Color.Black : Color.LightGray;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException("Only one way bindings are supported with this converter");
		}

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}
	}
}
