/*
 * Finds which form field should get focus next and sets focus on it after a delay on the main
 * thread. GetNextFocusableField tries candidates in a fixed order and returns the first it finds.
 * That order is: the current follow-up's first focusable field, then one level deeper in that
 * follow-up's fields, then the field itself, and finally a field that gets a new empty value
 * added. The FocusNextFocusableField overloads apply this search to one field or to a list, and
 * schedule SetFocus through DelayedAction.
 */
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Ui.FieldData.Interfaces;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.FieldData.Utils
{
    public static class FdFocusUtil
    {
        /// <summary>
        /// Delays are in milliseconds. FocusDelay is the default wait for FocusNextFocusableField
        /// and DelayedAction.
        /// </summary>
        public const int FocusDelay = 500;
        public const int RendererFocusDelay = 50;

        public static FormFieldViewModel GetNextFocusableField(
            FormFieldViewModel current,
            bool focusFollowup = false,
            bool tryFocusCurrent = false,
            bool tryAddEmpty = false)
        {
            // Adds a value, then searches again with only tryFocusCurrent set. The recursive call
            // cannot add another value, which ends the recursion.
            FormFieldViewModel AddValueAndSetFocus(FormFieldViewModel field)
            {
                field.AddValueCommand?.Execute(null);
                return GetNextFocusableField(field, tryFocusCurrent: true);
            }

            if (current == null)
                return null;

            if (focusFollowup)
            {
                FormFieldViewModel followUpFormModel = current.CurrentFollowUpField?.FirstFocusableField;
                if (followUpFormModel != null)
                {
                    return followUpFormModel;
                }
            }

            // Reached only when the follow-up has no directly focusable field. Each of its fields'
            // own follow-ups is searched, and the first hit wins. A null candidate makes the
            // recursive call return null.
            if (focusFollowup && current.CurrentFollowUpField != null)
            {
                var enumerable = current.CurrentFollowUpField.Fields;
                foreach (FormFieldViewModel formFieldViewModel in enumerable ?? Enumerable.Empty<FormFieldViewModel>())
                {
                    FormFieldViewModel formFieldViewModel2 = GetNextFocusableField(formFieldViewModel.CurrentFollowUpField?.FirstFocusableField, focusFollowup: true, tryFocusCurrent: true);
                    if (formFieldViewModel2 != null)
                    {
                        return formFieldViewModel2;
                    }
                }
            }

            if (tryFocusCurrent && current.IsFieldFocusable)
            {
                return current;
            }

            // Adding is the last resort: first on the current field, then on a follow-up field
            // that still has no empty value.
            if (tryAddEmpty)
            {
                if (current.IsFocusableWithNoEmptyValues)
                {
                    return AddValueAndSetFocus(current);
                }

                FormFieldViewModel withNoEmptyValues = current.CurrentFollowUpField?.GetFocusableFieldWithNoEmptyValues;
                if (withNoEmptyValues != null)
                {
                    return AddValueAndSetFocus(withNoEmptyValues);
                }
            }

            // Null means there is no focus target, and callers then leave focus unchanged.
            return null;
        }

        /// <summary>
        /// Stops at the first field in list order that yields a target. When controlType is given,
        /// only fields whose control type matches it (ignoring case) may focus themselves; the
        /// others can still focus follow-ups or add empty values.
        /// </summary>
        public static void FocusNextFocusableField(List<FormFieldViewModel> ffvmodels, bool focusFollowup, bool tryFocusCurrent = false, bool tryAddEmpty = false, int delayInMs = FdFocusUtil.FocusDelay, string controlType = null)
        {
            if (ffvmodels == null || ffvmodels.Count < 1)
            {
                return;
            }
            foreach (FormFieldViewModel formFieldViewModel in ffvmodels)
            {
                string fieldControlType = Constants.ControlTypes.ToControlType(formFieldViewModel.Type, formFieldViewModel);
                if (FocusNextFocusableField(formFieldViewModel, focusFollowup, (string.IsNullOrEmpty(controlType) || fieldControlType.Equals(controlType, System.StringComparison.InvariantCultureIgnoreCase)) && tryFocusCurrent, tryAddEmpty, delayInMs))
                {
                    break;
                }
            }
        }

        public static bool FocusNextFocusableField(
            FormFieldViewModel current,
            bool focusFollowup,
            bool tryFocusCurrent = false,
            bool tryAddEmpty = false,
            int delayInMs = FdFocusUtil.FocusDelay)
        {
            FormFieldViewModel nextFocusableField = GetNextFocusableField(current, focusFollowup, tryFocusCurrent,
                tryAddEmpty);
            if (nextFocusableField != null)
            {
                // Only the SetFocus call is delayed; the search result is fixed now, so a true
                // return means focus is scheduled, not yet applied.
                DelayedAction(nextFocusableField.SetFocus, delayInMs);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns at once. A one-shot timer fires after the delay and posts the action to the main
        /// thread, and a null action is ignored.
        /// </summary>
        public static void DelayedAction(System.Action onComplete, int delayInMs = FdFocusUtil.FocusDelay)
        {
            if (onComplete == null) return;
            new ActionTimer(delayInMs)
                .OneShot(() => Device.BeginInvokeOnMainThread(onComplete));
        }
    }
}
