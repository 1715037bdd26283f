using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.FieldData.Views
{
    /// <summary>
    /// Numeric entry; it differs from the text entry only in keyboard type.
    /// </summary>
    public class FieldDataNumericView : FieldDataTextView
    {
        /// <summary>
        /// Gets form field control.
        /// </summary>
        /// <param name="field">Instance of type <see cref="FormFieldViewModel"/>.</param>
        /// <returns>Instance of type <see cref="View"/>.</returns>
        protected override View GetControl(FormFieldViewModel field)
        {
            // Calls the two-argument overload from the base text view with the numeric keyboard.
            return GetControl(field, Keyboard.Numeric);
        }
    }
}
