using Ralbebex.Mobile.UiControls;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.UiElements
{
    /// <summary>
    /// A stack layout that arranges it child elements horizontally.
    /// </summary>
    public class HorizontalStackLayout : TaggedStackLayout
    {
        /// <summary>
        /// Constructs an empty horizontal stack layout.
        /// </summary>
        public HorizontalStackLayout()
        {
            Orientation = StackOrientation.Horizontal;
            // With zero spacing, children sit edge to edge, so any gap has to come from the
            // children's own margins.
            Spacing = 0;
        }
    }
}
