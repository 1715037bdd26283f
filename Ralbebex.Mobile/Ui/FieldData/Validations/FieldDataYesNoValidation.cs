/*
 * Validates one value of a yes/no field. A requirement applies when Validation starts with "req_"
 * or RequiredValue maps to a boolean, and the value must then match that boolean. After that, the
 * follow-ups are checked.
 */
using System;
using System.Text;
using Ralbebex.Mobile.Ui.FieldData.Interfaces;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;

namespace Ralbebex.Mobile.Ui.FieldData.Validations
{
    /// <summary>
    /// Implements field data yes/no validation logic.
    /// </summary>
    public class FieldDataYesNoValidation : FieldDataValidationBase
    {
        #region Private methods

        /// <summary>
        /// Maps "true"/"yes" to "true" and "false"/"no" to "false", ignoring case; anything else
        /// gives an empty string.
        /// </summary>
        private string ConvertRequiredValueToBoolString(string value)
        {
            switch (value.ToLower())
            {
                case "true":
                case "yes":
                    return "true";
                case "false":
                case "no":
                    return "false";
            }
            return string.Empty;
        }

        #endregion

        #region Overrides of FieldDataValidationBase

        protected override bool Validate(FormFieldViewModel item, FieldDataValueViewModel value)
        {
            if ((!string.IsNullOrWhiteSpace(item.Validation) && item.Validation.ToLower().StartsWith("req_")) || (item.RequiredValue != null && !string.IsNullOrEmpty(ConvertRequiredValueToBoolString(item.RequiredValue))))
            {
                // A "req_" rule without RequiredValue defaults to requiring true, and that default
                // is written back onto the field.
                if (item.RequiredValue == null)
                    item.RequiredValue = bool.TrueString;

                // Example: RequiredValue "Yes" maps to "true", so the value "True" passes and
                // "false" fails. If RequiredValue maps to empty, any non-blank value fails.
                if (item.IsEmpty || string.IsNullOrWhiteSpace(value.Value) || value.Value.ToLower() != ConvertRequiredValueToBoolString(item.RequiredValue))
                {
                    item.ValidationMessage = Localization.GetString("FD_RequiredValue");
                    return false;
                }
            }
            if (!ValidateFollowUps(item, value))
            {
                return false;
            }
            // By default, a value element is valid.
            value.IsValid = true;
            return true;
        }

        #endregion
    }
}
