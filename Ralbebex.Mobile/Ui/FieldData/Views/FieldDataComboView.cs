/*
 * Builds the combo control for a form field: a button whose text is bound to Value. Tapping it
 * opens a popup list of the field's non-empty settings. Picking an option saves it through the
 * field view model and raises change notifications for Value and FollowUpButtonVisible on the
 * bound value. Focus then moves to the next focusable field. On Android, building the control also
 * restores a previously selected value, or failing that applies the field's default.
 */
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Ui.FieldData.Utils;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Ui.Core.Views;
using System.Linq;
using Xamarin.Forms;
using System;

namespace Ralbebex.Mobile.Ui.FieldData.Views
{
    public class FieldDataComboView : FieldDataViewBase
    {
        protected override View GetControl(FormFieldViewModel field)
        {
            XButton picker = new XButton();

            picker.VerticalOptions = LayoutOptions.CenterAndExpand;
            picker.SetBinding(Button.TextProperty, "Value");
            // The command can run only when the field is not read-only. It does nothing unless the
            // button's BindingContext is a FieldDataValueViewModel, whose DatabaseId identifies
            // the saved entry.
            picker.Command = new Command(() =>
            {
                var value = picker.BindingContext as FieldDataValueViewModel;
                if (value != null)
                {
                    // With Sort off, options keep the order GetFieldNonEmptySettings returns.
                    var dialog = new PopupListDialog()
                    {
                        Title = "FD_SelectValue",
                        Sort = false,
                    };

                    var values = field.GetFieldNonEmptySettings();
                    // Labels are shown only if every setting has one; a single missing label
                    // switches all options to their raw values, which are saved with SaveValue
                    // instead of SaveMfComboValue.
                    if (values.All(o => !String.IsNullOrEmpty(o.Data.Label)))
                    {
                        values.ForEach(o => dialog.AddRawOption(o.Data.Label,
                            () => {
                                field.SaveMfComboValue(value.DatabaseId, o.Data, o.Data.ExtValues);
                                value.OnPropertyChanged("Value");
                                value.OnPropertyChanged("FollowUpButtonVisible");
                                // With an explicit layout the chosen label is written straight to
                                // the button text, in addition to the Value notification.
                                if (field.Data.UseExplicitLayout)
                                {
                                    picker.Text = o.Data.Label;
                                }
                                FocusNextFocusableFieldFromFollowUpButton(field);
                            }, false));
                    }
                    else
                    {
                        values.ForEach(o => dialog.AddRawOption(o.Value,
                            () => {
                                field.SaveValue<string>(value.DatabaseId, o.Value, false);
                                value.OnPropertyChanged("Value");
                                value.OnPropertyChanged("FollowUpButtonVisible");
                                FocusNextFocusableFieldFromFollowUpButton(field);
                            }, false));
                    }
                    dialog.Show();
                }
            }, () => !field.ReadOnlyFieldData);

            ExtDevice.OnPlatform(
                Android: () =>
                {
                    // The default is applied only when no previous selection was restored and
                    // Default is non-empty.
                    bool valueAlreadySet = field.SetPreviousSelectedValue();

                    if (!String.IsNullOrEmpty(field.Default) && !valueAlreadySet)
                    {
                        SetDefault(field);
                    }
                }
            );
            return picker;
        }

        /// <summary>
        /// Two lookups are needed: the setting matching Default proves the value is offered, and
        /// the matching entry in field.Values supplies the DatabaseId. Example: Default "B" matches
        /// a setting "B", and a Values entry "B" with DatabaseId 7 leads to SaveValue(7, "B",
        /// false). If either lookup fails, nothing is saved.
        /// </summary>
        private void SetDefault(FormFieldViewModel field)
        {
            var defaultField = field.GetFieldNonEmptySettings()
                            .Where(v => v.Value == field.Default)
                            .FirstOrDefault();

            if (defaultField != null)
            {
                defaultField = field.Values.FirstOrDefault(v => v.Value == defaultField.Value);
                if (defaultField != null)
                {
                    field.SaveValue<string>(defaultField.DatabaseId, defaultField.Value, false);
                }
            }
        }

        /// <summary>
        /// Passes fixed flags and 500 to FdFocusUtil.FocusNextFocusableField; both option handlers
        /// call it after saving.
        /// </summary>
        internal static void FocusNextFocusableFieldFromFollowUpButton(FormFieldViewModel field)
        {
            FdFocusUtil.FocusNextFocusableField(field, true, false, true, 500);
        }
    }
}
