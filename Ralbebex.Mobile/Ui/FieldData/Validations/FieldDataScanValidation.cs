/*
 * Validates scanned barcode values. When the field's first value is filled, the passed value goes
 * through linked-value and minimum/maximum code-length checks. When the field has a ValidateOn
 * setting, the value must equal the first expected barcode. Follow-up values are checked last, and
 * a passing value is marked valid.
 */
using System.Linq;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Ralbebex.Mobile.Ui.FieldData.Interfaces;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using GARVEVEX.Foundation.Core.UnityExt;
using Unity;

namespace Ralbebex.Mobile.Ui.FieldData.Validations
{
    public class FieldDataScanValidation : FieldDataValidationBase
    {
        #region Dependencies

        /// <summary>
        /// Set by Unity property injection; ResolveExpression needs it set before it resolves the
        /// script service.
        /// </summary>
        [Dependency]
        public IUnityContainer Container
        {
            get; set;
        }

        #endregion Dependencies

        protected override bool Validate(FormFieldViewModel item, FieldDataValueViewModel value)
        {
            // The guard reads the field's first value, not the passed one, so when the first value
            // is blank the length checks are skipped for every value.
            if (item.Values != null && item.Values.Any() && !string.IsNullOrWhiteSpace(item.Values.First().Value))
            {
                // only validate if a default value is available
                // validate linked values
                if (!ValidateLinkIdValues(item, value))
                {
                    return false;
                }
                if (!ValidateMinCodeLength(item, value))
                {
                    return false;
                }
                if (!ValidateMaxCodeLength(item, value))
                {
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(item.ValidateOn))
            {
                // With an empty expected list the value is compared with an empty string, so any
                // non-empty scan fails. A first expected barcode equal to the localized
                // not-applicable text rejects every value.
                var setBarcode = item.ValidateOnList.Any() ? item.ValidateOnList[0].Barcode : string.Empty;
                if (setBarcode == Localization.GetString("Common_NotApplicable") || setBarcode != value.Value)
                {
                    item.ValidationMessage = Localization.GetString("FD_InvalidBarcode");
                    return false;
                }
            }

            // validate folloups
            if (!ValidateFollowUps(item, value, false))
            {
                return false;
            }

            value.IsValid = true;
            return true;
        }

        /// <summary>
        /// Non-expression text is returned unchanged; an expression is evaluated against the
        /// field's owner id. An empty expression, or one that evaluates to null, yields an empty
        /// string.
        /// </summary>
        private string ResolveExpression(string value, FormFieldViewModel item)
        {
            string ret = null;
            var scriptService = Container.Resolve<PropertyExtractor>();
            // Check if the passed value is an expression for a barcode computation
            if (scriptService.IsConditionExpression(value))
            {
                if (!string.IsNullOrEmpty(value))
                {
                    ret = scriptService.SafeEvaluateExpression<string>(value, item.OwnerId);
                }
            }
            else
            {
                // Return the value untouched since this is no expression
                return value;
            }

            return ret ?? string.Empty;
        }
    }
}
