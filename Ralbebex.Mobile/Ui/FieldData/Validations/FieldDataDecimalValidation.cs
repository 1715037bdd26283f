/*
 * Validates decimal field values: blank values pass. When the field's first value is filled,
 * linked values are checked, that first value must parse as a number, and it must lie within the
 * minimum and maximum. Follow-up values are then checked for every non-blank value.
 */
using System.Globalization;
using System.Linq;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Ui.FieldData.Interfaces;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;

namespace Ralbebex.Mobile.Ui.FieldData.Validations
{
    public class FieldDataDecimalValidation : FieldDataValidationBase
    {
        #region Base Override

        protected override bool Validate(FormFieldViewModel item, FieldDataValueViewModel value)
        {
            // validate value 
            if (string.IsNullOrWhiteSpace(value.Value))
            {
                return true;
            }

            // The range checks use the field's first value, not the value passed in; if the first
            // value is blank, only follow-ups are checked.
            if (item.Values != null && item.Values.Any() && !string.IsNullOrWhiteSpace(item.Values.First().Value))
            {
                // validate linked values
                if (!ValidateLinkIdValues(item, value))
                {
                    return false;
                }

                double itemValue = 0;
                // Dots become the current culture's decimal separator before parsing, so "3.5"
                // reads as 3.5 in a comma culture as well. A parse failure sets the number message
                // and stops.
                if (
                    !(StringUtil.ToDouble(item.Values.First().Value.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator), ref itemValue)))
                {
                    item.ValidationMessage = Localization.GetString("FD_Number");
                    return false;
                }

                // The parsed number is passed to the range checks as a double, whereas the numeric
                // validation passes a long.
                if (!(ValidateMinValue(item, value, itemValue)))
                {
                    return false;
                }

                if (!(ValidateMaxValue(item, value, itemValue)))
                {
                    return false;
                }
            }

            if (!ValidateFollowUps(item, value, false))
            {
                return false;
            }

            value.IsValid = true;
            return true;
        }

        #endregion Base Override
    }
}
