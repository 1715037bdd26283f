/*
 * Base for field data validators. IsValid sends fields with no values to the required-value check
 * and all others to the per-value Validate that each subclass implements. The protected helpers
 * return false on failure and write a localized message to item.ValidationMessage, which callers
 * read after a false result. Most helpers also set value.IsValid to false. Localization arrives by
 * Unity property injection.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using System;
using System.Linq;
using Ralbebex.Mobile.Ui.FieldData.Interfaces;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using GARVEVEX.Foundation.Core.UnityExt;
using Unity;

namespace Ralbebex.Mobile.Ui.FieldData.Validations
{
    /// <summary>
    /// Implements field data mandatory/validation logic.
    /// </summary>
    public abstract class FieldDataValidationBase : IFieldDataValidation
    {
        /// <summary>
        /// Unity fills this only when the validator is built through the container; otherwise it
        /// stays null, and any failing check then throws.
        /// </summary>
        [Dependency]
        public ILocalizationService Localization { get; set; }

        #region IFieldDataValidation implementation

        public virtual bool IsValid(FormFieldViewModel item)
        {
            if (item.HasNoValues)
                return ValidateRequiredValue(item);

            return !HasInvalidValues(item);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Null values are skipped. Because Select is lazy and Any stops at the first true, values
        /// after the first invalid one are not validated and their IsValid is left unchanged.
        /// </summary>
        protected virtual bool HasInvalidValues(FormFieldViewModel item)
        {
            // Check if there is invalid value.
            return item.Values.Where(v => v != null)
                .Select(value => !Validate(item, value)).Any(o => o);
        }
        
        /// <summary>
        /// Fields that are not required always pass. A required field with no values fails, except
        /// when ValidateOn is set and ValidateOnList is empty.
        /// </summary>
        protected bool ValidateRequiredValue(FormFieldViewModel item)
        {
            if (item.Required)
            {
                if (!string.IsNullOrEmpty(item.ValidateOn))
                {
                    if (!item.ValidateOnList.Any())
                        return true;
                }
                item.ValidationMessage = Localization.GetString("FD_RequiredValue");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validates linked ids values
        /// </summary>
        /// <param name="item"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        protected bool ValidateLinkIdValues(FormFieldViewModel item, FieldDataValueViewModel value)
        {
            if (!string.IsNullOrEmpty(item.Data.LinkId))
            {
                // The comparison ignores case through ToLower. Both the form message and ErrorText
                // are set, but value.IsValid is not touched, and value.Value must not be null
                // here.
                if (item.Data.LinkIdValues?.Any(v => v.ToLower() == value.Value.ToLower()) == true)
                {
                    var validationMessageResource = "FD_LinkedValueAlreadyExists";
                    var mobileFormValidationMessageResource = "FD_MobileFormLinkedValueAlreadyExists";
                    item.ValidationMessage = Localization.Format(validationMessageResource, value.Value);
                    item.ErrorText = Localization.Format(mobileFormValidationMessageResource, value.Value);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Validates the least number of characters.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool ProcessValidateMinTextLength(FormFieldViewModel item, FieldDataValueViewModel value, string validationMessageResource)
        {
            // Length counts UTF-16 chars. Example: with MinSize 3, "ab" has length 2, which is
            // less than 3, so it fails and the message is formatted with 3.
            if (item.MinSize.HasValue)
            {
                if (item.MinSize.HasValue)
                {
                    if (value.Value.Length < item.MinSize.Value)
                    {
                        item.ValidationMessage = Localization.Format(validationMessageResource, item.MinSize.Value);
                        value.IsValid = false;
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Validates the max number of characters.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool ProcessValidateMaxTextLength(FormFieldViewModel item, FieldDataValueViewModel value, string validationMessageResource)
        {
            // Example: with MaxSize 5, "abcdef" has length 6 and fails, while a five-char value
            // passes.
            if (item.MaxSize.HasValue)
            {
                if (item.MaxSize.HasValue)
                {
                    if (value.Value.Length > item.MaxSize.Value)
                    {
                        item.ValidationMessage = Localization.Format(validationMessageResource, item.MaxSize.Value);
                        value.IsValid = false;
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The text and code variants share the same logic and differ only in the resource key used
        /// for the message.
        /// </summary>
        protected bool ValidateMinTextLength(FormFieldViewModel item, FieldDataValueViewModel value)
        {
            return ProcessValidateMinTextLength(item, value, "FD_LeastChar");
        }

        protected bool ValidateMaxTextLength(FormFieldViewModel item, FieldDataValueViewModel value)
        {
            return ProcessValidateMaxTextLength(item, value, "FD_MaxChar");
        }

        protected bool ValidateMinCodeLength(FormFieldViewModel item, FieldDataValueViewModel value)
        {
            return ProcessValidateMinTextLength(item, value, "FD_LeastCode");
        }

        protected bool ValidateMaxCodeLength(FormFieldViewModel item, FieldDataValueViewModel value)
        {
            return ProcessValidateMaxTextLength(item, value, "FD_MaxCode");
        }

        protected bool ValidateCharacters(FormFieldViewModel item, FieldDataValueViewModel value)
        {
            // Every char must appear in ValidChars. Example: with ValidChars "0123456789", "12a"
            // fails at 'a'. A blank ValidChars allows anything.
            if (!string.IsNullOrWhiteSpace(item.Data.ValidChars))
            {
                for (int i = 0; i < value.Value.Length; i++)
                {
                    if (!item.Data.ValidChars.Contains(value.Value[i].ToString()))
                    {
                        item.ValidationMessage = Localization.Format("Not supported character");
                        value.IsValid = false;
                        return false;
                    }
                }
            }
            return true;
        }

        protected bool ValidateFollowUps(FormFieldViewModel item, FieldDataValueViewModel value, bool submit = false)
        {
            if (item != null && item.FupFields != null)
            {
                // Picks the follow-up whose OnSelect matches the value, ignoring case. If none
                // matches, it falls back to the first follow-up with an empty OnSelect.
                var item2 = item.FupFields.Where(f => f != null && !string.IsNullOrEmpty(f.OnSelect)).FirstOrDefault(f => value?.Value != null && f.OnSelect.ToUpper() == value.Value.ToUpper());
                if (item2 == null)
                {
                    item2 = item.FupFields.FirstOrDefault(f => f != null && string.IsNullOrEmpty(f.OnSelect));
                }
                // A value that has no follow-up instance yet passes even when a follow-up applies.
                if (item2 != null && value != null && value.FollowUp == null)
                {
                    return true;
                }
                if (item2 != null)
                {
                    // Fails when the follow-up is missing its fields or when any of its fields
                    // fails Validate(submit). If no follow-up applies, the value passes.
                    bool flag = value == null || value.FollowUp == null || value.FollowUp.Fields == null ||
                                value.FollowUp.Fields.Any(f => !f.Validate(submit));
                    if (flag)
                    {
                        item.ValidationMessage = Localization.GetString("FD_FUPError");
                        return false;
                    }
                }
            }
            return true;
        }

        protected bool ValidateMinValue(FormFieldViewModel item, FieldDataValueViewModel value, double valueToCompare)
        {
            // The caller supplies the parsed number. The message shows MinValText when set, else
            // the limit; for example, MinVal 10 with 7.5 fails.
            if (item.MinVal.HasValue)
            {
                if (item.MinVal.HasValue)
                {
                    if (valueToCompare < item.MinVal.Value)
                    {
                        item.ValidationMessage = Localization.Format("FD_MinValue", string.IsNullOrEmpty(item.MinValText) ? item.MinVal.Value.ToString() : item.MinValText);
                        value.IsValid = false;
                        return false;
                    }
                }
            }
            return true;
        }

        protected bool ValidateMaxValue(FormFieldViewModel item, FieldDataValueViewModel value, double valueToCompare)
        {
            if (item.MaxVal.HasValue)
            {
                if (item.MaxVal.HasValue)
                {
                    if (valueToCompare > item.MaxVal.Value)
                    {
                        item.ValidationMessage = Localization.Format("FD_MaxValue", string.IsNullOrEmpty(item.MaxValText) ? item.MaxVal.Value.ToString() : item.MaxValText);
                        value.IsValid = false;
                        return false;
                    }
                }
            }
            return true;
        }

        protected bool ValidateDecimal(FormFieldViewModel item, FieldDataValueViewModel value, out long longValue)
        {
            // Only whole numbers within long range parse, so "12.5" fails and longValue is 0.
            bool result = long.TryParse(value.Value, out longValue);
            if (!result)
            {
                item.ValidationMessage = Localization.GetString("FD_NotDecimal");
                value.IsValid = false;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Subclasses check one non-null value. Returning false marks the field invalid in
        /// HasInvalidValues.
        /// </summary>
        protected abstract bool Validate(FormFieldViewModel item, FieldDataValueViewModel value);

        #endregion
    }
}
