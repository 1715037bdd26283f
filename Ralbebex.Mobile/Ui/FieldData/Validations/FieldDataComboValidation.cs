/*
 * Validates combo-box field values by checking, for each value that has both text and an owner id,
 * the values linked to it through ValidateFollowUps; the field has invalid values as soon as one
 * of those checks fails.
 */
using System.Linq;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.Ui.FieldData.Interfaces;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using GARVEVEX.Foundation.Core.UnityExt;
using Unity;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.FieldData.Validations
{
    public class FieldDataComboValidation : FieldDataValidationBase
    {
        #region Base Overrides

        protected override bool HasInvalidValues(FormFieldViewModel item)
        {
            // Null or blank values and values without an owner id are skipped, so a field holding
            // only such values reports none invalid. Any stops at the first failing value, so
            // later values are not validated.
            var result = item.Values.Where(v => v != null && !string.IsNullOrWhiteSpace(v.Value) && !string.IsNullOrWhiteSpace(v.OwnerId))
                .Select(value => !Validate(item, value)).Any(o => o);

            return result;
        }

        /// <summary>
        /// Only follow-up checks apply here. The true argument differs from the false passed by the
        /// date, decimal, numeric and scan validations.
        /// </summary>
        protected override bool Validate(FormFieldViewModel item, FieldDataValueViewModel value)
        {
            // validate linked values
            if (!ValidateFollowUps(item, value, true))
            {
                return false;
            }

            return true;
        }

        #endregion Base Overrides
    }
}
