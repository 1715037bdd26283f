/*
 * Builds the control for a yes/no form field. In 2020 mode it is a checkbox, and otherwise a
 * localized on/off switch. Both are bound to YesNoValue, and each change is saved through the
 * value view model's parent. When the field asks for an explicit layout, the control is placed in
 * a horizontal stack with a label showing the field name, and the field's alignment decides the
 * label's side and text alignment.
 */
using System;
using System.Text;

using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.UiElements;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using Xamarin.Forms;
using CheckBox = Ralbebex.Mobile.Ui.UiElements.CheckBox;


namespace Ralbebex.Mobile.Ui.FieldData.Views
{
    public class FieldDataYesNoView : FieldDataViewBase
    {
        protected override View GetControl(FormFieldViewModel field)
        {
            View result = null;
            if (Config.Is2020Mode)
                result = this.BuildCheckBox(field);
            else
                result = this.BuildOnOffSwitchControl(field);

            // Comparing with true is needed because UseExplicitLayout can be null, and null gives
            // the bare control with no label.
            if (field.Data.UseExplicitLayout == true)
                return this.ControlWithLabel(field, result);

            return result;
        }

        private View ControlWithLabel(FormFieldViewModel field, View control)
        {
            var label = BuildStandardLabel(false);
            label.Text = field.Data.Name;

            var stackLayout = new StackLayout { Orientation = StackOrientation.Horizontal };

            // For a checkbox, alignment changes only the order of children and the label always
            // stretches at the start. For a switch, the label is always first and alignment
            // changes which side each one expands toward.
            if (control is CheckBox)
            {
                this.AlignLabelTextLeft(control, label);

                // The comparison ignores case, so "right" or "Right" put the checkbox before the
                // label. A null or any other alignment leaves the label first.
                if (field.Data.Alignment?.ToUpper() == "RIGHT")
                    this.PositionLabelRight(stackLayout, control, label);
                else
                    this.PositionLabelLeft(stackLayout, control, label);
                
            }
            else
            {
                if (field.Data.Alignment?.ToUpper() == "RIGHT")
                    this.AlignLabelTextRight(control, label);
                else
                    this.AlignLabelTextLeft(control, label);

                this.PositionLabelLeft(stackLayout, control, label);
            }
            return stackLayout;
        }


        /// <summary>
        /// The label expands to take the free width, so the control is pushed to the end of the
        /// row.
        /// </summary>
        private void AlignLabelTextLeft(View control, Label label)
        {
            label.HorizontalOptions = LayoutOptions.StartAndExpand;
            control.HorizontalOptions = LayoutOptions.End;
        }


        /// <summary>
        /// The label expands toward the end, which right-aligns its text against the control.
        /// </summary>
        private void AlignLabelTextRight(View control, Label label)
        {
            label.HorizontalOptions = LayoutOptions.EndAndExpand;
            control.HorizontalOptions = LayoutOptions.Start;
        }


        private void PositionLabelLeft(StackLayout layout, View control, Label label)
        {
            // label first
            layout.Children.Add(label);
            // checkbox second
            layout.Children.Add(control);
        }


        private void PositionLabelRight(StackLayout layout, View control, Label label)
        {
            // checkbox first
            layout.Children.Add(control);
            // label second
            layout.Children.Add(label);
        }



        private View BuildCheckBox(FormFieldViewModel field)
        {
            var checkbox = new CheckBox
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center
            };

            // A read-only field still shows its bound value but cannot be toggled.
            checkbox.IsEnabled = !field.ReadOnlyFieldData;

            checkbox.SetBinding(CheckBox.CheckedProperty, "YesNoValue");
            checkbox.Visibility = true;
            // The bound value changes and the explicit save happen together on each toggle.
            checkbox.CheckedChanged += (sender, args) => this.ControlClicked(checkbox, args.Value);

            return checkbox;
        }



        private View BuildOnOffSwitchControl(FormFieldViewModel field)
        {
            var switchControl = new OnOffSwitchControl
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
                TextOn = this.Localization.GetString("FD_ToggleYes"),
                TextOff = this.Localization.GetString("FD_ToggleNo"),
            };

            switchControl.IsEnabled = !field.ReadOnlyFieldData;

            switchControl.SetBinding(Switch.IsToggledProperty, "YesNoValue");
            switchControl.Toggled += (sender, args) => this.ControlClicked(switchControl, args.Value);

            return switchControl;
        }


        private void ControlClicked(View control, bool value)
        {
            // This looks for the value view model two levels up, which is the stack layout's
            // parent when the control was wrapped with a label.
            var viewModel = control.Parent.Parent.BindingContext as FieldDataValueViewModel;
            // An unwrapped control falls back to its own binding context.
            viewModel = viewModel ?? control.BindingContext as FieldDataValueViewModel;

            // If no value view model is found, the change stays in the binding only and is not
            // saved.
            if (viewModel != null)
                viewModel.Parent.SaveValue(viewModel.DatabaseId, value);
        }
    }
}
