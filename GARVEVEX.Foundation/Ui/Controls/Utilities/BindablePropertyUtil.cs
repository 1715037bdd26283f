using System;
using Xamarin.Forms;

namespace GARVEVEX.Foundation.Ui.Controls.Utilities
{
    public static class BindablePropertyUtil
    {
        /// <summary>BindableProperty.Create typed by T, the default value last.</summary>
        public static BindableProperty Create<T>(string propertyName, Type declaringType,
            BindingMode mode = BindingMode.OneWay,
            BindableProperty.ValidateValueDelegate validateValue = null,
            BindableProperty.BindingPropertyChangedDelegate propertyChanged = null,
            BindableProperty.BindingPropertyChangingDelegate propertyChanging = null,
            BindableProperty.CoerceValueDelegate coerceValue = null,
            BindableProperty.CreateDefaultValueDelegate defaultValueCreator = null,
            T defaultValue = default)
        {
            return BindableProperty.Create(propertyName, typeof(T), declaringType, defaultValue, mode,
                validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator);
        }
    }
}
