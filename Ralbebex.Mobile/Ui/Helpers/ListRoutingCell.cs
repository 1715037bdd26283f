/*
 * A view cell that adds nothing to its base beyond a parameterless constructor.
 */
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class ListRoutingCell : ViewCell
    {
        public ListRoutingCell() : base() { }
    }
}
