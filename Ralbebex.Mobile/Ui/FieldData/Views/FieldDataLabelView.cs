using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.FieldData.Views
{
    /// <summary>
    /// Read-only label control for a field's value.
    /// </summary>
    public class FieldDataLabelView : FieldDataViewBase
    {
        /// <summary>
        /// Gets form field control.
        /// </summary>
        /// <param name="field">Instance of type <see cref="FormFieldViewModel"/>.</param>
        /// <returns>Instance of type <see cref="View"/>.</returns>
        protected override View GetControl(FormFieldViewModel field)
        {
            // Label visibility is bound to the parent's IsLabelValueVisible flag, so the field
            // decides at run time whether the value shows.
            return GetLabel(field, "Value", true, "Parent.IsLabelValueVisible");
        }
    }
}
