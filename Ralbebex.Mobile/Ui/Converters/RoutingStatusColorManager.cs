/*
 * Lets code outside XAML bindings get status colors. It builds a text-mode and a box-mode
 * RoutingStatusToColorConverter and a StopBackgroundColorConverter from the container that
 * Resolver returns, then forwards each status to the matching one.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using Xamarin.Forms;
using Unity;
using Ralbebex.Mobile.Routing.Model.Enums;

namespace Ralbebex.Mobile.Ui.Converters
{
    public class RoutingStatusColorManager
    {
        private RoutingStatusToColorConverter textConverter;
        private RoutingStatusToColorConverter boxConverter;
        private StopBackgroundColorConverter backgroundConverter;

        public RoutingStatusColorManager()
        {
            var container = Resolver.Resolve<IUnityContainer>();
            textConverter = new RoutingStatusToColorConverter(container, true);
            boxConverter = new RoutingStatusToColorConverter(container, false);
            backgroundConverter = new StopBackgroundColorConverter(container);
        }

        public Color GetTextColor(RoutingStatus status)
        {
            // BoxesPlusText returns object, but every branch yields the Color from GetColor, so
            // the cast holds.
            return (Color)textConverter.BoxesPlusText(status);
        }

        public Color GetBoxColor(RoutingStatus status)
        {
            return (Color)boxConverter.BoxesPlusText(status);
        }

        public Color GetBackgroundColor(RoutingStatus status)
        {
            return backgroundConverter.GetColor(status);
        }
    }
}
