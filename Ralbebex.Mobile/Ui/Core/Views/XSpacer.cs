/*
 * A BoxView used as a fixed gap: one argument sets only its height (default 5), and two set the
 * width as well.
 */
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Core.Views
{
    public class XSpacer : BoxView
    {
        public const double DefaultSpacing = 5;            
        public XSpacer(double height = DefaultSpacing)
        {
            HeightRequest = height;
        }

        public XSpacer(double width, double height) : this(height)
        {
            WidthRequest = width;
        }
    }
}
