/*
 * Validates one value of a text field. When the field's first value is not blank, four checks run
 * in order: link id duplicates, minimum length, maximum length, then allowed characters. It stops
 * at the first failure, then checks the follow-ups and otherwise marks the value valid.
 */
using System.Linq;
using Ralbebex.Mobile.Ui.FieldData.Interfaces;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Ui.FieldData.Validations
{
    /// <summary>
    /// Implements field data text mandatory/validation logic.
    /// </summary>
    public class FieldDataTextValidation : FieldDataValidationBase
    {
        protected override bool Validate(FormFieldViewModel item, FieldDataValueViewModel value)
        {
            // The guard tests the field's first value, but each check then tests the value passed
            // in.
            if (item.Values != null && item.Values.Any() && !string.IsNullOrWhiteSpace(item.Values.First().Value))
            {
                if (!ValidateLinkIdValues(item, value) || !ValidateMinTextLength(item, value) ||
                    !ValidateMaxTextLength(item, value) || !ValidateCharacters(item, value))
                {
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
    }
}
