/*
 * Provides layout helpers for pages. BuildFrame wraps optional content in a padded frame.
 * CreateToolbar rebuilds a page's toolbar from its view model and an optional click handler. The
 * toolbar is cleared first, so calling it again replaces the items rather than adding more.
 */
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.UiControls.Utilities;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Core.UnityExt;
using System;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class LayoutUtil : LayoutHelper
    {
        public static Frame BuildFrame(IFormatService formatter, StackLayout content = null)
        {
            var frame = new Frame();
            // Pads all four sides by 5 units. Null content gives an empty frame.
            frame.Padding = new Thickness(5, 5, 5, 5);
            frame.Content = content;

            return frame;
        }

        public static void CreateToolbar(MlxViewBase page, Action onClick)
        {
            page.ToolbarItems.Clear();
            // The timer icon is disabled so it only displays. The text item beside it binds to
            // CurrentTimeForPage on the page's view model.
            if (page.MlxViewModel.ShowTimerForPage)
            {
                var timerImage = new ToolbarItem { IconImageSource = new FileImageSource { File = "Timer.png" }, Order = ToolbarItemOrder.Primary, Priority = 0 };
                timerImage.IsEnabled = false;
                page.ToolbarItems.Add(timerImage);

                var timeLabel = new ToolbarItem { Order = ToolbarItemOrder.Primary, Priority = 0 };
                timeLabel.SetBinding(MenuItem.TextProperty, "CurrentTimeForPage");
                timeLabel.BindingContext = page.MlxViewModel;
                page.ToolbarItems.Add(timeLabel);
            }

            // The "more" item is added only when a handler is given, and it comes after any timer
            // items.
            if (onClick != null)
            {
                var localization = Resolver.Resolve<ILocalizationService>();
                var text = localization.GetString("DashboardPage_MoreLabel");
                var imageFileName = "MainMenu_Dotts.png";
                ToolbarUtil.AddToolbarItem(page, onClick, text, imageFileName);
            }
        }
    }
}
