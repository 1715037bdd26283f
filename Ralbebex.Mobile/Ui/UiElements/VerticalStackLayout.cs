/*
 * A vertical TaggedStackLayout with zero spacing, so its children sit flush unless explicit
 * spacers separate them.
 */
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.UiElements
{
    public class VerticalStackLayout : TaggedStackLayout
    {
        public VerticalStackLayout()
        {
            Orientation = StackOrientation.Vertical;
            Spacing = 0;
        }
    }
}
