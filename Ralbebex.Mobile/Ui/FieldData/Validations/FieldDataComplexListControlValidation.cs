/*
 * Validates complex list control fields, which are scan fields whose entries are compared with a
 * list of expected barcodes and piece counts. IsValid validates a pending value on its own when
 * there is one. Otherwise, in 2020 mode, it applies required and warn-if-empty rules that depend
 * on whether the control is in Add or Verify mode; outside that mode it decides by the ValidateOn
 * list. Per-value validation chains link-id, code-length and barcode-pattern checks, and the
 * pattern check applies include and exclude regexes only to barcodes not found among the available
 * list items.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Ui.FieldData.Interfaces;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using GARVEVEX.Foundation.Core.UnityExt;
using Unity;
using static Ralbebex.Mobile.Ui.FieldData.ViewModels.ComplexListControlFormFieldViewModel;

namespace Ralbebex.Mobile.Ui.FieldData.Validations
{
    public class FieldDataComplexListControlValidation : FieldDataScanValidation
    {
        #region Base Overrides

        public override bool IsValid(FormFieldViewModel item)
        {
            var formFieldViewModel = item as ComplexListControlFormFieldViewModel;

            // A pending value is validated alone, and none of the field-wide rules below are
            // applied.
            if (formFieldViewModel.PendingValue != null)
            {
                return Validate(item, formFieldViewModel.PendingValue);
            }
            else
            {
                if (Resolver.Resolve<IConfiguration>().Is2020Mode)
                {
                    var complexListControlFormFieldViewModel = item as ComplexListControlFormFieldViewModel;

                    // In 2020 mode a required field decides the result by itself: it fails only
                    // when it has no values in Add mode. Every other required case passes without
                    // reaching the warning checks or base validation, including Verify mode with
                    // no values.
                    var mode = complexListControlFormFieldViewModel.OperationMode;

                    // reset
                    formFieldViewModel.PlayNegativeToneOnValidationError = false;

                    // Required
                    if (item.Required)
                    {
                        // Required -> Add Mode
                        if (item.HasNoValues && mode == OperationModeType.Add)
                        {
                            // Only this failure requests the negative tone. The flag is cleared at
                            // the start of every 2020-mode check, so an earlier failure does not
                            // carry over.
                            formFieldViewModel.ErrorText = Localization.Format("FD_ListRequired", item.FieldId);
                            formFieldViewModel.PlayNegativeToneOnValidationError = true;
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }

                    // Warning
                    if (item.Data.WarnIfEmpty)
                    {
                        // Warnings return false but set AllowContinueOnValidationError, unlike the
                        // required failure above, so the user may continue past them.
                        var addSource = complexListControlFormFieldViewModel.GetItemsSource(OperationModeType.Add);
                        var verifySource = complexListControlFormFieldViewModel.GetItemsSource(OperationModeType.Verify);

                        // Warning -> Add Mode
                        if (mode == OperationModeType.Add)
                        {
                            // In Add mode the warning fires only when nothing was added; a
                            // non-empty add source falls through to return true.
                            if (addSource.Count == 0)
                            {
                                item.ErrorText = Localization.Format("FD_ListWarnEmptyAdd", item.FieldId);
                                complexListControlFormFieldViewModel.AllowContinueOnValidationError = true;
                                return false;
                            }
                        }
                        // Warning -> Verify Mode
                        else if (mode.HasFlag(OperationModeType.Verify) && verifySource.Any())
                        {
                            // Verify is tested as a flag, so any mode containing it lands here,
                            // but only if something was verified. The result is partial when the
                            // verified count differs from the expected count, or when a verified
                            // barcode's piece count differs from its available list entry. For
                            // example, 2 verified items against 3 expected gives the partial text.
                            var isError = verifySource.Count != item.ValidateOnList.Count;

                            if (!isError)
                            {
                                foreach (var fdItem in verifySource)
                                {
                                    // A lookup that finds no available item gives null, which
                                    // compares unequal to any non-null parsed piece count.
                                    var verifyItem = Ralbebex.Mobile.Ui.FieldData.ViewModels.FormFieldViewModel.ValidateOnItem.ToValidateOnItem(fdItem.Value, false);

                                    if (complexListControlFormFieldViewModel.ValidateOnList.GetByBarcodeFromAvailable(verifyItem.Barcode)?.Pcs != verifyItem.Pcs)
                                    {
                                        isError = true;
                                        break;
                                    }
                                }
                            }

                            // Even a full match returns false with the plain verify text, so with
                            // WarnIfEmpty set a Verify-mode check that has verified items never
                            // passes silently.
                            item.ErrorText = Localization.GetString(isError ? "FD_ListWarnEmptyVerifyPartially" : "FD_ListWarnEmptyVerify");
                            complexListControlFormFieldViewModel.AllowContinueOnValidationError = true;
                            return false;
                        }

                        // Reached when warnings are on but no condition applies, such as Add mode
                        // with items or Verify mode with nothing verified.
                        return true;
                    }
                }
                else
                {
                    // Outside 2020 mode a non-empty expected list makes the result final: a
                    // required field that already has values fails with the scan-all message,
                    // while an empty or optional field passes.
                    if (item.ValidateOnList.Any())
                    {
                        if (!item.HasNoValues && item.Required)
                        {
                            item.ValidationMessage = Localization.GetString("FD_ScanAllValues");
                            return false;
                        }
                        return true;
                    }
                    else if (!string.IsNullOrEmpty(item.ValidateOn) && !item.ValidateOnList.Any())
                        return true;
                }
            }
            // Reached when no branch above decided: in 2020 mode with neither Required nor
            // WarnIfEmpty set, or outside it when both the ValidateOn text and the list are empty.
            return base.IsValid(item);
        }

        /// <summary>
        /// Barcodes found among the available expected items always pass this check. Others pass
        /// only by the patterns: with both sets present, a barcode passes if it matches no exclude
        /// pattern or matches any include pattern. With one set, only that set decides; with none,
        /// the barcode passes.
        /// </summary>
        private bool ValidateBarcodeFilter(FormFieldViewModel item, FieldDataValueViewModel value)
        {
            bool valid = true;
            // The stored value is parsed into a list item, and only its barcode part is filtered.
            string fdValue = Ralbebex.Mobile.Ui.FieldData.ViewModels.FormFieldViewModel.ValidateOnItem.ToValidateOnItem(value.Value, false).Barcode;
            ComplexListControlFormFieldViewModel clcItem = item as ComplexListControlFormFieldViewModel;


            if (clcItem.ValidateOnList.GetByBarcodeFromAvailable(fdValue) == null)
            {
                if (clcItem.IncludePatterns?.Any() == true && clcItem.ExcludePatterns?.Any() == true)
                {
                    // For example, a barcode matching both an exclude and an include pattern is
                    // valid, while one matching an exclude pattern and no include pattern is not.
                    valid =
                        clcItem.ExcludePatterns.All(ep => !MatchesPattern(ep, fdValue))
                        || clcItem.IncludePatterns.Any(ep => MatchesPattern(ep, fdValue));
                }
                else if (clcItem.ExcludePatterns?.Any() == true)
                {
                    valid = clcItem.ExcludePatterns.All(ep => !MatchesPattern(ep, fdValue));
                }
                else if (clcItem.IncludePatterns?.Any() == true)
                {
                    valid = clcItem.IncludePatterns.Any(ep => MatchesPattern(ep, fdValue));
                }

                if (!valid)
                {
                    item.ValidationMessage = Localization.Format("FD_BarcodeFilterMismatch", fdValue);
                }
            }
            // The result is stored on the value as well as returned.
            return value.IsValid = valid;
        }

        /// <summary>
        /// IsMatch searches the whole string, so a pattern without anchors matches when it occurs
        /// anywhere in the barcode.
        /// </summary>
        internal static bool MatchesPattern(BarcodePattern pattern, string barcode)
        {
            return Regex.IsMatch(barcode, pattern.PatternRegex);
        }

        /// <summary>
        /// Replaces the scan validation rather than extending it, so the ValidateOn barcode
        /// comparison and follow-up checks of FieldDataScanValidation are not applied here. The
        /// length checks run whether or not the field's first value is filled.
        /// </summary>
        protected override bool Validate(FormFieldViewModel item, FieldDataValueViewModel value)
        {
            // validate value
            if (value != null)
            {
                // Checks run left to right and stop at the first failure, so the barcode filter
                // only sees values that passed the length checks.
                if (!ValidateLinkIdValues(item, value) || !ValidateMinCodeLength(item, value) ||
                    !ValidateMaxCodeLength(item, value) || !ValidateBarcodeFilter(item, value))
                {
                    return false;
                }
            }

            value.IsValid = true;
            return true;
        }

        #endregion Base Overrides
    }
}
