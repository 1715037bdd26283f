/*
 * Returns the control for a multi-line text field. A read-only field gets a label bound to Value.
 * Otherwise it gets an Editor inside a padded Frame, with its text bound to Value and its enabled
 * state to the owning field.
 */
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.FieldData.Views
{
    public class FieldDataMemoView : FieldDataViewBase
    {
        /// <summary>
        /// Gets form field control.
        /// </summary>
        /// <param name="field">Instance of type <see cref="FormFieldViewModel"/>.</param>
        /// <returns>Instance of type <see cref="View"/>.</returns>
        protected override View GetControl(FormFieldViewModel field)
        {
            View view = null;
            if (field.ReadOnly)
            {
                view = GetLabel(field, "Value", false);
            }
            else
            {
                var editor = new Editor
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Keyboard = Keyboard.Text,
                    IsVisible = true
                };

                // Text follows the value row, while enabled state comes from the owning field
                // through Parent.IsEnabled.
                editor.SetBinding(Editor.TextProperty, "Value");
                editor.SetBinding(VisualElement.IsEnabledProperty, "Parent.IsEnabled");

                // The colour is picked once, from IsEnabled as it stands when the control is
                // built; later changes through the binding do not recolour the text.
                if (!editor.IsEnabled)
                {
                    editor.TextColor = Formatter.GetColor("Memo_DisabledColor");
                }

                var frame = new Frame
                {
                    Padding = field.FramePadding,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Content = editor
                };

                view = frame;
            }

            return view;
        }
    }
}
