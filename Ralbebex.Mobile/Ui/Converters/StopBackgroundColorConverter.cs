/*
 * Chooses a stop row's background: NEW stops get the StopMenuItem_NewStop_BackgroundColor resource
 * and every other status gets Default_BackgroundColor, both looked up through the style service
 * resolved from the container. It has a converter-style Convert but does not implement
 * IValueConverter; RoutingStatusColorManager calls GetColor directly.
 */
using System;
using System.Globalization;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.UiControls.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Unity;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Converters
{
    public class StopBackgroundColorConverter
    {
        public IStyleService StyleService { get; set; }

        public StopBackgroundColorConverter(IUnityContainer container)
        {
            StyleService = container.Resolve<IStyleService>();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            RoutingStatus status = EnumUtil.Parse(value.ToString(), RoutingStatus.UNKNOWN);
            return GetColor(status);
        }

        public Color GetColor(RoutingStatus status)
        {
            if(status == RoutingStatus.NEW)
                return StyleService.GetColor("StopMenuItem_NewStop_BackgroundColor", "Black");
            else
                return StyleService.GetColor("Default_BackgroundColor", "Black");
        }
    }
}
