/*
 * Builds a single-line entry row for text-like fields. The keyboard is a parameter, so subclasses
 * reuse the same row with another keyboard, as the numeric field does. The entry stays
 * input-transparent until focused, so taps land on the row's recognizer, which selects the tapped
 * value row and asks it to take focus. Focus then reports the field to the page and lets the entry
 * accept typing until it loses focus.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using Ralbebex.Mobile.Ui.FieldData.ValueConverters;
using Ralbebex.Mobile.UiControls;
using GARVEVEX.Foundation.Scanning.Interfaces;
using Ralbebex.Mobile.Ui.Converters;
using System;
using Unity;
using Xamarin.Forms;
using Ralbebex.Mobile.FieldData;
using System.Windows.Input;
using Ralbebex.Mobile.Ui.ViewModels;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Dialogs;
using Media = Plugin.Media.Abstractions;
using GARVEVEX.Foundation.Core.Extensions;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Core.Constants;
using Ralbebex.Mobile.Core;
using System.ComponentModel;
using Acr.UserDialogs;
using Keyboard = Xamarin.Forms.Keyboard;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.Ui.Views;

namespace Ralbebex.Mobile.Ui.FieldData.Views
{
    public class FieldDataTextView : FieldDataViewBase
    {
        /// <summary>
        /// Gets form field control.
        /// </summary>
        /// <param name="field">Instance of type <see cref="FormFieldViewModel"/>.</param>
        /// <returns>Instance of type <see cref="View"/>.</returns>
        protected override View GetControl(FormFieldViewModel field)
        {
            return GetControl(field, Keyboard.Text);
        }

        /// <summary>
        /// Shared builder: enabled state comes from the owning field through Parent.IsEnabled, text
        /// from the row's Value, and the focus binding is set only for editable fields.
        /// </summary>
        protected View GetControl(FormFieldViewModel field, Keyboard keyboard)
        {
            var entry = new CustomEntry(Container, field)
            {
                Keyboard = keyboard,
            };

            entry.SetBinding(VisualElement.IsEnabledProperty, "Parent.IsEnabled");
            entry.SetBinding(Entry.TextProperty, "Value");
            if (!field.ReadOnly)
            {
                entry.SetBinding(CustomEntry.CustomEntryIsFocusedProperty, "ValueIsFocused");
            }
            // Starting transparent sends taps to the layout recognizer, so selecting a row goes
            // through CurrentValue and SetFocus rather than the entry's own touch handling.
            entry.InputTransparent = true;
            
            var tgr = new TapGestureRecognizer();
            tgr.Tapped += delegate (object s, EventArgs e)
            {
                var value = (s as View).BindingContext as FieldDataValueViewModel;
                if (field.CurrentValue != value)
                {
                    field.CurrentValue = value;
                }

                value.SetFocus();
            };

            // Unlike the scan field, this unlocks typing whatever AllowManual says and installs no
            // CreateNewEntry callback on the page.
            entry.Focused += delegate (object s, FocusEventArgs e)
            {
                ParentPage.FocusedField = field;
                entry.InputTransparent = false;
            };

            // Restoring transparency makes the next tap go through the recognizer again.
            entry.Unfocused += delegate (object s, FocusEventArgs e)
            {
                entry.InputTransparent = true;
            };

            var layout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HeightRequest = field.RowHeight,
                Children = { entry }
            };

            layout.GestureRecognizers.Add(tgr);

            return layout;
        }
    }
}
