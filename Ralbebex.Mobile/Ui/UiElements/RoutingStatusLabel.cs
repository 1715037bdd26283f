/*
 * Two kinds of status display for routing rows. The first constructor shows a bound status text
 * whose text color and container background are both converted from the same status value, with
 * the converter flag choosing which of the two colors is produced. The shaded-box setting decides
 * between centered text in a tight box and right-aligned text. The second constructor builds a
 * hidden banner with white delayed-route text on an exception background color. The banner is
 * shown only when its bound visibility path says so.
 */
using Ralbebex.Mobile.Ui.Converters;
using Ralbebex.Mobile.Ui.Interfaces;
using GARVEVEX.Foundation.Core.Attributes;
using Ralbebex.Mobile.Ui.Core;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Xamarin.Forms;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Routing.Model.Models;
using Unity;

namespace Ralbebex.Mobile.Ui.UiElements
{
    public class RoutingStatusLabel : Xamarin.Forms.StackLayout
    {

        public RoutingStatusLabel(string textPath, string statusPath)
        {
            var container = Resolver.Resolve<IUnityContainer>();

            Label statusText = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold,
                LineBreakMode = LineBreakMode.WordWrap,
                AutomationId = "Tier_Status"
            };
            statusText.FontSize = Device.GetNamedSize(NamedSize.Micro, statusText);

            statusText.SetDynamicResource(Label.TextColorProperty, "TextColor");
            // The label's own background comes from the cell resource, while the container behind
            // it is colored by status further down.
            statusText.SetDynamicResource(Label.BackgroundColorProperty, "CellBackgroundColor");

            // With shaded boxes the padding is 2 all round and the text is centered; otherwise
            // there are 5 units on the left and 8 on top, with the text pushed to the right end.
            if (RoutingStatusToColorConverter.UseShadedBoxes)
            {
                HorizontalOptions = LayoutOptions.FillAndExpand;
                Padding = new Xamarin.Forms.Thickness(2, 2, 2, 2);
                statusText.HorizontalTextAlignment = TextAlignment.Center;
            }
            else
            {
                HorizontalOptions = LayoutOptions.FillAndExpand;
                Padding = new Xamarin.Forms.Thickness(5, 8, 0, 2);
                statusText.HorizontalTextAlignment = TextAlignment.End; ;
            }

            statusText.SetBinding(Label.TextProperty, textPath);
            statusText.SetBinding(Label.TextColorProperty, statusPath, converter: new RoutingStatusToColorConverter(container, true));
            Children.Add(statusText);

            this.SetBinding(BackgroundColorProperty, statusPath, converter: new RoutingStatusToColorConverter(container, false));
        }

        public RoutingStatusLabel(string isVisiblePath)
        {
            var localizationService = Resolver.Resolve<ILocalizationService>();
            var formatService = Resolver.Resolve<IFormatService>();

            // Starts hidden so the banner stays invisible until the binding context supplies a
            // value for isVisiblePath.
            IsVisible = false;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            Orientation = StackOrientation.Horizontal;
            Padding = new Thickness(5, 5);
            BackgroundColor = formatService.GetColor("RoutingStatusLabel_EXCEPTION_BackgroundColor");

            // The text label ignores input so taps pass to the views beneath it, and its text is
            // looked up once at construction.
            var statusLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    new Label
                    {
                        TextColor = Color.White,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        InputTransparent = true,
                        Text = localizationService.GetString("RouteDetail_RouteDelayed", false),
                        AutomationId = "Tier_Status"
                    }
                }
            };

            Children.Add(statusLayout);
            this.SetBinding(IsVisibleProperty, isVisiblePath);
        }
    }
}
