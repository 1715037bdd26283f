using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.FieldData.Views
{
    /// <summary>
    /// A label whose text is underlined (by the platform's renderer).
    /// </summary>
    public class UnderlinedLabel : Label
    {
    }
}
