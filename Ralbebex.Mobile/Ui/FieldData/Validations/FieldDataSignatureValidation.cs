/*
 * Validates signature fields for presence only: a field with any value passes, an empty field is
 * decided by ValidateRequiredValue, and single values are never rejected.
 */
using Ralbebex.Mobile.Ui.FieldData.Interfaces;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;

namespace Ralbebex.Mobile.Ui.FieldData.Validations
{
    public class FieldDataSignatureValidation : FieldDataValidationBase
    {
        #region Base Overrides

        public override bool IsValid(FormFieldViewModel item)
        {
            return !item.HasNoValues || ValidateRequiredValue(item);
        }

        protected override bool Validate(FormFieldViewModel item, FieldDataValueViewModel value)
        {
            return true;
        }

        #endregion Base Overrides
    }
}
