/*
 * Validates memo fields at field level: an empty field is judged by ValidateRequiredValue.
 * Otherwise only the first value's text length is checked against the minimum and maximum, and
 * per-value validation always passes.
 */
using System.Linq;
using Ralbebex.Mobile.Ui.FieldData.Interfaces;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;

namespace Ralbebex.Mobile.Ui.FieldData.Validations
{
    public class FieldDataMemoValidation : FieldDataValidationBase
    {
        public override bool IsValid(FormFieldViewModel item)
        {
            // check if field has required value
            if (item.HasNoValues)
            {
                return ValidateRequiredValue(item);
            }

            // Only the first value is length-checked; when it is blank the field passes whatever
            // the other values hold.
            if (item.Values != null && item.Values.Any() && !string.IsNullOrWhiteSpace(item.Values.First().Value))
            {
                var value = item.Values.First();

                // check if value is longer than min value
                if (!ValidateMinTextLength(item, value))
                {
                    return false;
                }

                // check if value is shorter than max value
                if (!ValidateMaxTextLength(item, value))
                {
                    return false;
                }
            }
            return true;

        }
        protected override bool Validate(FormFieldViewModel item, FieldDataValueViewModel value)
        {
            return true;
        }
    }
}
