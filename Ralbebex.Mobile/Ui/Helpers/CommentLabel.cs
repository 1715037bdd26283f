using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Helpers
{
    /// <summary>
    /// Comment label.
    /// </summary>
    public class CommentLabel : Label
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Ralbebex.Mobile.Ui.Helpers.CommentLabel"/> class.
        /// </summary>
        public CommentLabel()
        {
        }
    }
}
