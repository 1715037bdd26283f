/*
 * An image cell that adds nothing to its base beyond a parameterless constructor.
 */
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class ListImageCell : ImageCell
    {
        public ListImageCell() : base() { }
    }
}
