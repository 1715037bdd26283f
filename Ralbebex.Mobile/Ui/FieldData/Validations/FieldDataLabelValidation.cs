/*
 * Accepts every label field and every label value unconditionally, so a label never fails
 * validation.
 */
using Ralbebex.Mobile.Ui.FieldData.Interfaces;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;

namespace Ralbebex.Mobile.Ui.FieldData.Validations
{
    public class FieldDataLabelValidation : FieldDataValidationBase
    {
        public override bool IsValid(FormFieldViewModel item)
        {
            // Label are always valid.
            return true;
        }

        protected override bool Validate(FormFieldViewModel item, FieldDataValueViewModel value)
        {
            // Label are always valid.
            return true;
        }
    }
}
