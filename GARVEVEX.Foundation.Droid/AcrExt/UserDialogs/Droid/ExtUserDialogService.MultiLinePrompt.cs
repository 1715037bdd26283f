/*
 * Builds a prompt dialog with one input per option, stacked in a vertical layout inside a scroll
 * view: an optional bold label, then either a NumberPicker or a configured EditText. The inputs
 * are kept in option order, and both the OK and Cancel buttons read every input back into an
 * ExtMultiLinePromptResult that differs only in its Ok flag. Showing goes through
 * Utils.RequestMainThread, and the shown dialog does not close on an outside touch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using GARVEVEX.Foundation.Ui.ThirdParty.Extensions;
using Orientation = Android.Widget.Orientation;

namespace GARVEVEX.Foundation.AcrExt.UserDialogs.Droid
{
    public partial class ExtUserDialogService : ExtAbstractUserDialogService
    {
        #region Prompt

        public override void MultiLinePrompt(ExtMultiLinePromptConfig config) 
        {
            var scroll = new ScrollView(Utils.GetActivityContext())
            {
                VerticalScrollBarEnabled = true
            };
            var inner = new LinearLayout(Utils.GetActivityContext())
            {
                Orientation = Orientation.Vertical,
                VerticalScrollBarEnabled = true
            };

            // Holds only the input views, in option order, so Texts[i] in the result belongs to
            // Options[i]; labels are not added here.
            var texts = new List<View>();
            config.Options.ForEach(o =>
            {
                if (!String.IsNullOrEmpty(o.LabelText))
                {
                    var label = new TextView(Utils.GetActivityContext())
                    {
                        Text = o.LabelText,
                        Typeface = Typeface.DefaultBold
                    };
                    label.SetPaddingRelative(15, 20, 0, 5);
                    inner.AddView(label);
                }

                View txt = null;
                // The picker's range comes from the option's min and max, and its Value is
                // returned as a decimal string, so 7 gives "7".
                if (o.TextType == ExtPromptTextType.NumberPicker)
                {
                    txt = new NumberPicker(Utils.GetActivityContext())
                    {
                        MinValue = o.NumberPickerMinValue,
                        MaxValue = o.NumberPickerMaxValue
                    };
                }
                else
                {
                    txt = CreateEditText(o);
                }

                txt.SetPaddingRelative(15, 0, 0, 0);
                inner.AddView(txt);

                texts.Add(txt);
            });

            inner.SetPaddingRelative(10, 10, 10, 20);
            scroll.AddView(inner);

            var dlg = new AlertDialog.Builder(Utils.GetActivityContext())
                .SetTitle(config.Title)
                .SetView(scroll)
                .SetPositiveButton(config.OkText, (o, e) => config.OnResult(new ExtMultiLinePromptResult { Ok = true, Texts = texts.Select(t =>
                {
                    if (t is EditText)
                        return (t as EditText).Text;

                    if (t is NumberPicker)
                        return (t as NumberPicker).Value.ToString();

                    return null;
                }).ToList() }))
                .SetNegativeButton(config.CancelText, (o, e) => config.OnResult(new ExtMultiLinePromptResult { Ok = false, Texts = texts.Select(t =>
                {
                    if (t is EditText)
                        return (t as EditText).Text;

                    if (t is NumberPicker)
                        return (t as NumberPicker).Value.ToString();

                    return null;
                }).ToList() }));

            // A null or empty message leaves the dialog without a message area.
            if (!String.IsNullOrEmpty(config.Message))
                dlg.SetMessage(config.Message);

            Utils.RequestMainThread(() =>
            {
                var dialog = dlg.Show();

                dialog.SetCanceledOnTouchOutside(false);
            });
        }

        /// <summary>
        /// Maps the option's text type to an Android input type: Number and Decimal use the number
        /// class, and any other type uses plain text. IsSecureText ORs in the matching password
        /// variation.
        /// </summary>
        private EditText CreateEditText(ExtPromptLineOption o) {
            var text = new EditText(Utils.GetActivityContext())
            {
                Hint = o.PlaceHolder,
                Text = o.Text
            };
            switch (o.TextType)
            {
                case ExtPromptTextType.Number:
                    text.InputType = Android.Text.InputTypes.ClassNumber;

                    if (o.IsSecureText)
                        text.InputType |= Android.Text.InputTypes.NumberVariationPassword;

                    break;
                case ExtPromptTextType.Decimal:
                    text.InputType = Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagDecimal;

                    if (o.IsSecureText)
                        text.InputType |= Android.Text.InputTypes.NumberVariationPassword;

                    break;
                default:
                    text.InputType = Android.Text.InputTypes.ClassText;

                    if (o.IsSecureText)
                        text.InputType |= Android.Text.InputTypes.TextVariationPassword;

                    break;
            }

            // A MaxLength of 0 or less means no length limit; a positive value caps the input, so
            // 4 allows at most four characters.
            if (o.MaxLength > 0)
                text.SetFilters(new Android.Text.IInputFilter[] { new Android.Text.InputFilterLengthFilter(o.MaxLength) });

            if (o.Focus)
                text.RequestFocus();

            return text;
        }
        #endregion
    }
}
