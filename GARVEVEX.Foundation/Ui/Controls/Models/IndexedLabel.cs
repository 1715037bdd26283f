using Xamarin.Forms;

namespace GARVEVEX.Foundation.Ui.Controls.Models
{
    /// <summary>A label that knows its cell in a grid.</summary>
    public class IndexedLabel : Label
    {
        public int Row { get; set; }
        public int Column { get; set; }
    }
}
