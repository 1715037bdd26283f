/*
 * Validates date/time field values: once the field's first value is filled every value is
 * accepted, and otherwise the values linked to the value are checked.
 */
using System.Linq;
using Ralbebex.Mobile.Ui.FieldData.Interfaces;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;

namespace Ralbebex.Mobile.Ui.FieldData.Validations
{
    public class FieldDataDateTimeValidation : FieldDataValidationBase
    {
        #region Base Overrides

        /// <summary>
        /// Null or blank values and values without an owner id are skipped, and evaluation stops at
        /// the first value that fails.
        /// </summary>
        protected override bool HasInvalidValues(FormFieldViewModel item)
        {
            var result = item.Values.Where(v => v != null && !string.IsNullOrWhiteSpace(v.Value) && !string.IsNullOrWhiteSpace(v.OwnerId))
                .Select(value => !Validate(item, value)).Any(o => o);

            return result;
        }

        protected override bool Validate(FormFieldViewModel item, FieldDataValueViewModel value)
        {
            // The guard reads the field's first value, not the passed one, so when it is filled
            // every value passes without follow-up checks.
            if (item.Values != null && item.Values.Any() && !string.IsNullOrWhiteSpace(item.Values.First().Value))
            {
                // default value exists, do not validate anymore
                return true;
            }

            // validate linked values
            if (!ValidateFollowUps(item, value, false))
            {
                return false;
            }

            return true;
        }

        #endregion Base Overrides
    }
}
