/*
 * Validates whole-number field values: an empty field is judged by ValidateRequiredValue and blank
 * values pass. Any other value goes through linked-value, parse, leading-zero, range and follow-up
 * checks in that order, stopping at the first failure.
 */
using System.Linq;
using Ralbebex.Mobile.Ui.FieldData.Interfaces;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;

namespace Ralbebex.Mobile.Ui.FieldData.Validations
{
    public class FieldDataNumericValidation : FieldDataValidationBase
    {
        #region Bas Overrides

        protected override bool Validate(FormFieldViewModel item, FieldDataValueViewModel value)
        {
            // This field-level check runs inside per-value validation, so every value of an empty
            // field returns the required result.
            if (item.HasNoValues)
            {
                return ValidateRequiredValue(item);
            }

            if (string.IsNullOrWhiteSpace(value.Value))
            {
                // value is empty, we are done
                return true;
            }

            // validate linked values
            if (!ValidateLinkIdValues(item, value))
            {
                return false;
            }

            long itemValue;
            // The parsed value comes out as a long and feeds the range checks below.
            if (!ValidateDecimal(item, value, out itemValue))
            {
                return false;
            }

            // When both limits are non-empty and start with "0", the value's first character must
            // equal each limit's first character, so the value must also start with "0". For
            // example, limits "001" and "099" reject "5" with the minimum message. This text
            // comparison runs before the numeric range check and sets the message and IsValid
            // itself.
            if (!string.IsNullOrEmpty(item.MinValText) && !string.IsNullOrEmpty(item.MaxValText) && item.MinValText.Substring(0, 1).Contains("0") && item.MaxValText.Substring(0, 1).Contains("0"))
            {
                if (value.Value.Substring(0, 1) != item.MinValText.Substring(0, 1))
                {
                    item.ValidationMessage = Localization.Format("FD_MinValue", item.MinValText);
                    value.IsValid = false;
                    return false;
                }

                if (value.Value.Substring(0, 1) != item.MaxValText.Substring(0, 1))
                {
                    item.ValidationMessage = Localization.Format("FD_MaxValue", item.MaxValText);
                    value.IsValid = false;
                    return false;
                }
            }

            if (!ValidateMinValue(item, value, itemValue))
            {
                return false;
            }

            if (!ValidateMaxValue(item, value, itemValue))
            {
                return false;
            }

            // validate linked values
            if (!ValidateFollowUps(item, value, false))
            {
                return false;
            }

            // Only a value that passed every check is marked valid here.
            value.IsValid = true;
            return true;
        }

        #endregion Base Overrides
    }
}
